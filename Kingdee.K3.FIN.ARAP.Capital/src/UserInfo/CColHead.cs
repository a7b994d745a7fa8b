using System.Windows.Forms;

namespace Kingdee.K3.FIN.ARAP.Capital.UserInfo
{
    /// <summary>
    /// 页面表格列头信息（表格）
    /// </summary>
    public class CColHead
    {
        /// <summary>
        /// 页面表格列头信息（表格）
        /// </summary>
        /// <param name="id">列头标识</param>
        /// <param name="name">列头名称</param>
        /// <param name="key">列头的KEY,用于程序对列赋值等</param>
        /// <param name="type">列头类型：文本、日期、金额、数量、文本，对应相关代码进行格式化</param>
        /// <param name="width">列宽：用户指定列宽后，用户默认宽度即发生变化</param>
        /// <param name="defaultWidth">用户默认宽度：点击恢复默认列宽后使用</param>
        /// <param name="visible">是否可见：所有列頭可见</param>
        /// <param name="order">顺序号：页面最左边为1，越大越往右</param>
        /// <param name="frozen">是否冻结</param>
        /// <param name="breadonly">是否只读：默认只读ture</param>
        /// <param name="strShowType">单元格内容居左左还是右，默认左：left</param>
        public CColHead(int id, string name, string key, Enum_ColType type, int width, int defaultWidth, Enum_ColVisble visible, int order, bool frozen = false, bool breadonly = true, string strShowType = "left")
        {
            ID = id;
            this.Name = name;
            this.Key = key;
            this.ShowType = type;
            this.Width = width;
            this.DefaultWidth = defaultWidth;
            this.Visible = visible;
            this.Order = order;
            this.Frozen = frozen;
            this.bReadonly = breadonly;
            // Both ColString and ColDecimal end up right-aligned, whatever strShowType says.
            // "right" only changes the other column types, and "left" is never applied explicitly.
            // A column that matches no branch keeps the MiddleLeft default from the field
            // initializer. A ColChkBox column is centred only when strShowType is not "right".
            if (this.ShowType == Enum_ColType.ColString || this.ShowType == Enum_ColType.ColDecimal || strShowType == "right")
            {
                AlignMent = DataGridViewContentAlignment.MiddleRight;
            }
            else if (this.ShowType == Enum_ColType.ColChkBox)
            {
                AlignMent = DataGridViewContentAlignment.MiddleCenter;
            }
        }

        /// <summary>
        /// 列头标识
        /// </summary>
        public int ID;

        /// <summary>
        /// 列头名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 列头的KEY,用于程序对列赋值等
        /// </summary>
        public string Key;

        /// <summary>
        /// 列头类型：文本、日期、金额、数量、文本，对应相关代码进行格式化
        /// </summary>
        public Enum_ColType ShowType;

        /// <summary>
        /// 列宽：用户指定列宽后，用户默认宽度即发生变化
        /// </summary>
        public int Width;

        /// <summary>
        /// 用户默认宽度：点击恢复默认列宽后使用
        /// </summary>
        public int DefaultWidth;

        /// <summary>
        /// 是否可见：所有列頭可见
        /// </summary>
        public Enum_ColVisble Visible;

        /// <summary>
        /// 顺序号：页面最左边为1，越大越往右
        /// </summary>
        public int Order;

        /// <summary>
        /// 对齐方式
        /// </summary>
        public DataGridViewContentAlignment alig = DataGridViewContentAlignment.MiddleLeft;

        /// <summary>
        /// 是否冻结
        /// </summary>
        public bool Frozen = false;
        /// <summary>
        /// 是否只读：默认只读ture
        /// </summary>
        public bool bReadonly = true;

        /// <summary>
        /// 对齐方式
        /// </summary>
        public DataGridViewContentAlignment AlignMent
        {
            // AlignMent and the public field alig share one storage, so setting either one changes
            // the other.
            get { return alig; }
            set { alig = value; }
        }
    }
}
