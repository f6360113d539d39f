/*
 * Records whether an event change is an add and the argument that goes with it.
 */
namespace LuaFramework {
    /// <summary>
    /// 事件改变信息
    /// </summary>
    internal struct CocoEventChangeInfo {
        internal bool isAdd {
            get;
            set;
        }
        internal object arg {
            get;
            set;
        }
    };
}
