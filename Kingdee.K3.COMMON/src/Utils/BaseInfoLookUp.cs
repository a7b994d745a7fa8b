/*
 * Opens a lookup dialog from the K3CommonDataAccess.CBOMView COM class through late-bound
 * reflection and returns the text it reports back. The constructor stores the settings. InvokeF7
 * creates the object, pushes those settings, shows the dialog, reads GetReturns, releases the
 * object and trims one trailing comma. LookUpClassUnit is a separate single-call path on the same
 * class that ignores the stored settings.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kingdee.K3.COMMON.Utils
{
   public class BaseInfoLookUp
    {
        private int lookupID;
        private int typeid;
        private int multiSlt;
        private string filter;

        /// <summary>
        /// With this constructor the ids and multi-select stay 0 and filter stays null, and
        /// InvokeF7 sends those values as they are.
        /// </summary>
        public BaseInfoLookUp() { }
        public BaseInfoLookUp(int p_lookupID, int p_typeid, string p_filter, int p_multiSlt = 0)
        {
            lookupID = p_lookupID;
            typeid = p_typeid;
            filter = p_filter;
            multiSlt = p_multiSlt;
        }

        //返回查询代码,即Fnumber 值
        private string strReturnFnumber;


        /// <summary>
        /// 调用 Lookup
        /// </summary>
        /// <returns></returns>
        public string InvokeF7()
        {
            try
            {

                Type t = Util.GetTypeFromProgID("K3CommonDataAccess.CBOMView");
                object obj = Activator.CreateInstance(t);
                object[] arg;
                arg = new object[] { filter };
                // The three settings are sent before Show, and GetReturns is read only after Show
                // returns.
                t.InvokeMember("SetFilter", System.Reflection.BindingFlags.InvokeMethod, null, obj, arg);
                arg = null;
                arg = new object[] { lookupID, typeid };
                t.InvokeMember("SetTypeID", System.Reflection.BindingFlags.InvokeMethod, null, obj, arg);
                arg = null;
                arg = new object[] { multiSlt };
                t.InvokeMember("SetMultiSlt", System.Reflection.BindingFlags.InvokeMethod, null, obj, arg);
                arg = null;
                arg = new object[] { string.Empty };
                t.InvokeMember("Show", System.Reflection.BindingFlags.InvokeMethod, null, obj, arg);
                arg = null;
                arg = new object[] { string.Empty };
                strReturnFnumber = (string)t.InvokeMember("GetReturns", System.Reflection.BindingFlags.InvokeMethod, null, obj, null);
                Util.ReleaseComObject(obj);
                arg = null;
                // Only a single final comma is dropped, so "A01,A02," becomes "A01,A02"; any other
                // result is returned unchanged.
                if (Util.DbString(strReturnFnumber, "").Length > 0
                    && Util.DbString(strReturnFnumber, "").LastIndexOf(',') == Util.DbString(strReturnFnumber, "").Length - 1)
                {
                    strReturnFnumber = strReturnFnumber.Remove(strReturnFnumber.Length - 1);
                }

                return strReturnFnumber;

            }
            catch (Exception) { throw; }
        }

        /// <summary>
        /// Returns the COM method's string without the trailing-comma trim, and overwrites the
        /// result field that InvokeF7 also uses.
        /// </summary>
        public string LookUpClassUnit(string strFilter, int intGroupID)
        {
            try
            {
                Type t = Util.GetTypeFromProgID("K3CommonDataAccess.CBOMView");
                object obj = Activator.CreateInstance(t);
                object[] arg;
                arg = new object[] { strFilter, intGroupID };
                strReturnFnumber = (string)t.InvokeMember("LookUpClassUnit", System.Reflection.BindingFlags.InvokeMethod, null, obj, arg);
                Util.ReleaseComObject(obj);
                arg = null;
                return strReturnFnumber;

            }
            catch { throw; }
        }
    }
}
