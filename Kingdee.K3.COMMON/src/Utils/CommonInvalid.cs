/*
 * Input checks for amounts. IVNormalAmount validates a finished string. CanInputNumber decides,
 * for one key press in a TextBox, whether the character may go in so the text stays a decimal with
 * at most Precision digits after the point. Neither keeps state.
 */
using System;
using System.Windows.Forms;

namespace Kingdee.K3.COMMON.Utils
{
	public static class CommonInvalid
	{
		public static bool IVNormalAmount(string strInputAmount, bool bAllowNullOrEmpty = true, bool bAllowNegative = true)
		{
			// Null or empty input is judged only by bAllowNullOrEmpty, which is true by default.
			if (string.IsNullOrEmpty(strInputAmount))
			{
				if (!bAllowNullOrEmpty)
				{
					return false;
				}

				return true;
			}

			// More than 30 characters fails before parsing; exactly 30 is still parsed.
			if (strInputAmount.Length > 30) // 金额长度验证为小于30位
			{
				return false;
			}

			decimal dInputValue = 0;
			// TryParse uses the current culture and number style, so group separators and
			// surrounding spaces pass, while text beyond decimal's range fails.
			if (!decimal.TryParse(strInputAmount, out dInputValue))
			{
				return false;
			}

			// "-0" parses to zero, so it passes even when negatives are refused.
			if (!bAllowNegative && dInputValue < 0)
			{
				return false;
			}

			return true;
		}

        #region 能否输入数字
        /// <summary>
        /// 能否输入数字
        /// </summary>
        public static bool CanInputNumber(char keyChar, TextBox txtBox, int Precision)
        {
            bool canInputNumber = false;

            // Only digits, '.' and backspace (char 8) can pass; a minus sign is refused.
            if (Char.IsNumber(keyChar) || keyChar == '.' || keyChar == (char)8 || keyChar == '.') //是否是数字 or 退格 or .
            {
                canInputNumber = true;
                int iDotCount = 0;
                int iAfterDotCharCount = 0;
                int iDotPos = -1;
                bool IsEnterDot = false;
                //计算输入的小数点的和小数点后的字符
                for (int i = 0; i < txtBox.Text.Length; i++)
                {
                    // The checks run once per character of the current text and only ever clear
                    // canInputNumber, so a refusal at any position stands; with empty text the key
                    // is accepted.
                    if (txtBox.Text[i] == '.')
                    {
                        iDotCount = iDotCount + 1;
                        IsEnterDot = true;
                        iDotPos = i;
                    }
                    if (IsEnterDot == true)
                    {
                        // Backspace and '.' never count digits after the point, so the Precision
                        // rule below never stops them.
                        if (Char.IsNumber(txtBox.Text[i]) && keyChar != (char)8 && keyChar != '.')
                        {
                            iAfterDotCharCount = iAfterDotCharCount + 1;
                        }
                    }
                    //输入第二个小数点
                    if (iDotCount >= 1)
                    {
                        if (keyChar == '.')
                        {
                            // A second '.' is refused unless the selection it replaces holds the
                            // existing one.
                            if (txtBox.SelectedText.IndexOf('.') == -1)
                                canInputNumber = false;
                        }
                    }
                    if (IsEnterDot == false)
                    {
                        if (keyChar == '.')
                        {
                            // A first '.' is refused when more than Precision characters would
                            // follow it: text "12345", caret at 1, Precision 2 gives 5-1-0=4 > 2.
                            if (txtBox.Text.Length - txtBox.SelectionStart - txtBox.SelectedText.Length > Precision)
                                canInputNumber = false;
                        }
                    }
                    //输入的小数点后的字符等于Precision
                    if (IsEnterDot && iAfterDotCharCount == Precision)
                    {
                        // With Precision digits already after the point, a digit typed after the
                        // point with nothing selected is refused, as in "3.14" with Precision 2
                        // and the caret at the end.
                        if (txtBox.SelectionStart > txtBox.Text.IndexOf('.') && txtBox.SelectedText.Length == 0 && keyChar != '.' && keyChar != (char)8)
                            canInputNumber = false;
                    }
                }

            }
            else
            {
                canInputNumber = false;
            }
            return canInputNumber;
        }
        #endregion
    }
}
