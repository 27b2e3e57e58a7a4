/*
 * Copies the three components of one Vector3 into another; since Vector3 is a struct, only the
 * returned value carries the change back to the caller.
 */
using UnityEngine;

namespace GameScripts.Utilities.ExtensionMethods
{
    public static class Vector3Extensions
    {
        public static Vector3 Set(this Vector3 vec, Vector3 other)
        {
            vec.x = other.x;
            vec.y = other.y;
            vec.z = other.z;

            return vec;
        }
    }
}
