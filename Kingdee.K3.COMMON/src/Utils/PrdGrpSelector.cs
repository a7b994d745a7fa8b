/*
 * Opens a COM selector through Util and returns the code list it reports, with one trailing comma
 * removed.
 */
using System;
using System.Reflection;

namespace Kingdee.K3.COMMON.Utils
{
    public class PrdGrpSelector
    {
        private string strReturnFnumber;
        #region construct
        public PrdGrpSelector()
        {
        }
        #endregion


        #region Methods
        //--选品种组态代码
        public string InvokeF7()
        {
            try
            {
                System.Type ObjType = Util.GetTypeFromProgID("K3CommonDataAccess.CPrdGrpSelector");
                object com = System.Activator.CreateInstance(ObjType);

                // GetReturns is invoked with no arguments, and its result is cast to string, so a
                // non-string return throws InvalidCastException.
                strReturnFnumber = (String)ObjType.InvokeMember("GetReturns", BindingFlags.InvokeMethod, null, com, null);

                Util.ReleaseComObject(com);
                // DbString maps null to an empty string, so a null result skips the trim and is
                // returned as null. Only one trailing comma is removed, so "01,," becomes "01,".
                if (Util.DbString(strReturnFnumber, "").Length > 0 && Util.DbString(strReturnFnumber, "").LastIndexOf(',') == (Util.DbString(strReturnFnumber, "").Length - 1))//这句话的意思：当字符串的长度大于0并且最后一个字符等于一个逗号的时候
                {
                    strReturnFnumber = strReturnFnumber.Remove(strReturnFnumber.Length - 1);//去除逗号（forexample：01,02,03,04,05,）
                }
                return strReturnFnumber;

            }
            catch (Exception)
            {
                throw;
            }
        }
        #endregion
    }
}
