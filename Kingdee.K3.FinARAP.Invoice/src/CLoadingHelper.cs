/*
 * Shows a modal formReminder with the given text. ShowLoading blocks its caller until the dialog
 * closes, so CloseLoading must be reached from other code, and any error while closing is logged.
 */
using System.Windows.Forms;

namespace Kingdee.K3.FinARAP.Invoice
{
    public class CLoadingHelper
    {
        private formReminder _frm;
        public void ShowLoading(object loadText)
        {
            _frm = new formReminder((string)loadText);
            _frm.SendToBack();//将窗口置于底层
            _frm.ShowDialog();//模态
        }
        public void CloseLoading()
        {
            try
            {
                _frm?.Close();//关闭
            }
            catch (System.Exception e)
            {
                LogHelper.Error(e);
            }
        }
    }
}
