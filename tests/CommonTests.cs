/*
 * Tests the common library's data access, messages, translation, rights, logging, amount checks,
 * formula parser, filters, type-ahead box, Excel export and print preview. Each call that reaches
 * the host is read back from HostCalls.All, a list of call texts that every test starts empty.
 * Dialogs are driven through Modal.Answer, which runs an action and returns the texts the dialogs
 * showed; an optional handler receives each form and returns whether it dealt with it. Controls
 * that must click buttons or edit cells are first placed on a shown Form, so their handles and
 * child controls exist.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Host;
using Kingdee.K3.COMMON;
using Kingdee.K3.COMMON.CommonUC;
using Kingdee.K3.COMMON.Const;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Excel;
using Kingdee.K3.COMMON.Utils;
using NPOI.HSSF.UserModel;
using Xunit;

namespace Kingdee.K3.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this clears the shared call log before
        /// each one and assertions see only that test's calls.
        /// </summary>
        public CommonTests()
        {
            HostCalls.Clear();
        }

        [Fact]
        public void AccessFromComSendsTheStatementAndReturnsItsRows()
        {
            DataTable table = new AccessFromCom().GetDataTable("SELECT FName FROM t_Currency WHERE FCurrencyID = 1000");
            // The statement must come back as exactly one row; Single throws on zero or several
            // rows.
            Assert.Equal("美元", table.Rows.Cast<DataRow>().Single()["FName"]);
            Assert.Contains("CDataAccess.GetDataSet(SELECT FName FROM t_Currency WHERE FCurrencyID = 1000)", HostCalls.All);
        }

        [Fact]
        public void ShowMessageShowsTheTextInAMessageBox()
        {
            // With no handler, the only text recorded is the message box's own text.
            Assert.Equal(new[] { "saved" }, Modal.Answer(() => PublicFunction.ShowMessage("saved")));
        }

        [Fact]
        public void TranslationFillsThePlaceholders()
        {
            Assert.Equal("金蝶提示", MultiLanguage.LoadKDString("金蝶提示"));
            // Each %n marker takes the argument at that position: %1 becomes 3 and %2 becomes "x".
            Assert.Equal("第3行x不能为空", MultiLanguage.LoadResFormat("第%1行%2不能为空", 3, "x"));
        }

        [Fact]
        public void RightsAndDataPermissionAskTheHost()
        {
            Assert.True(PublicFunction.CheckRight(CRightsGroupID.AR_SYSTEM, CRightsObjectID.BASE_ITEMINFO, 1));
            KFO.Vector tables = new KFO.VectorClass();
            tables.Add("t_Organization");
            KFO.Dictionary access = PublicFunction.GetTableAccessSQL(tables);
            // An empty Where means the host added no restriction for t_Organization.
            Assert.Equal("", access.GetValue("Where"));
            // The expected texts show the rights group and object constants reaching the host as
            // 101 and 4. Both the right check and the table-access query are logged, in that
            // order, and nothing else is.
            Assert.Equal(new[] { "CAccessCheck.CheckRight(101, 4, 1)", "CAccessCheck.GetTableAccessSQL([t_Organization])" }, HostCalls.All);
        }

        [Fact]
        public void AuditLogReachesTheLogComponent()
        {
            // Writing the log must not open any dialog.
            Assert.Empty(Modal.Answer(() => PublicFunction.WriteLog("AR1001", 1, "收款")));
            Assert.Equal(new[] { "CLog.WriteLog(AR1001, 1, 收款)" }, HostCalls.All);
        }

        [Fact]
        public void AmountCheckAcceptsOnlyNumbersWithinItsRules()
        {
            // Accepted: a sign, digits and a decimal point.
            Assert.True(CommonInvalid.IVNormalAmount("-12.50"));
            Assert.False(CommonInvalid.IVNormalAmount("12a"));
            // With these two flags set, a negative value is refused.
            Assert.False(CommonInvalid.IVNormalAmount("-1", true, false));
            // With the flag off, an empty string is refused.
            Assert.False(CommonInvalid.IVNormalAmount("", false));
            // A string of 31 digits is refused, whatever its characters.
            Assert.False(CommonInvalid.IVNormalAmount(new string('1', 31)));
        }

        [Fact]
        public void FormulaParserExpandsAndEvaluates()
        {
            Assert.Equal(9, Evaluate("(1+2)*3"));
        }

        [Fact]
        public void FormulaParserKeepsMinusAndDivisionArithmetic()
        {
            // Traced: 3-1 gives 2, and 9-2 gives 7. A parser that lost the minus in front of the
            // bracket would return 11.
            Assert.Equal(7, Evaluate("9-(3-1)"));
            Assert.Equal(2, Evaluate("8/(2+2)"));
            Assert.Equal(4, Evaluate("2*(3-1)"));
            // The product 2*(3-1) = 4 is taken before the subtraction, giving 9-4 = 5.
            Assert.Equal(5, Evaluate("9-2*(3-1)"));
            Assert.Equal(2, Evaluate("8/(2*2)"));
            // Left to right: 8/(2+2) = 2, then 2*2 = 4.
            Assert.Equal(4, Evaluate("8/(2+2)*2"));
        }

        [Fact]
        public void FormulaParserExpandsOnlyTheFactorsNextToABracket()
        {
            // Only 2 multiplies the bracket: 2*7 = 14, plus 5 gives 19. Multiplying the 5 as well
            // would be wrong.
            Assert.Equal(19, Evaluate("5+2*(3+4)"));
            Assert.Equal(19, Evaluate("(3+4)*2+5"));
            // Both outer factors multiply the bracket: 2*3*3 = 18.
            Assert.Equal(18, Evaluate("2*(1+2)*3"));
        }

        [Fact]
        public void FormulaParserExpandsNestedBrackets()
        {
            Assert.Equal(12, Evaluate("2*((1+2)+3)"));
            Assert.Equal(10, Evaluate("2*(1+(2*(1+1)))"));
            Assert.Equal(18, Evaluate("((1+2)*3)+(4+5)"));
            // Inside the outer bracket, 9-1 = 8 and 2*(3+1) = 8, so the result is 0.
            Assert.Equal(0, Evaluate("(9-1-2*(3+1))"));
        }

        /// <summary>
        /// The parser keeps its state between steps, and the result comes from the static
        /// Calculate. The order must therefore be: set expression, then Convrt, then Parse, and
        /// only then Calculate.
        /// </summary>
        private static double Evaluate(string formula)
        {
            PosfixParser parser = new PosfixParser();
            parser.expression = formula;
            parser.Convrt();
            parser.Parse();
            return PosfixParser.Calculate();
        }

        [Fact]
        public void FilterSchemeIsSavedForTheUser()
        {
            ctlKDFilter filter = new ctlKDFilter { iUserID = 16394, sSchemeKey = "SalesCollection", sSchemeCategory = "Filter" };
            filter.PageInit(new Dictionary<string, string> { { "cmbstat", "0" } });
            List<string> calls = HostCalls.All;
            // PageInit first reads the user's stored profile for this key and category. The
            // statement text is built from iUserID, sSchemeKey and sSchemeCategory.
            Assert.Equal("CDataAccess.GetDataSet(SELECT FData FROM T_USERPROFILE WHERE FUserID=16394 AND FKey='SalesCollection' AND FCATEGORY = 'Filter')", calls[0]);
            // The second call saves the profile back as a byte array for the same user, category
            // and key.
            Assert.StartsWith("CDataAccess.SaveUserProfileForNET(16394, Filter, SalesCollection, byte[", calls[1]);
        }

        [Fact]
        public void FilterSchemesThatCannotBeReadAreNotOverwritten()
        {
            // Stores three bytes that the filter cannot read as a scheme. The log is cleared
            // afterwards, so only PageInit's calls are checked.
            new CDataAccess().SaveUserProfileForNET(16394, "Filter", "Unreadable", new byte[] { 1, 2, 3 });
            ctlKDFilter filter = new ctlKDFilter { iUserID = 16394, sSchemeKey = "Unreadable", sSchemeCategory = "Filter" };
            HostCalls.Clear();
            // PageInit must report that the scheme could not be read.
            Assert.Equal(new[] { "获取方案失败！" }, Modal.Answer(() => filter.PageInit(new Dictionary<string, string> { { "cmbstat", "0" } })));
            // No save may follow a failed read, so the unreadable bytes are kept.
            Assert.DoesNotContain(HostCalls.All, c => c.StartsWith("CDataAccess.SaveUserProfileForNET"));
        }

        /// <summary>
        /// Types a name into the scheme-name dialog and confirms it. It returns the messages the
        /// dialog raised and, through handedOn, the name passed to eInputNewFilterName. That name
        /// stays null when the dialog refuses the input.
        /// </summary>
        private static List<string> EnterSchemeName(string name, out string handedOn)
        {
            string received = null;
            frmFilterNameInput dialog = new frmFilterNameInput();
            // One existing scheme, "A", is listed so the duplicate check has something to match.
            dialog.lstUserProfileModel = new List<UserProfileModel> { new UserProfileModel { SchemeName = "A" } };
            dialog.eInputNewFilterName += delegate (string newName) { received = newName; };
            List<string> shown = Modal.Answer(() => dialog.ShowDialog(), DialogResult.OK, form =>
            {
                // Forms other than the dialog, such as refusal messages, are left to Modal.Answer.
                if (form != dialog)
                    return false;
                Modal.Find<TextBox>(form).Text = name;
                // The click is queued so that it runs once the dialog's message loop is running.
                form.BeginInvoke((Action)delegate
                {
                    Modal.Find<Button>(form, b => b.Name == "btnOK").PerformClick();
                    // A refused name leaves the dialog open. Cancelling it lets ShowDialog return
                    // instead of hanging the test.
                    if (form.Visible)
                        form.DialogResult = DialogResult.Cancel;
                });
                return true;
            });
            handedOn = received;
            return shown;
        }

        [Fact]
        public void SchemeNameDialogRefusesTheDefaultAndExistingNames()
        {
            string handedOn;
            Assert.Contains("默认方案不能覆盖!", EnterSchemeName("默认方案", out handedOn));
            Assert.Null(handedOn);
            Assert.Contains("方案名已存在！", EnterSchemeName("A", out handedOn));
            Assert.Null(handedOn);
        }

        [Fact]
        public void SchemeNameDialogHandsOnTheTrimmedName()
        {
            string handedOn;
            // The name is trimmed before the duplicate check, so " A " collides with "A".
            Assert.Contains("方案名已存在！", EnterSchemeName(" A ", out handedOn));
            // " B " is accepted and handed on as "B".
            EnterSchemeName(" B ", out handedOn);
            Assert.Equal("B", handedOn);
        }

        /// <summary>
        /// Places an advanced filter with two objects (key 1 an integer FQty, key 2 a string
        /// FBillNo) on a shown form and presses OK, which fills Filterstring. The filter is
        /// returned after the form is disposed, and its Filterstring is still read from it.
        /// </summary>
        private static ctlKDAdvanceFilter ConfirmFilter(Dictionary<string, string> rows)
        {
            ctlKDAdvanceFilter filter = new ctlKDAdvanceFilter { schemeKey = "Advance", schemeCategory = "Filter" };
            filter.dicObject[1] = new FilterCondiction { ObjectName = "数量", ObjectKey = "FQty", ObjectType = FilterType.EnuInt };
            filter.dicObject[2] = new FilterCondiction { ObjectName = "单号", ObjectKey = "FBillNo", ObjectType = FilterType.EnuString };
            // Each row value is a "//;"-separated list. The expected texts show the second field
            // choosing the dicObject key, the third the operator and the fourth the value.
            filter.dicFilter = rows;
            using (Form form = new Form())
            {
                form.Controls.Add(filter);
                form.Show();
                Modal.Find<Button>(filter, b => b.Name == "btnOK").PerformClick();
            }
            return filter;
        }

        [Fact]
        public void AdvancedFilterBuildsTheConditionText()
        {
            ctlKDAdvanceFilter filter = ConfirmFilter(new Dictionary<string, string>
            {
                { "RowValue0", "1//;1//;3//;5//;0//;2//;" },
                { "RowValue1", "0//;2//;7//;A1//;1//;0//;" },
            });
            // Row 0 (key 1, operator 3, value 5) gives FQty > '5'. Row 1 (key 2, operator 7, value
            // A1) gives FBillNo like '%A1%'. The two are joined with or.
            Assert.Equal("((FQty >  '5')   or (FBillNo like  '%A1%') ) ", filter.Filterstring);
        }

        [Fact]
        public void AdvancedFilterEmptyAndLeftContainsOperators()
        {
            // Operators 10 and 11 ignore the value and compare with 0. Operator 9 puts the
            // wildcard only on the left: '%A1'.
            Assert.Equal("(FQty =0 )  ", ConfirmFilter(new Dictionary<string, string> { { "RowValue0", "0//;1//;10//;//;0//;0//;" } }).Filterstring);
            Assert.Equal("(FQty >0 )  ", ConfirmFilter(new Dictionary<string, string> { { "RowValue0", "0//;1//;11//;//;0//;0//;" } }).Filterstring);
            Assert.Equal("(FBillNo like '%A1')  ", ConfirmFilter(new Dictionary<string, string> { { "RowValue0", "0//;2//;9//;A1//;0//;0//;" } }).Filterstring);
        }

        [Fact]
        public void AdvancedFilterTakesDigitsOnlyInIntegerValueCells()
        {
            // No OK is pressed here; only the grid's key handling is tested.
            ctlKDAdvanceFilter filter = new ctlKDAdvanceFilter();
            filter.dicObject[1] = new FilterCondiction { ObjectName = "数量", ObjectKey = "FQty", ObjectType = FilterType.EnuInt };
            filter.dicObject[2] = new FilterCondiction { ObjectName = "单号", ObjectKey = "FBillNo", ObjectType = FilterType.EnuString };
            filter.dicFilter = new Dictionary<string, string> { { "RowValue0", "0//;1//;1//;5//;0//;0//;" }, { "RowValue1", "0//;2//;1//;A//;0//;0//;" } };
            using (Form form = new Form())
            {
                form.Controls.Add(filter);
                form.Show();
                DataGridView grid = Modal.Find<DataGridView>(filter);
                Func<int, bool> typeLetter = row =>
                {
                    // Column 3 of the grid holds the value cell for each row.
                    grid.CurrentCell = grid[3, row];
                    grid.BeginEdit(true);
                    KeyPressEventArgs key = new KeyPressEventArgs('x');
                    // OnKeyPress is protected, so it is invoked through reflection on the editing
                    // control. Handled set to true means the key was swallowed.
                    typeof(Control).GetMethod("OnKeyPress", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(grid.EditingControl, new object[] { key });
                    grid.EndEdit();
                    return key.Handled;
                };
                // In the integer FQty row the letter is swallowed; in the string FBillNo row it is
                // let through.
                Assert.True(typeLetter(0));
                Assert.False(typeLetter(1));
            }
        }

        [Fact]
        public void AdvancedFilterDefaultSchemeKeepsEveryCheckBox()
        {
            Dictionary<string, string> initial;
            new ctlKDAdvanceFilter().GetInitFilter(out initial);
            // The default scheme must contain exactly these three keys. Sorting them ordinally
            // makes the comparison independent of dictionary order.
            Assert.Equal(new[] { "chkBill", "chkDet", "cmbstat" }, initial.Keys.OrderBy(k => k, StringComparer.Ordinal));
        }

        [Fact]
        public void TypeAheadBoxQueriesWithTheSearchText()
        {
            using (Form form = new Form())
            {
                ctlTextListView box = new ctlTextListView
                {
                    m_strSQL = "SELECT FNumber FROM t_Item WHERE FNumber LIKE '%:FindText%'",
                    findDataMode = ctlTextListView.findMode.fromDataBase,
                    m_blnFocuseShow = true,
                    m_strFieldsArr = new[] { "FNumber" },
                };
                form.Controls.Add(box);
                form.Show();
                // Initialising the list with focus-show on and database mode set makes it query at
                // once.
                box.m_mthInitListView(new[] { new clsColumns_VO("代码", "FNumber", HorizontalAlignment.Left, 80) });
            }
            // :FindText was replaced by the empty search text, which leaves '%%'.
            Assert.Contains("CDataAccess.GetDataSet(SELECT FNumber FROM t_Item WHERE FNumber LIKE '%%')", HostCalls.All);
        }

        [Fact]
        public void ExcelExportWritesTheGridToAFile()
        {
            // A GUID file name in the temp folder keeps runs from colliding.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".xls");
            using (Form form = new Form())
            {
                DataGridView grid = new DataGridView { AllowUserToAddRows = false };
                grid.Columns.Add("FBillNo", "单号");
                grid.Columns.Add("FAmount", "金额");
                grid.Rows.Add("XS001", "12.5");
                form.Controls.Add(grid);
                form.Show();
                List<string> shown = Modal.Answer(() => new ExcelExport().Export(grid, "应收"), DialogResult.OK, dialog =>
                {
                    // Only the save dialog has an editable drop-down for the file name. Any other
                    // form gets false, so Modal.Answer deals with it.
                    ComboBox name = Modal.Find<ComboBox>(dialog, c => c.DropDownStyle == ComboBoxStyle.DropDown);
                    if (name == null)
                        return false;
                    name.Text = path;
                    // The button text is matched with its mnemonic ampersand removed.
                    Modal.Find<Button>(dialog, b => b.Text.Replace("&", "") == "Save").PerformClick();
                    return true;
                });
                // The success message names only the file, not the whole path.
                Assert.Contains("成功引出\"" + Path.GetFileName(path) + "\"", shown);
            }
            using (FileStream file = File.OpenRead(path))
            {
                // The file is opened with NPOI's HSSF reader. Row 0 holds the column headers and
                // row 1 the data.
                NPOI.SS.UserModel.ISheet sheet = new HSSFWorkbook(file).GetSheetAt(0);
                Assert.Equal("应收", sheet.SheetName);
                Assert.Equal("单号", sheet.GetRow(0).GetCell(0).ToString());
                Assert.Equal("XS001", sheet.GetRow(1).GetCell(0).ToString());
                Assert.Equal("12.5", sheet.GetRow(1).GetCell(1).ToString());
            }
        }

        [Fact]
        public void PrintPreviewShowsEachTableOnAGridOfTheForm()
        {
            using (Form form = new Form())
            {
                DataTable table = new DataTable();
                table.Columns.Add("单号");
                table.Rows.Add("XS001");
                System.Drawing.Printing.PrintDocument document = null;
                Modal.Answer(() => PrintHelper.Preview(form, new List<string> { "应收明细" }, new List<DataTable> { table }), DialogResult.OK, dialog =>
                {
                    document = ((PrintPreviewDialog)dialog).Document;
                    // Returning false leaves the preview dialog to Modal.Answer once its Document
                    // has been captured.
                    return false;
                });
                Assert.NotNull(document);
                // Preview must add exactly one GridControl to the form, bound to the very table
                // passed in.
                Assert.Same(table, form.Controls.OfType<DevExpress.XtraGrid.GridControl>().Single().DataSource);
            }
        }
    }
}
