using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

namespace EldeRia
{
    [Serializable]
    internal class EasyIniDatei
    {
        /// <summary>
        /// Builds a new INIDatei on every call and passes its GetFromMemCache the section, the key
        /// and an empty default; any exception is swallowed and yields an empty string, so callers
        /// cannot tell a failure from a missing value.
        /// </summary>
        public static string get_MemProperty(string sSection, string sKey = "")
        {
            string result;
            try
            {
                INIDatei inidatei = new INIDatei();
                result = "";
                if (inidatei != null)
                {
                    result = inidatei.GetFromMemCache(sSection, sKey, "");
                }

                inidatei = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                string message = ex.Message;
                result = "";
                // Clears the Visual Basic error state so the swallowed exception does not stay
                // visible through Err.
                Information.Err().Clear();
                ProjectData.ClearProjectError();
            }

            return result;
        }

        /// <summary>
        /// The value comes last so the method pairs with get_MemProperty; exceptions are swallowed,
        /// so a failed store gives the caller no signal.
        /// </summary>
        public static void set_MemProperty(string sSection, [Optional][DefaultParameterValue("")] string sKey, string value)
        {
            try
            {
                INIDatei inidatei = new INIDatei();
                if (inidatei != null)
                {
                    inidatei.Add2Memcache(sSection, sKey, value, "");
                }

                inidatei = null;
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                string message = ex.Message;
                ProjectData.ClearProjectError();
            }
        }
    }

    [Serializable]
    internal class SafeDictionary<TKey, TValue>
    {
        private readonly object _Padlock;

        private readonly Dictionary<TKey, TValue> _Dictionary;
        public SafeDictionary()
        {
            // GetObjectValue returns reference-type objects unchanged, so this is just a fresh
            // object for this instance.
            _Padlock = RuntimeHelpers.GetObjectValue(new object());
            _Dictionary = new Dictionary<TKey, TValue>();
        }
    }


    [Serializable]
    [StandardModule]
    internal sealed class IniFileCache
    {
        /// <summary>
        /// Static and writable, so every caller shares one setting, which starts as false.
        /// </summary>
        public static bool DoForceUniCode = false;
    }
}
