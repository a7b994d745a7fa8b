/*
 * Rounds decimal prices and amounts with MidpointRounding.AwayFromZero and pads them to a fixed
 * number of decimal places. The string helpers parse a number and reshape it; when parsing fails
 * they log the error and return the input unchanged.
 */
using System;

namespace Kingdee.K3.FinARAP.Invoice
{
    public  class DecimalHelper
    {
        /// <summary>
        /// After rounding, the string has at most n decimals. Fewer go through the F format to pad;
        /// exactly n are kept whole, so the result always carries scale n. Example: d=1.2, n=2
        /// rounds to 1.2, and "1.2" is shorter than 4, so F2 gives 1.20; d=5 gives 5.00. n must be
        /// 0 to 28 for decimal.Round.
        /// </summary>
        public static decimal CutDecimalWithN(decimal d, int n)
        {
            d = decimal.Round(d, n, MidpointRounding.AwayFromZero);
            string sD = d.ToString();
            int nIndex = sD.IndexOf(".");
            if (nIndex == -1 || sD.Length < (nIndex + n + 1))
            {
                sD = string.Format("{0:F" + n + "}", d);
            }
            else
            {
                int nLen = nIndex;
                if (n > 0)
                {
                    nLen = nIndex + n + 1;
                }
                sD = sD.Substring(0, nLen);
            }
            return Decimal.Parse(sD);
        }

        /// <summary>
        /// The 0.## format drops trailing zeros and also rounds: "3.100" gives "3.1", "2.456" gives
        /// "2.46".
        /// </summary>
        public static string CutZero(string sNum)   //去掉0
        {
            try
            {
                sNum = string.Format("{0:0.##}", decimal.Parse(sNum));
            }
            catch(Exception ex)
            {
                LogHelper.Error(ex);
            }
            return sNum;
        }
        /// <summary>
        /// This pads rather than trims: "3.1" gives "3.10", "2.345" gives "2.35".
        /// </summary>
        public static string CutAmoutZero(string sNum)
        {
            try
            {
                decimal d = decimal.Parse(sNum);
                d = CutDecimalWithNZero(d, 2);
                sNum = d.ToString();
            }
            catch (Exception ex)
            {
                LogHelper.Error(ex);
            }
            return sNum;

        }
        /// <summary>
        /// Same steps as CutDecimalWithN.
        /// </summary>
        public static decimal CutDecimalWithNZero(decimal d, int n)  //截取保留到n位
        {
            d = decimal.Round(d, n, MidpointRounding.AwayFromZero);
            string sD = d.ToString();
            int nIndex = sD.IndexOf(".");
            if (nIndex == -1 || sD.Length < (nIndex + n + 1))
            {
                sD = string.Format("{0:F" + n + "}", d);
            }
            else
            {
                int nLen = nIndex;
                if (n > 0)
                {
                    nLen = nIndex + n + 1;
                }
                sD = sD.Substring(0, nLen);
            }
            return Decimal.Parse(sD);
        }
        public static decimal CalcDecimalPrice(decimal dm)
        {
            return decimal.Round(dm, 10,MidpointRounding.AwayFromZero);
        }
        public static decimal CalcDecimalAmount(decimal dm)
        {
            return decimal.Round(dm, 2, MidpointRounding.AwayFromZero);
        }

        //取小数位数
        public static int GetDecimalOfNum(string sNum)
        {
            int nNum = 0;
            try
            {
                // Counts every character after the first dot, trailing zeros included: "12.340"
                // gives 3. A null input is logged and gives 0.
                int nIndex = sNum.IndexOf('.');
                if (nIndex >= 0)
                    nNum = sNum.Length - nIndex - 1;
            }
            catch(Exception ex)
            {
                LogHelper.Error(ex);
            }
            return nNum;
            
        }
    }
}
