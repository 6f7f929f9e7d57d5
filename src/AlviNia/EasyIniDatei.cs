/*
 * Reads and writes string values addressed by section and key in a memory cache, creating a new
 * INIDatei on every call and dropping it afterwards. The class has no fields, so the two methods
 * share no state directly. Both methods swallow every exception and clear the Visual Basic error
 * state.
 */
using System;
using System.Xml.Serialization;
using System.Runtime.InteropServices;
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using INIDatei = EldeRia.INIDatei;

namespace AlviNia
{
    [Serializable]
    class EasyIniDatei
    {
        /// <summary>
        /// Returns an empty string both when the lookup throws and when it yields nothing, so a
        /// caller cannot tell a failure from an empty value.
        /// </summary>
        public static string get_MemProperty(string sSection, string sKey = "")
        {
            INIDatei inidatei;
            string result;
            string message;
            try
            {
                inidatei = new INIDatei();
                result = "";
                if (inidatei != null)
                {
                    result = inidatei.GetFromMemCache(sSection, sKey, "");
                    inidatei = null;
                }
            }
            catch (Exception ex)
            {
                // Clearing the Err object and project error leaves no trace of the exception for
                // later Visual Basic error checks.
                ProjectData.SetProjectError(ex);
                message = ex.Message;
                result = "";
                Information.Err().Clear();
                ProjectData.ClearProjectError();
            }
            return result;
        }
        /// <summary>
        /// A failed write is silent, because the catch only clears the error state.
        /// </summary>
        public static void set_MemProperty(string sSection, [Optional, DefaultParameterValue("")] string sKey, string value)
        {
            try
            {
                INIDatei inidatei = new INIDatei();
                if (inidatei != null)
                {
                    inidatei.Add2Memcache(sSection, sKey, value, "");
                    inidatei = null;
                }
            }
            catch (Exception ex)
            {
                ProjectData.SetProjectError(ex);
                string message = ex.Message;
                ProjectData.ClearProjectError();
            }
        }
    }
}
