/*
 * Gathers the string keys under which manager components are added and looked up, so callers such
 * as StartUpCommand pass ManagerName members rather than literals. A key is not always the class
 * name: Lua is "LuaScriptMgr" and Timer is "TimeManager".
 */
namespace LuaFramework
{
    public class ManagerName
    {
        public const string Lua = "LuaScriptMgr";                   //Lua管理器
        public const string Game = "GameManager";                   //主游戏管理器
        public const string Timer = "TimeManager";                  //根据时间递归处理器
        public const string Sound = "SoundManager";
        public const string Panel = "PanelManager";                 //展示面板管理器
        public const string Network = "NetworkManager";
        public const string Resource = "ResourceManager";         //资源管理器
        public const string ResourceAsyn = "ResourceManagerAsyn";         //资源管理器
        public const string Thread = "ThreadManager";             //线程管理器
        public const string ObjectPool = "ObjectPoolManager";  //物品池管理器
        public const string Download = "DownloadManager";  //下载管理器
        public const string RendererDepth = "RendererDepthMgr";  //深度控制管理器
        public const string UnityAds = "UnityAdsManager";		//UnityAds管理器
        /// <summary>
        /// Does nothing, since every member is a constant.
        /// </summary>
        public ManagerName()
        {

        }
    }
}
