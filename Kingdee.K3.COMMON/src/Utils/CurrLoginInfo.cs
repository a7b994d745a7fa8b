/*
 * Reads the current login's user ID, user name and property string once, in the static
 * constructor, from the COM class K3CommonDataAccess.CCurrLoginInfo, and serves them from static
 * fields. GetProperty and GetAcctName instead create a new COM instance on every call and query it
 * directly, re-resolving the ProgID each time.
 */
using System;
using System.Reflection;

namespace Kingdee.K3.COMMON.Utils
{
    public class CurrLoginInfo
    {
        static Type typCurrLoginInfo;
        static int userID;
        static string userName;
        static string propString;

        /// <summary>
        /// Runs before the first use of any member. If the lookup or any property read throws, the
        /// runtime reports TypeInitializationException, and every later access to the class,
        /// including GetProperty and GetAcctName, fails the same way.
        /// </summary>
        static CurrLoginInfo()
        {
            try
            {
                typCurrLoginInfo = Util.GetTypeFromProgID("K3CommonDataAccess.CCurrLoginInfo");
                object obj = Activator.CreateInstance(typCurrLoginInfo);
                // This is an unboxing cast, so the COM property must return an int; any other type
                // throws InvalidCastException and aborts initialisation.
                userID = (int)typCurrLoginInfo.InvokeMember("UserID", BindingFlags.GetProperty, null, obj, null);
                userName = (string)typCurrLoginInfo.InvokeMember("UserName", BindingFlags.GetProperty, null, obj, null);
                propString = (string)typCurrLoginInfo.InvokeMember("PropString", BindingFlags.GetProperty, null, obj, null);
                Util.ReleaseComObject(obj);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 获得当前登录的用户的UserID
        /// </summary>
        public static int UserID
        {
            // Returns the value captured at initialisation; it is not read again from the COM
            // object.
            get { return userID; }
        }

        /// <summary>
        /// 当前登录的用户的帐号
        /// </summary>
        public static string UserName
        {
            get { return userName; }
        }

        /// <summary>
        /// 初始化属性串
        /// </summary>
        public static string PropString
        {
            get { return propString; }
        }

        /// <summary>
        /// 返回属性串中指定KEY(只能是本位币)的属性值
        /// </summary>
        /// <param name="strKey">属性Key</param>
        /// <returns>返回属性串中指定KEY的属性值</returns>
        /// <remarks>
        /// 指KEY(可用"|"表示多个KEY，如"CurrencyID|CurrencyNumber")
        /// CurrencyID  (当前登录账套的本位币的ID)
        /// CurrencyNumber (当前登录账套的本位币的代码)
        /// </remarks>
        public static string GetProperty(string strKey)
        {
            try
            {
                typCurrLoginInfo = Util.GetTypeFromProgID("K3CommonDataAccess.CCurrLoginInfo");
                object obj = Activator.CreateInstance(typCurrLoginInfo);
                object[] args = new object[] { strKey };
                // Invokes the COM method GetCurrency, not a property getter, and passes the key
                // string unchanged, so a multi-key string such as "CurrencyID|CurrencyNumber" goes
                // through as one argument.
                string strReturn = (string)typCurrLoginInfo.InvokeMember("GetCurrency", BindingFlags.InvokeMethod, null, obj, args);
                Util.ReleaseComObject(obj);
                return strReturn;
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// 返回账套帐名
        /// </summary>        
        /// <returns>账套名</returns>
        public static string GetAcctName()
        {
            try
            {
                typCurrLoginInfo = Util.GetTypeFromProgID("K3CommonDataAccess.CCurrLoginInfo");
                string strReturn;
                
                object obj = Activator.CreateInstance(typCurrLoginInfo);
                // A null argument array invokes the method with no arguments.
                strReturn = (string)typCurrLoginInfo.InvokeMember("GetAcctName", BindingFlags.InvokeMethod, null, obj, null);
                Util.ReleaseComObject(obj);
                return strReturn;
            }
            catch (Exception)
            {
                throw;
            }

        }
    }
}
