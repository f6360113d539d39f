/*
 * Describes one event listener: the delegate to invoke and its integer priority, both freely
 * settable.
 */
using System;

namespace LuaFramework {
        /// <summary>
        /// 事件监听信息
        /// </summary>
    public class CocoEventListenerInfo {
        public System.Delegate del {
            get;
            set;
        }
        public int priority {
            get;
            set;
        }

        public CocoEventListenerInfo()
        {
        }
    }

}
