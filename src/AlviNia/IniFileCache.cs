/*
 * Holds a static Unicode flag and a dictionary wrapper that pairs its dictionary with a private
 * lock object.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Microsoft.VisualBasic.CompilerServices;

namespace AlviNia
{
    [Serializable]
    [StandardModule]
    sealed class IniFileCache
    {
        public static bool DoForceUniCode = false;
    }
    [Serializable]
    class SafeDictionary<TKey, TValue>
    {
        private readonly object _Padlock;
        private readonly Dictionary<TKey, TValue> _Dictionary;
        public SafeDictionary()
        {
            // Both fields are readonly, so the lock and dictionary stay fixed for the instance's
            // lifetime.
            this._Padlock = RuntimeHelpers.GetObjectValue(new object());
            this._Dictionary = new Dictionary<TKey, TValue>();
        }
    }
}
