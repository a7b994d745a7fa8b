/*
 * Follows the same flow as BaseInfoLookUp.InvokeF7, but on the K3CommonDataAccess.COldBillView COM
 * class. The constructor stores a lookup id, type id, filter and multi-select flag. InvokeF7
 * creates the object by late binding and sends SetFilter, SetTypeID and SetMultiSlt. It then calls
 * Show, reads GetReturns, releases the object and returns the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Kingdee.K3.COMMON.Utils
{
    public class OldBillSelector
    {
        private int lookupID;
        private int typeid;
        private int multiSlt;
        private string filter;

        /// <summary>
        /// Here the ids and multi-select stay 0 and filter stays null, and InvokeF7 passes them on
        /// unchanged.
        /// </summary>
        public OldBillSelector() { }
        public OldBillSelector(int p_lookupID, int p_typeid, string p_filter, int p_multiSlt = 0)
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

                Type t = Util.GetTypeFromProgID("K3CommonDataAccess.COldBillView");
                object obj = Activator.CreateInstance(t);
                object[] arg;
                arg = new object[] { filter };
                t.InvokeMember("SetFilter", System.Reflection.BindingFlags.InvokeMethod, null, obj, arg);
                arg = null;
                // SetTypeID receives the lookup id and the type id together, in that order.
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
                // The result is read after Show, and the object is released only once the string
                // has been stored.
                strReturnFnumber = (string)t.InvokeMember("GetReturns", System.Reflection.BindingFlags.InvokeMethod, null, obj, null);
                Util.ReleaseComObject(obj);
                arg = null;
                // One trailing comma is cut, so "B1,B2," returns "B1,B2"; a result without a final
                // comma comes back as is.
                if (Util.DbString(strReturnFnumber, "").Length > 0
                    && Util.DbString(strReturnFnumber, "").LastIndexOf(',') == Util.DbString(strReturnFnumber, "").Length - 1)
                {
                    strReturnFnumber = strReturnFnumber.Remove(strReturnFnumber.Length - 1);
                }

                return strReturnFnumber;

            }
            catch (Exception) { throw; }
        }
    }
}
