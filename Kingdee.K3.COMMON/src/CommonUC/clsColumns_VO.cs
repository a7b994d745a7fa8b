/*
 * Describes one column of the drop-down list: its header text, the row field that fills it, its
 * alignment and its width in pixels.
 */
using System;
using System.Windows.Forms;

namespace Kingdee.K3.COMMON.CommonUC
{
	[Serializable]
	public class clsColumns_VO
	{
		public string Text="";//显示文本
		public string FieldName="";//显示字段名
		public HorizontalAlignment TextAlign=HorizontalAlignment.Left;//对齐方式
		public int Width=60;//宽度
		public float m_floWidth=60;
		//构造函数
		public clsColumns_VO(string p_Text, string p_FieldName, HorizontalAlignment p_TextAlign, int p_width)
		{
			Text=p_Text;
			FieldName=p_FieldName;
			TextAlign=p_TextAlign;
			Width=p_width;
		}
	}
}
