/*
 * Bridges a GameObject to a Lua object. Add attaches the component, builds a Lua instance through
 * the class's New function, stores the returned table and calls its Awake. Unity callbacks then
 * forward to functions of the same name on that table. Most handlers keep a function once they
 * find it, so replacing it in the table later has no effect, while a missing function is looked up
 * again on each call. Start and onEvent look up their function every time.
 */
using LuaInterface;
using UnityEngine;
using UnityEngine.EventSystems;

namespace LuaFramework {
    public class EventComponent : EventTrigger {
        /// <summary>
        /// The Lua instance returned by New; every forwarded call passes it as the first argument.
        /// </summary>
        public LuaTable table;

        LuaFunction _updateFunc;
        LuaFunction _destoryFunc;
        LuaFunction _collisionEnterFunc;
        LuaFunction _collisionExitFunc;
        LuaFunction _triggerEnterFunc;
        LuaFunction _triggerExitFunc;
        LuaFunction _pointDownFunc;
        LuaFunction _pointUpFunc;

        /// <summary>
        /// Returns null when the class has no New function or when New does not return exactly one
        /// value; in the latter case the component is removed again.
        /// </summary>
        public static LuaTable Add(GameObject go, LuaTable tableClass, bool addNavMeshAgent) {
            LuaFunction newFun = tableClass.GetLuaFunction("New");

            if (newFun == null) {
                return null;
            }

            // The component is attached before New runs, so New receives it along with the
            // GameObject.
            EventComponent nb = go.AddComponent<EventComponent>();
            object[] objs = newFun.LazyCall(go, nb);
            // DestroyImmediate removes the component within this call, so no component is left
            // without a table.
            if (objs.Length != 1) { DestroyImmediate(nb); return null; }

            nb.table = (LuaTable)objs[0];
            //调用lua Awake方法
            nb.CallAwake();

            return nb.table;
        }

        /// <summary>
        /// Returns the table of the first EventComponent found, or null when there is none; any
        /// others are ignored.
        /// </summary>
        public static LuaTable Get(GameObject go) {
            EventComponent[] comps = go.GetComponents<EventComponent>();

            foreach (EventComponent c in comps) {
                return c.table;
            }

            return null;
        }

        public GameObject getGameObject() {
            return gameObject;
        }

        /// <summary>
        /// Only Awake is also passed the component itself.
        /// </summary>
        void CallAwake() {
            LuaFunction func = table.GetLuaFunction("Awake");
            if (func != null)
                func.Call<LuaTable, GameObject, EventComponent>(table, gameObject, this);
        }

        /// <summary>
        /// Unity calls Start before the first Update, after Add has set table.
        /// </summary>
        void Start() {
            LuaFunction func = table.GetLuaFunction("Start");
            if (func != null)
                func.Call<LuaTable, GameObject>(table, gameObject);
        }

        void Update() {
            if (_updateFunc == null) {
                _updateFunc = table.GetLuaFunction("Update");
            }
            if (_updateFunc != null)
                _updateFunc.Call<LuaTable, GameObject>(table, gameObject);
        }

        void OnDestroy() {
            table = null;
        }

        /// <summary>
        /// Collision and trigger handlers pass the other object's GameObject, not this one.
        /// </summary>
        void OnCollisionEnter(Collision collisionInfo) {
            if (_collisionEnterFunc == null) {
                _collisionEnterFunc = table.GetLuaFunction("OnCollisionEnter");
            }
            if (_collisionEnterFunc != null)
                _collisionEnterFunc.Call<LuaTable, GameObject>(table, collisionInfo.gameObject);
        }

        void OnCollisionExit(Collision collisionInfo) {
            if (_collisionExitFunc == null) {
                _collisionExitFunc = table.GetLuaFunction("OnCollisionExit");
            }
            if (_collisionExitFunc != null)
                _collisionExitFunc.Call<LuaTable, GameObject>(table, collisionInfo.gameObject);
        }

        /// <summary>
        /// Only logs; no Lua function is called for stay.
        /// </summary>
        void OnCollisionStay(Collision collisionInfo) {
            Debug.Log("OnCollisionStay........");
        }

        void OnTriggerEnter(Collider collisionInfo) {
            if (_triggerEnterFunc == null) {
                _triggerEnterFunc = table.GetLuaFunction("OnTriggerEnter");
            }
            if (_triggerEnterFunc != null)
                _triggerEnterFunc.Call<LuaTable, GameObject>(table, collisionInfo.gameObject);
        }

        void OnTriggerExit(Collider collisionInfo) {
            if (_triggerExitFunc == null) {
                _triggerExitFunc = table.GetLuaFunction("OnTriggerExit");
            }
            if (_triggerExitFunc != null)
                _triggerExitFunc.Call<LuaTable, GameObject>(table, collisionInfo.gameObject);
        }

        /// <summary>
        /// Passes the event name after the GameObject, and looks the function up on every call.
        /// </summary>
        void onEvent(string eventName) {
            var func = table.GetLuaFunction("OnEvent");
            if (func == null) {
                return;
            }

            func.Call<LuaTable, GameObject, string>(table, gameObject, eventName);
        }

        /// <summary>
        /// These overrides do not call the EventTrigger base methods, so trigger entries for
        /// pointer down and up are not run.
        /// </summary>
        public override void OnPointerDown(PointerEventData eventData) {
            if (_pointDownFunc == null) {
                _pointDownFunc = table.GetLuaFunction("OnPointerDown");
            }
            if (_pointDownFunc != null)
                _pointDownFunc.Call<LuaTable, GameObject, PointerEventData>(table, gameObject, eventData);
        }

        public override void OnPointerUp(PointerEventData eventData) {
            if (_pointUpFunc == null) {
                _pointUpFunc = table.GetLuaFunction("OnPointerUp");
            }

            if (_pointUpFunc != null)
                _pointUpFunc.Call<LuaTable, GameObject, PointerEventData>(table, gameObject, eventData);
        }
    }
}
