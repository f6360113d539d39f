/*
 * Declares an empty MonoBehaviour subclass that adds no fields or behaviour.
 */
using UnityEngine;

namespace LuaFramework {
    public class Base : MonoBehaviour {
    }
}
