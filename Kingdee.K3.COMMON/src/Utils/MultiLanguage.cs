/*
 * Translates tagged resource strings, and reads the current language ID, through a COM class found
 * by ProgID once in the static constructor. Each call creates a fresh instance, invokes the method
 * by late binding, releases the instance and returns the result as text. LoadKDString and
 * LoadResFormat return their input unchanged on any failure, while GetLanguage lets the exception
 * through.
 */
using System;
using System.Reflection;

namespace Kingdee.K3.COMMON.Utils
{
	// 多语言内码的处理类
	public class MultiLanguage
	{
		private static Type typMultiLanguage;

		static MultiLanguage()
		{
			// Rethrowing here makes type initialization fail, so every later use of the class
			// throws TypeInitializationException.
			try
			{
				typMultiLanguage = Util.GetTypeFromProgID("K3CommonDataAccess.CMultiLanguage");
			}
			catch (Exception )
			{
				throw ;
			}
		}

		private static string CallVBLoadKDString(string strText, string strResFileName)
		{
			try
			{
				object obj = Activator.CreateInstance(typMultiLanguage);
				object[] args;
				args = new Object[] { strText, strResFileName };
				object objRetV = typMultiLanguage.InvokeMember("LoadKDString",
					BindingFlags.InvokeMethod,
					null,
					obj,
					args);
				Util.ReleaseComObject(obj);
				return objRetV.ToString();
			}
			catch (Exception )
			{
			    throw ;
			}
		}

		/*
		 * 由于在资源文件中加入多语言处理方法
		 * eg：将"Hello World" ==>"@7000¤004:Hello World" 然后再加入到.Res文件中，
		 * 采用的是标签加上描述，标签的值为一个字符串。
		 * 现在我们加载资源文件，采用这个接口，将经过特殊处理后的字符串根据语言ID转换成对应字符串。
		 * eg：输入参数strText = eg:，根据当前语言ID为007（日语）转换为对应的日文字符串
		 * 返回值情况：
		 * 1、eg可以加载对应的资源文件
		 * 2、strText中含有300*，加载的时候去掉
		 * 3、没有对应的语言转换会，采用中文转换，如果中文也没有则返回默认值。
		 * 4、考虑，不带前缀形式的strText不会转换。
		 */
		public static string LoadKDString(string strText)
		{
			try
			{
				// Without a resource name the K3ArAp resource file is used, as LoadResFormat does.
				return CallVBLoadKDString(strText, "K3ArAp");
			}
			catch
			{
				// 屏蔽VB的方式方式
				return strText;
			}
		}
		public static string LoadKDString(string strText, string ResName)
		{
			try
			{
				return CallVBLoadKDString(strText, ResName);
			}
			catch
			{
				// 屏蔽VB的方式方式
				return strText;
			}
		}
		// 直接读取对应的资源文件中内容，如果没有则转换成对应的值，替换到里面去。
		// %1依次替换。
		public static string LoadResFormat(string strText, params object[] arrArgs)
		{
			// arrArgs.Length is read outside the try, so a null array throws instead of falling
			// back.
			int iArgCount = arrArgs.Length;
			try
			{
				string strResult = CallVBLoadKDString(strText, "K3ArAp");
				// Placeholders are replaced from the highest number down, so with ten arguments
				// "%10" is filled before "%1" could match its first two characters.
				for (int i = iArgCount - 1; i >= 0; i--)
				{
					// A null argument throws here, and the catch then returns the untranslated
					// strText.
					strResult = strResult.Replace("%" + (i + 1).ToString(), arrArgs[i].ToString());
				}
				return strResult;
			}
			catch
			{
				return strText;
			}
		}

		// 获取当前站点用户选择的语言Id
		public static string GetLanguage()
		{
			try
			{
				object obj = Activator.CreateInstance(typMultiLanguage);
				object[] args;
				args = new Object[] { };
				object objRetV = typMultiLanguage.InvokeMember("GetLanguage",
					BindingFlags.InvokeMethod,
					null,
					obj,
					args);
				Util.ReleaseComObject(obj);
				return objRetV.ToString();
			}
			catch (Exception )
			{
			    throw ;
			}
		}
	}
}
