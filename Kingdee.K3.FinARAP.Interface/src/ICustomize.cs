/*
 * Contract for splitting invoice entries into sheets and merging them for preview.
 */
using System.Data;

namespace Kingdee.K3.FinARAP.Interface
{
    public interface ICustomize
    {
        DataTable GetSplitInvEntryInfo(string cInvParams, DataTable dtInvEntry, ref int iTotalInvSheets);
        DataTable GetMergeInvEntryToPreview(string cInvParams, DataTable dtInvEntry);
    }
}
