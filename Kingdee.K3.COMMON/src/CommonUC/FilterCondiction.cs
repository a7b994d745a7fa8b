/*
 * Holds the settings of one filter condition: a name, a key, a FilterType, a basic-data ID and a
 * ReturnCode flag, each exposed as a plain read/write property over a private field.
 */
namespace Kingdee.K3.COMMON.CommonUC
{
    public class FilterCondiction
    {
         #region  字段
        private string _strObjectName;
        private string _strObjectKey;
        private FilterType _objectType;
        private int _nBaseDateID;
        private bool _bReturnCode;
        #endregion

        /// <summary>
        /// Defaults are FilterType.EnuString, BaseDateId 0 and ReturnCode true, while ObjectName
        /// and ObjectKey stay null until set.
        /// </summary>
        public FilterCondiction()
        {
            this.ObjectType = FilterType.EnuString;
            this.BaseDateId = 0;
            this.ReturnCode = true;
        }

        /// <summary>
        /// 对象名称
        /// </summary>
        public string ObjectName
        {
            get { return _strObjectName; }
            set { _strObjectName = value; }
        }

        /// <summary>
        /// 对象键
        /// </summary>
        public string ObjectKey
        {
            get { return _strObjectKey; }
            set { _strObjectKey = value; }
        }

        /// <summary>
        /// 对象类型
        /// </summary>
        public FilterType ObjectType
        {
            get { return _objectType; }
            set { _objectType = value; }
        }

        /// <summary>
        /// 基础资料的id
        /// </summary>
        public int BaseDateId
        {
            get { return _nBaseDateID; }
            set { _nBaseDateID = value; }
        }

        public bool ReturnCode
        {
            get { return _bReturnCode; }
            set { _bReturnCode = value; }
        }

        

    }
}
