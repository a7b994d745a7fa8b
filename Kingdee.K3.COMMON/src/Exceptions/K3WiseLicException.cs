/*
 * Exception that carries a product type in SysID; both constructors hand the base class the fixed
 * message held in err.
 */
using System;

namespace Kingdee.K3.COMMON.Exceptions
{
	/// <summary>
	/// K3认证控件信息不可用异常
	/// </summary>
	public class K3WiseLicException : Exception
	{
		const string err = "当前K3站点信息不可用,或已经超过站点使用许可!";
		private string _sysID;

		/// <param name="sysId">产品类型</param>
		public K3WiseLicException(string sysId)
			: base(err)
		{
			_sysID = sysId;
		}

		public K3WiseLicException(string sysId, string errStr)
			: base(err)
		{
			_sysID = sysId;
		}

		public string SysID
		{
			get { return _sysID; }
			set { _sysID = value; }
		}
	}
}
