using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Events;

namespace DG.Tweening
{
    public static class DOTweenAnimationExtensions
    {
        /// <summary>
        /// Checks if the given type is the same as or a subclass of the given base type
        /// (in a similar fashion to <code>Type.IsSubclassOf()</code> but with the added possibility of
        /// an exact type match)
        /// </summary>
        public static bool IsSameOrSubclassOf(this Type t, Type tBase)
        {
            // IsSubclassOf returns false for identical types, so equality is checked separately.
            return t.IsSubclassOf(tBase) || t == tBase;
        }
    }
}
