/*
 * Stores a list of named values of mixed types on a MonoBehaviour and lets Unity persist them,
 * even though Unity cannot serialize object[]. Before a save, keys and objects are flattened into
 * one byte stream in which each entry holds its key, a one-byte type tag and the value.
 * AnimationCurves and Unity objects go into side arrays, and only their index is written to the
 * stream. After a load, the stream is read back entry by entry into fresh keys and objects arrays,
 * and the byte buffer is dropped. At runtime, values are read through GetObj and GetObjByIndex. A
 * save only happens when keys and objects have the same length.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;
using System;
using System.IO;

namespace LuaFramework
{

    public class LuaSkillComponent : MonoBehaviour, ISerializationCallbackReceiver
    {
        /// <summary>
        /// Each member's ordinal is the tag byte written to the stream, so reordering or inserting
        /// members changes how existing saved data reads back; new types belong at the end.
        /// </summary>
        [NoToLuaAttribute]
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
            CustomClass,
        }

        public float delayTime = 0f;
        public string des = "new action";

        /// <summary>
        /// Not saved by Unity itself; OnAfterDeserialize rebuilds it from bytes, and it must pair
        /// index for index with objects.
        /// </summary>
        [NonSerialized]
        public string[] keys;
        [NonSerialized]
        public object[] objects;

        /// <summary>
        /// The packed stream; it is cleared after being read, so it holds data only between a save
        /// and the next load.
        /// </summary>
        [NoToLua, SerializeField]
        private byte[] bytes;

        /// <summary>
        /// Real asset references that Unity can keep; stream entries point into this array by
        /// index.
        /// </summary>
        [NoToLua, SerializeField]
        private UnityEngine.Object[] uObjects;

        /// <summary>
        /// Curves referenced from the stream by index, in the order they were written.
        /// </summary>
        [NoToLua, SerializeField]
        private AnimationCurve[] aniCurves;

        public string CompName = string.Empty;

        /// <summary>
        /// Returns null when keys is null or empty, or when the index is outside objects; with 3
        /// entries, both -1 and 3 give null.
        /// </summary>
        public object GetObjByIndex(int index)
        {
            if(this.keys == null || this.keys.Length <= 0)
            {
                return null;
            }
            if(index < 0 || index >= objects.Length)
            {
                return null;
            }
            return this.objects[index];
        }

        /// <summary>
        /// Linear search by exact string match in which the first match wins, so a duplicate key
        /// returns the earlier value; a missing key or a null keys array gives null.
        /// </summary>
        public object GetObj(string key)
        {
            if(this.keys == null)
            {
                return null;
            }
            for(int i = 0; i < this.keys.Length; ++i)
            {
                
                if(this.keys[i].Equals(key))
                {
                    return this.objects[i];
                }
            }
            return null;
        }

        [NoToLua]
        public void OnBeforeSerialize()
        {
            // With either array missing, bytes and uObjects are cleared so that a later load has
            // nothing to read.
            if(objects == null || keys == null)
            {
                bytes = null;
                uObjects = null;
                return;
            }
            // A length mismatch only logs and returns, leaving the previously saved bytes as they
            // were.
            if(objects.Length != keys.Length)
            {
                Debug.LogError("objects_editor.Length != keys_editor.Length");
                return;
            }
            MemoryStream recordStream = new MemoryStream();
            BinaryWriter binaryWriter = new BinaryWriter(recordStream);
            List<UnityEngine.Object> uList = new List<UnityEngine.Object>();
            List<AnimationCurve> acList = new List<AnimationCurve>();
            try
            {
                for(int i = 0; i < objects.Length; i++)
                {
                    // Null values and their keys are not saved, so later entries shift down on
                    // reload; keys a, b, c with b null come back as a, c at indices 0 and 1.
                    if(objects[i] != null)
                    {
                        WriteObject(binaryWriter, uList, acList, keys[i], objects[i]);
                    }
                }
                // The indices written into the stream refer to these arrays in the order their
                // items were added.
                uObjects = uList.ToArray();
                aniCurves = acList.ToArray();
                bytes = recordStream.ToArray();
            }
            catch(Exception e)
            {
                uObjects = null;
                bytes = null;
                throw e;
            }
            finally
            {
                binaryWriter.Close();
                recordStream.Close();
            }
        }
        /// <summary>
        /// Writes the key, then a tag byte, then the payload; key "speed" with 2.5f becomes a
        /// length-prefixed string, tag 2 (Float) and four float bytes.
        /// </summary>
        private void WriteObject(BinaryWriter bw, List<UnityEngine.Object> uList, List<AnimationCurve> acList, string name, object o)
        {
            // A null list element, such as an unassigned object slot, is kept as an empty object
            // reference.
            Type type = o != null ? o.GetType() : typeof(UnityEngine.Object);
            bw.Write(name);
            // An enum is unboxed as int and tagged Int, so it reads back as a plain int rather
            // than as the enum type.
            if(type == typeof(int) || type.BaseType == typeof(Enum))
            {
                bw.Write((byte)SerializeType.Int);
                bw.Write((int)o);
            }
            else if(type == typeof(bool))
            {
                bw.Write((byte)SerializeType.Bool);
                bw.Write((bool)o);
            }
            else if(type == typeof(float))
            {
                bw.Write((byte)SerializeType.Float);
                bw.Write((float)o);
            }
            else if(type == typeof(string))
            {
                bw.Write((byte)SerializeType.String);
                bw.Write((string)o);
            }
            else if(type == typeof(Vector2))
            {
                bw.Write((byte)SerializeType.Vector2);
                Vector2 v = (Vector2)o;
                bw.Write(v.x);
                bw.Write(v.y);
            }
            else if(type == typeof(Vector3))
            {
                bw.Write((byte)SerializeType.Vector3);
                Vector3 v = (Vector3)o;
                bw.Write(v.x);
                bw.Write(v.y);
                bw.Write(v.z);
            }
            else if(type == typeof(Vector4))
            {
                bw.Write((byte)SerializeType.Vector4);
                Vector4 v = (Vector4)o;
                bw.Write(v.x);
                bw.Write(v.y);
                bw.Write(v.z);
                bw.Write(v.w);
            }
            else if(type == typeof(Color))
            {
                bw.Write((byte)SerializeType.Color);
                Color v = (Color)o;
                bw.Write(v.r);
                bw.Write(v.g);
                bw.Write(v.b);
                bw.Write(v.a);
            }
            else if(type == typeof(AnimationCurve))
            {
                // The curve is added before Count - 1 is taken, so that value is its own index;
                // the third curve saved gets index 2.
                acList.Add((AnimationCurve)o);
                bw.Write((byte)SerializeType.AnimationCurve);
                bw.Write(acList.Count - 1);
            }
            else if(typeof(UnityEngine.Object).IsAssignableFrom(type))
            {
                uList.Add((UnityEngine.Object)o);
                bw.Write((byte)SerializeType.UnityObject);
                bw.Write(uList.Count - 1);
            }
            else if(type.IsArray || type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>))
            {
                // A List<T> or an array. Elements are written recursively with their index as
                // key, so nested lists work. On load they come back as object[], not as the
                // original list type.
                bw.Write((byte)SerializeType.Array);
                IList list = (IList)o;
                bw.Write(list.Count);
                for(int i = 0; i < list.Count; ++i)
                {
                    WriteObject(bw, uList, acList, i.ToString(), list[i]);
                }
            }
            else
            {
                // Any other type, such as double, a Dictionary or a custom class, ends up here and
                // is handled by the catch in OnBeforeSerialize.
                throw new Exception("Unknow Type");
            }

        }
        [NoToLua]
        public void OnAfterDeserialize()
        {

            // With nothing to load, keys and objects are left as they are.
            if(bytes == null || bytes.Length == 0) return;
            MemoryStream recordStream = new MemoryStream(bytes);
            BinaryReader binaryReader = new BinaryReader(recordStream);
            try
            {
                List<object> objectsList = new List<object>();
                List<string> keyList = new List<string>();

                object value = null;
                string key = null;
                // Reads top-level entries until the stream ends; the elements of a nested array
                // are consumed inside ReadObject.
                while(recordStream.Position < recordStream.Length)
                {
                    ReadObject(binaryReader, out key, out value);
                    // Entries that read back as null are dropped, which includes a stored null
                    // object slot and an unknown tag.
                    if(value != null)
                    {
                        objectsList.Add(value);
                        keyList.Add(key);
                    }

                }
                this.objects = objectsList.ToArray();
                this.keys = keyList.ToArray();
                
            }
            catch(Exception e)
            {
                this.objects = null;
                this.keys = null;
                throw e;
            }
            finally
            {
                binaryReader.Close();
                recordStream.Close();
                // bytes is cleared after reading, so the data lives only in keys and objects until
                // the next save rebuilds it.
                bytes = null;
            }
        }
        /// <summary>
        /// Mirrors WriteObject field by field, and the read order has to match the write order; a
        /// Color, for example, is read as r, g, b, a.
        /// </summary>
        private void ReadObject(BinaryReader br, out string key, out object value)
        {
            key = br.ReadString();
            value = null;
            SerializeType type = (SerializeType)br.ReadByte();
            switch(type)
            {
                case SerializeType.Int:
                    {
                        value = br.ReadInt32();
                        break;
                    }
                case SerializeType.Bool:
                    {
                        value = br.ReadBoolean();
                        break;
                    }
                case SerializeType.Float:
                    {
                        value = br.ReadSingle();
                        break;
                    }
                case SerializeType.String:
                    {
                        value = br.ReadString();
                        break;
                    }
                case SerializeType.Vector2:
                    {
                        value = new Vector2(br.ReadSingle(), br.ReadSingle());
                        break;
                    }
                case SerializeType.Vector3:
                    {
                        value = new Vector3(br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                        break;
                    }
                case SerializeType.Vector4:
                    {
                        value = new Vector4(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                        break;
                    }
                case SerializeType.Color:
                    {
                        value = new Color(br.ReadSingle(), br.ReadSingle(), br.ReadSingle(), br.ReadSingle());
                        break;
                    }
                case SerializeType.AnimationCurve:
                    {
                        int index = br.ReadInt32();
                        // The index refers to the aniCurves array restored by Unity; if that array
                        // is too short, this throws and OnAfterDeserialize clears keys and
                        // objects.
                        value = aniCurves[index];
                        break;
                    }
                case SerializeType.UnityObject:
                    {
                        int index = br.ReadInt32();
                        value = uObjects[index];
                        break;
                    }
                case SerializeType.Array:
                    {
                        // Element keys are read and discarded, so both arrays and lists come back
                        // as object[] in index order.
                        int length = br.ReadInt32();
                        List<object> list = new List<object>();
                        string tmpKey; object tmpValue;
                        for(int i = 0; i < length; ++i)
                        {
                            ReadObject(br, out tmpKey, out tmpValue);
                            list.Add(tmpValue);
                        }
                        value = list.ToArray();
                        break;
                    }
                // An unknown tag leaves value null and reads no payload.
                default:
                    break;
            }
        }


        
    }
}
