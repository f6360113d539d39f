/*
 * Gives a Lua-bound component a list of named values that Unity can save, and gets its Lua
 * callbacks by name at Awake. Unity cannot serialize the object[] in keys and objects, so
 * OnBeforeSerialize packs each pair into a byte stream. It moves Unity objects and animation
 * curves into separate serialized arrays and writes only their indices into the stream.
 * OnAfterDeserialize reads the stream back into keys and objects and then drops the bytes.
 * WriteObject and ReadObject must stay in step, tag for tag. Awake asks the Lua LBBManager for
 * callbacks, and the Lua side can supply them through Bind.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using LuaInterface;

namespace LuaFramework
{
    public class LuaComponent : LuaBaseBehaviour, ISerializationCallbackReceiver
    {
        /// <summary>
        /// Each value is written as one byte, so the order here is part of the saved format. Int is
        /// 0, Float is 2 and Array is 10. Reordering or inserting members changes the meaning of
        /// data already saved.
        /// </summary>
        [NoToLua]
        public enum SerializeType
        {
            Int,
            Bool,
            Float,
            String,
            Vector2,
            Vector3,
            Vector4,
            Color,
            AnimationCurve,
            UnityObject,
            Array,
        }

        /// <summary>
        /// Keys and objects are matched by index, and both arrays must have the same length to be
        /// saved.
        /// </summary>
        [NonSerialized]
        public string[] keys;
        [NonSerialized]
        public object[] objects;

        /// <summary>
        /// The packed key and value stream. Each entry is a length-prefixed key string, a type byte
        /// and then the payload.
        /// </summary>
        [SerializeField]
        [NoToLua]
        private byte[] bytes;
        [SerializeField]
        [NoToLua]
        private UnityEngine.Object[] uObjects;
        [SerializeField]
        [NoToLua]
        private AnimationCurve[] aniCurves;

        /// <summary>
        /// Builds an LBBInfo for comp and stores it directly, without the factory's static
        /// hand-off. Unlike the factories, it does not remove any component that shares the name.
        /// </summary>
        public static void Bind(LuaComponent comp, string compName, LuaFunction onAwake, LuaFunction onStart, LuaFunction onEnable, LuaFunction onDisable, LuaFunction onDestroy, LuaFunction onBecameInvisible, LuaFunction onBecameVisible, LuaFunction onAnimationClipFinish, LuaFunction onTriggerEnter, LuaFunction onTriggerExit)
        {
            LBBInfo info = new LBBInfo();
            info.Obj = comp.gameObject;
            info.CompName = compName;
            info.OnAwake = onAwake;
            info.OnStart = onStart;
            info.OnEnable = onEnable;
            info.OnDisable = onDisable;
            info.OnDestroy = onDestroy;
            info.OnBecameInvisible = onBecameInvisible;
            info.OnBecameVisible = onBecameVisible;
            info.OnAnimationClipFinish = onAnimationClipFinish;
            info.OnTriggerEnter = onTriggerEnter;
            info.OnTriggerExit = onTriggerExit;

            comp.SetInfo(info);
        }

        protected override void Awake()
        {
            // Cleared first, so only info supplied during the Lua call below is used for OnAwake.
            // LBBFactory.TmpInfo is never read here.
            m_info = null;

            if (!string.IsNullOrEmpty(CompName))
            {
                // Lua is asked only when a name was set, which for a saved component is the
                // serialized CompName. Lua can respond by calling Bind, which fills in m_info.
                Util.CallMethod("LBBManager", "OnLuaComponentAwake", this, CompName);
            }

            if (m_info != null && m_info.OnAwake != null)
            {
                LuaFunction func = m_info.OnAwake;
                func.BeginPCall();
                func.Push(gameObject);
                func.PCall();
                func.EndPCall();
            }
        }

        [NoToLua]
        public void OnBeforeSerialize()
        {
            // With either array missing, all saved data is cleared, so the component reloads with
            // no values.
            if (objects == null || keys == null)
            {
                bytes = null;
                uObjects = null;
                return;
            }

            // On a length mismatch the error is logged and the previous bytes and object lists
            // stay as they were.
            if (objects.Length != keys.Length)
            {
                Debug.LogError("objects_editor.Length != keys_editor.Length");
                return;
            }
            
            MemoryStream stream = new MemoryStream();
            BinaryWriter bw = new BinaryWriter(stream);

            List<UnityEngine.Object> uList = new List<UnityEngine.Object>();
            List<AnimationCurve> acList = new List<AnimationCurve>();

            try
            {
                for (int i = 0; i < objects.Length; i++)
                {
                    // Null top-level values are skipped completely, and their keys are not saved.
                    if (objects[i] != null)
                    {
                        WriteObject(bw, uList, acList, keys[i], objects[i]);
                    }
                }

                this.uObjects = uList.ToArray();
                this.aniCurves = acList.ToArray();
                this.bytes = stream.ToArray();
            }
            catch (Exception e)
            {
                // A value of an unsupported type makes the whole save fail. The stream and object
                // references are cleared before the exception is rethrown.
                uObjects = null;
                bytes = null;
                throw e;
            }
            finally
            {
                bw.Close();
                stream.Close();
            }
        }

        /// <summary>
        /// Writes the name, then a type byte, then the payload. For example, "speed" = 1.5f becomes
        /// a length byte 5, the five characters, tag 2, and four float bytes, for 11 bytes in
        /// total.
        /// </summary>
        private void WriteObject(BinaryWriter bw, List<UnityEngine.Object> uList, List<AnimationCurve> acList, string name, object o)
        {
            // A null list element, such as an unassigned object slot, is kept as an empty object
            // reference.
            Type type = o != null ? o.GetType() : typeof(UnityEngine.Object);
            bw.Write(name);

            // Enums are saved under the Int tag, so they come back as plain ints.
            if (type == typeof(int) || type.BaseType == typeof(Enum))
            {
                bw.Write((byte)SerializeType.Int);
                bw.Write((int)o);
            }
            else if (type == typeof(bool))
            {
                bw.Write((byte)SerializeType.Bool);
                bw.Write((bool)o);
            }
            else if (type == typeof(float))
            {
                bw.Write((byte)SerializeType.Float);
                bw.Write((float)o);
            }
            else if (type == typeof(string))
            {
                bw.Write((byte)SerializeType.String);
                bw.Write((string)o);
            }
            else if (type == typeof(Vector2))
            {
                bw.Write((byte)SerializeType.Vector2);
                Vector2 v = (Vector2)o;
                bw.Write(v.x);
                bw.Write(v.y);
            }
            else if (type == typeof(Vector3))
            {
                bw.Write((byte)SerializeType.Vector3);
                Vector3 v = (Vector3)o;
                bw.Write(v.x);
                bw.Write(v.y);
                bw.Write(v.z);
            }
            else if (type == typeof(Vector4))
            {
                bw.Write((byte)SerializeType.Vector4);
                Vector4 v = (Vector4)o;
                bw.Write(v.x);
                bw.Write(v.y);
                bw.Write(v.z);
                bw.Write(v.w);
            }
            else if (type == typeof(Color))
            {
                bw.Write((byte)SerializeType.Color);
                Color v = (Color)o;
                bw.Write(v.r);
                bw.Write(v.g);
                bw.Write(v.b);
                bw.Write(v.a);
            }
            else if (type == typeof(AnimationCurve))
            {
                // Stores only an index into the aniCurves array. The first curve is index 0, and
                // the count minus one gives the index of the curve just added.
                acList.Add((AnimationCurve)o);
                bw.Write((byte)SerializeType.AnimationCurve);
                bw.Write(acList.Count - 1);
            }
            else if (typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                // Null list elements reach this branch and add a null entry, so they keep their
                // place when read back.
                uList.Add((UnityEngine.Object)o);
                bw.Write((byte)SerializeType.UnityObject);
                bw.Write(uList.Count - 1);
            }
            else if (type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                bw.Write((byte)SerializeType.Array);
                IList list = (IList)o;
                bw.Write(list.Count);
                for (int i = 0; i < list.Count; i++)
                {
                    WriteObject(bw, uList, acList, i.ToString(), list[i]);
                }
            }
            else
            {
                throw new Exception("Unknow Type");
            }
        }

        [NoToLua]
        public void OnAfterDeserialize()
        {
            // With no bytes the method returns early, leaving keys and objects untouched.
            if (bytes == null || bytes.Length == 0)
            {
                return;
            }

            MemoryStream stream = new MemoryStream(bytes);
            BinaryReader br = new BinaryReader(stream);
            
            try
            {
                List<object> ret = new List<object>();
                List<string> retKeys = new List<string>();

                object obj = null;
                string key = null;

                // Entries are read one after another until the stream runs out. No count is stored
                // for the top level.
                while (stream.Position < stream.Length)
                {
                    ReadObject(br, out key, out obj);

                    // Entries that read back as null, such as a Unity object that no longer
                    // exists, are dropped along with their keys.
                    if (obj != null)
                    {
                        ret.Add(obj);
                        retKeys.Add(key);
                    }
                }

                objects = ret.ToArray();
                keys = retKeys.ToArray();
            }
            catch (Exception e)
            {
                objects = null;
                keys = null;
                throw e;
            }
            finally
            {
                br.Close();
                stream.Close();
                // The stream is dropped after every load. The next save rebuilds it from keys and
                // objects.
                bytes = null;
            }
        }

        private void ReadObject(BinaryReader br, out string key, out object value)
        {
            key = br.ReadString();
            value = null;

            // Any tag not handled below leaves the value null.
            SerializeType st = (SerializeType)br.ReadByte();
            switch (st)
            {
                case SerializeType.Int:
                    value = br.ReadInt32();
                    break;
                case SerializeType.Bool:
                    value = br.ReadBoolean();
                    break;
                case SerializeType.Float:
                    value = br.ReadSingle();
                    break;
                case SerializeType.String:
                    value = br.ReadString();
                    break;
                case SerializeType.Vector2:
                    value = new Vector2(br.ReadSingle(), br.ReadSingle());
                    break;
                case SerializeType.Vector3:
                    value = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                    break;
                case SerializeType.Vector4:
                    value = new Vector4(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                    break;
                case SerializeType.Color:
                    value = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                    break;
                case SerializeType.AnimationCurve:
                    int aniIndex = br.ReadInt32();
                    // The index points into the curve array saved alongside the stream, in the
                    // same order WriteObject added the curves.
                    value = aniCurves[aniIndex];
                    break;
                case SerializeType.UnityObject:
                    int uObjIndex = br.ReadInt32();
                    value = uObjects[uObjIndex];
                    break;
                case SerializeType.Array:
                    // A saved array or List always comes back as an object[]. The index keys of
                    // the elements are discarded, and null elements are kept.
                    List<object> list = new List<object>();
                    int count = br.ReadInt32();
                    for (int i = 0; i < count; i++)
                    {
                        string aKey;
                        object aValue;

                        this.ReadObject(br, out aKey, out aValue);
                        list.Add(aValue);
                    }
                    value = list.ToArray();
                    break;
            }
        }
    }
}
