/*
 * Collects the framework's compile-time switches, file and folder names, and a few runtime
 * connection fields in one static class. The boolean constants choose between bundle or loose-file
 * loading and Lua or C# message handling, and decide whether extraction, remote update and SDK
 * login happen. The static getters expose those constants as properties, and UseLuaBundleMode
 * combines two of them. FrameworkRoot and LuaRootDir build paths on each read from the Unity data
 * path and Util.DataPath. UserId, SocketPort, SocketAddress and SocketType are mutable statics
 * that start empty or zero until something assigns them.
 */
using UnityEngine;

namespace LuaFramework {
    public class AppConst {
        public const bool DebugMode = false;                                //调试模式-用于内部测试，如果不想调试是否更新，true为lua模式，false为csharp模式
        public const bool ExampleMode = false;                                //例子模式

        public const bool UpdateMode = false;                                //更新模式可以使用ResMgr下面的ABrequest，如果关闭这个选项会跳过去下载streamingasset和更新会远端资源

        public const bool LuaByteMode = true;                               //lua字节码模式
        public const bool useCSharpNetTrans = false;                         //网络传送消息的模式，true = csharp模式，false = lua模式

        /// <summary>
        /// 如果AssetBundleMode = false，那么会直接从Assets目录下读取，而不从assetbundle目录读取
        /// </summary>
        public const bool LuaBundleMode = true;                             //Lua代码AssetBundle模式

        public const bool AssetBundleMode = true;                                //是否使用AssetBundle模式
        public const bool SkipExtract = false;                         //跳过解压，一般发布渠道会打入基础资源，不需要解压，但是开发阶段关闭
        public const bool SkipUpdate = false;                             //跳过网络更新，不检查remote比对清单，适用离线包
        public const bool AllowSdkLogin = true;                           //开启sdk程序登录流程
        public const bool UseLoadFromFileAsync = false;                  //如果是win或者web这种需要网络更新的包，使用异步，否则直接使用>=android5.0主线程加载assetbundle会内存溢出
        public const int TimerInterval = 1;
        public const int GameFrameRate = 60;                                //游戏帧频

        public const string AppName = "LuaFramework";                    //应用程序名称
        public const string ExtractDir = "GameData";

        /// <summary>
        /// 切记不能做修改后缀的操作 zip是为了方便快速开发过渡包出去，基本上已经不再使用该模式
        /// </summary>
        public const string LuaZipName = "lua.zip";


        /// <summary>
        /// 所有文件列表，后期没有清单的时候会用到
        /// </summary>
        public const string FileMapName = "files.txt";


        public const string VersionFileName = "versionFile.txt";     //全量版本文件名,android额外包含apk信息

        /// <summary>
        /// 安装包版本文件
        /// 如果不创建apk时就创建，apk创建后将沿用，不再创建
        /// </summary>
        public const string InstallVersionFileName = "installVersionFile.txt";

        public const string DownLoadDir = "download";             //下载包文件路径
        public const string CommonFileCdn = "common";
        public const string CommonFileVersion = "commonVersion.txt";  //公共文件版本文件名
        public const string LuaTempDir = "Lua/";                          //临时Lua文件路径

        public const string ExtName = ".unity3d";                          //素材扩展名
        /// <summary>
        /// Both parts are constants, so this is fixed as "LuaFramework_" at compile time; renaming
        /// AppName changes the prefix too.
        /// </summary>
        public const string AppPrefix = AppName + "_";                  //应用程序前缀
        public const string WebUrl = "http://localhost:6688/";

        public const string AssetDir = "StreamingAssets";                     //素材目录

        public const string AssetBundleManifest = "Package";   //manifest的名称

        public const string AppConfigFileName = "appcfg.cfg";

        public static string FrameworkRoot {
            get {
                // Rebuilt on each read; for example, a data path of /Game/Assets gives
                // /Game/Assets/LuaFramework.
                return Application.dataPath + "/" + AppName;
            }
        }

        /// <summary>
        /// lua代码根目录
        /// </summary>
        public static string LuaRootDir {
            get {
                // "lua" is appended with no separator, so Util.DataPath has to end with a slash
                // for this to name a subfolder.
                return Util.DataPath + "lua";
            }
        }

        /// <summary>
        /// With the current values both flags are true, so this yields true; setting
        /// AssetBundleMode to false alone makes it false whatever LuaBundleMode says.
        /// </summary>
        public static bool UseLuaBundleMode {
            get {
                //对外暴露一个统一的属性，如果AssetBundleMode为false，那么这个属性永远为false
                return AppConst.AssetBundleMode && AppConst.LuaBundleMode;
            }
        }

        public static bool UseAssetBundleMode {
            get {
                return AppConst.AssetBundleMode;
            }
        }

        /// <summary>
        /// These Get-prefixed properties only wrap constants, giving property access to values that
        /// stay fixed at compile time.
        /// </summary>
        public static bool GetSkipExtract {
            get {
                return AppConst.SkipExtract;
            }
        }

        public static bool GetSkipUpdate {
            get {
                return AppConst.SkipUpdate;
            }
        }


        public static bool GetAllowSdkLogin {
            get {
                return AppConst.AllowSdkLogin;
            }
        }


        /// <summary>
        /// The backing constant is the lowercase useCSharpNetTrans, so a search for the capitalized
        /// name finds only this getter.
        /// </summary>
        public static bool GetUseCSharpNetTrans {
            get {
                return AppConst.useCSharpNetTrans;
            }
        }

        public static bool GetUseLoadFromFileAsync {
            get {
                return AppConst.UseLoadFromFileAsync;
            }
        }

        public static string UserId = string.Empty;                     //用户ID
        public static int SocketPort = 0;                                //Socket服务器端口
        public static string SocketAddress = string.Empty;               //Socket服务器地址
        public static int SocketType = 0;
    }
}
