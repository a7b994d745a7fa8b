/*
 * Drives the capital platform pages the way the host does: a ctlCapitalMain gets the window's
 * handle, one initPage call and AppendToContainerControl, and is then worked through its menu and
 * toolbar items. Each test asserts on two things: the data and service calls that HostCalls
 * records, and the messages that Modal.Answer collects while it answers the windows an action
 * opens. HostCalls is cleared just before the action under test, so an assertion sees only that
 * action's calls. Tests that change the account's tables undo the change in a finally block, so
 * later tests read the same rows. Reflection raises protected events and sets private fields where
 * no public path exists.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Host;
using Kingdee.K3.COMMON.DataAccess;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FIN.ARAP.Capital.DotNetCom;
using Kingdee.K3.FIN.ARAP.Capital.MainForm;
using Kingdee.K3.FIN.ARAP.Capital.Models;
using Xunit;

namespace Kingdee.K3.Tests
{
    /// <summary>The capital platforms as the host joins them, each with one of its commands.</summary>
    public class CapitalTests
    {
        [Fact]
        public void SalesCollectionSavesTheChosenCollectionMode()
        {
            using (Form window = new Form())
            {
                // Currency "1" is picked before the page loads, so the first plan query is already
                // filtered by it.
                ctlCapitalMain main = Open(window, m => m.initPageSalesCollection(), "1");
                AssertMenusBuilt(main, main.m_ctlCapitalPlatform);
                Assert.Contains(HostCalls.All, c => c.StartsWith("CDataAccess.GetDataSet") && c.Contains("t_RP_Plan_Ar") && c.Contains("t_currency.FCurrencyID = '1'"));

                // Clearing here means the INSERT asserted below can only have come from the click.
                HostCalls.Clear();
                Click(main, "CashCollection", null);
                Assert.Contains(HostCalls.All, c => c.StartsWith("CDataAccess.UpdateExecute") && c.Contains("INSERT INTO ICClassUserProfile(FUserID,FSection,FKey,FValue) VALUES('16394','SalesCollection_01','CollectionSetting','CashCollection')"));
                // The two collection modes act as a pair: after CashCollection is clicked,
                // ARCollection must read Unchecked. The key order fixes the order of the joined
                // states.
                Assert.Equal("Unchecked Checked", string.Join(" ", new[] { "ARCollection", "CashCollection" }.Select(k => Items(main).OfType<ToolStripMenuItem>().First(i => i.Name == k).CheckState)));
            }
        }

        [Fact]
        public void SalesReconciliationSavesTheLayoutAfterHidingAColumnAndExitClosesTheHostWindow()
        {
            using (Form window = new Form())
            {
                ctlCapitalMain main = Open(window, m => m.initPageSalesReconciliation());
                AssertMenusBuilt(main, main.m_ctlCapitalPlatform);
                Assert.Contains(HostCalls.All, c => c.Contains("@StartReconDate") && c.Contains("FROM t_SystemProfile"));

                HostCalls.Clear();
                string hidden = null;
                // The fill takes the dialog's first visible row, records its key and unticks it;
                // Press then clicks btnOK to apply the change.
                Click(main, "mnuShowHideCol", Press<frmVisableColumn>("btnOK", f =>
                {
                    DataRow shown = ((DataTable)Find<DataGridView>(f, "gvwVisable").DataSource).Select("FVisible = true")[0];
                    hidden = (string)shown["FKey"];
                    shown["FVisible"] = false;
                }));
                // Grid columns are named by the dialog's FKey values, so the recorded key finds
                // the hidden column.
                Assert.False(Find<DataGridView>(main, "ItemGrid").Columns[hidden].Visible);
                // The layout save deletes the old rows and writes one row per column; the regex
                // finds the hidden key followed by two numbers and then 0.
                Assert.Contains(HostCalls.All, c => c.StartsWith("CDataAccess.UpdateExecute") && c.Contains("Delete t_ar_platformstyle Where FType = 2")
                    && Regex.IsMatch(c, "'" + hidden + "',\\d+,\\d+,0,"));

                // The page lives inside the host window, so exiting must dispose that window
                // rather than only the page.
                Click(main, "mnuExit", null);
                Assert.True(window.IsDisposed);
            }
        }

        [Fact]
        public void MonitorSavesTheFetchSettingsAndLogsItsClosingWhenTheHostWindowCloses()
        {
            using (Form window = new Form())
            {
                ctlCapitalMain main = Open(window, m => m.initPageMonitor());
                AssertMenusBuilt(main, main.m_ctlCapitalPlatform);
                // Exact match: any change in the query text, even its double space, fails this
                // assertion.
                Assert.Contains("CDataAccess.GetDataSet(SELECT FKey, FValue FROM  t_SystemProfile WHERE FCategory = 'CashMonitor' AND FKey LIKE 'Fetch_%')", HostCalls.All);

                HostCalls.Clear();
                Click(main, "FetchSettings", Press<frmFetchSettings>("btnConfirm", f =>
                {
                    // The first currency and a safe amount of 0 are entered before btnConfirm is
                    // pressed.
                    Find<ComboBox>(f, "cboCurrency").SelectedIndex = 0;
                    Find<TextBox>(f, "txtSafeAmounts").Text = "0";
                }));
                // Both settings are checked in the last UpdateExecute, so they must be saved in
                // one batch.
                string saved = HostCalls.All.Last(c => c.StartsWith("CDataAccess.UpdateExecute"));
                Assert.Contains("SET FValue='1' WHERE FCategory='CashMonitor' and FKey='Fetch_FromXJGL'", saved);
                Assert.Contains("SET FValue='0_0$1000_5000$' WHERE FCategory='CashMonitor' and FKey='Fetch_SafeAmount'", saved);
                // After the dialog closes, the page's own safe-amount box shows the value just
                // saved.
                Assert.Equal("0", Find<TextBox>(main, "txtSafeAmounts").Text);

                HostCalls.Clear();
                // The closing log comes from closing the host window, not from a menu item.
                window.Close();
                Assert.Contains("CLog.WriteLog(I00241, 3, 退出资金预测)", HostCalls.All);
            }
        }

        [Fact]
        public void PurchaseReconciliationSavesTheChosenBillingType()
        {
            using (Form window = new Form())
            {
                ctlCapitalMain main = Open(window, m => m.initPagePurchaseReconciliation());
                AssertMenusBuilt(main, main.m_ctlCapitalPlatform);
                Assert.Contains(HostCalls.All, c => c.Contains("@StartReconDate") && c.Contains("t_RP_ReconPlatform"));

                HostCalls.Clear();
                Click(main, "mnuBillingVAT", null);
                Assert.Contains("CDataAccess.UpdateExecute(DELETE FROM t_UserProfile WHERE FUserID=16394 and FCategory ='PRec_BillingType';INSERT INTO t_UserProfile (FUserID ,FCategory ,FKey) VALUES (16394 ,'PRec_BillingType' ,'1'))", HostCalls.All);
            }
        }

        [Fact]
        public void SalesReconciliationUpdatesConfirmsAndUnconfirmsATickedLine()
        {
            using (Form window = new Form())
            {
                ctlCapitalMain main = Open(window, m => m.initPageSalesReconciliation());
                DataGridView grid = Find<DataGridView>(main, "ItemGrid");
                // Lists each line that has a bill number as "bill status quantity"; an empty
                // quantity leaves a trailing space.
                Func<string[]> states = () => grid.Rows.Cast<DataGridViewRow>().Where(r => r.Cells["FBillNo"].Value != null)
                    .Select(r => r.Cells["FBillNo"].Value + " " + r.Cells["FReconStatus"].Value + " " + r.Cells["FConfirmQty"].Value).ToArray();
                Tick(grid, "XOUT000002");
                Click(main, "mnuUpdateNullData", null);
                // Confirming asks first and then reports success; both texts come back from
                // Modal.Answer in that order.
                Assert.Equal(new[] { "将进行整单对账确认，是否继续？", "确认对账信息成功！" }, Click(main, "mnuConfirm", null));
                // Status "2" is searched so that both bills are listed, and the reconciled state
                // can be read next to the one still open.
                Select(Find<ComboBox>(main, "cboStatus"), "2");
                Modal.Answer(Find<Button>(main, "btnSearch").PerformClick);
                Assert.Equal(new[] { "XOUT000002 已对账 5", "XOUT000001 未对账 " }, states());

                Tick(grid, "XOUT000002");
                // Unconfirming clears both the status and the confirmed quantity of XOUT000002.
                Assert.Equal(new[] { "是否取消确认？", "取消确认成功！" }, Click(main, "mnuUnConfirm", null));
                Assert.Equal(new[] { "XOUT000002 未对账 ", "XOUT000001 未对账 " }, states());

                // No bill is reconciled now; the select-all box ticks the empty list.
                Select(Find<ComboBox>(main, "cboStatus"), "1");
                Modal.Answer(Find<Button>(main, "btnSearch").PerformClick);
                Assert.Empty(states());
                // Modal.Find reaches the grid's select-all box; ticking it on an empty list must
                // not fail.
                Modal.Find<CheckBox>(grid).Checked = true;
            }
        }

        [Fact]
        public void PurchasePaymentSavesTheAlarmSettings()
        {
            using (Form window = new Form())
            {
                // Currency "1" shows up in the payable plan query as N'1', unlike the '1' of the
                // collection page.
                ctlCapitalMain main = Open(window, m => m.initPagePurchasePayment(), "1");
                AssertMenusBuilt(main, main.m_ctlCapitalPlatform);
                Assert.Contains(HostCalls.All, c => c.StartsWith("CDataAccess.GetDataSet") && c.Contains("t_RP_Plan_Ap") && c.Contains("t_currency.FCurrencyID = N'1'"));

                HostCalls.Clear();
                // A new alarm group is added to dgvYi before Save, so it must be among the rows
                // written.
                List<string> shown = Click(main, "AlarmSetting", Press<FrmSCAlarmSetting>("btnSave", f => Find<DataGridView>(f, "dgvYi").Rows.Add("61-90天", "90")));
                Assert.Contains("保存设置成功！", shown);
                // Saving deletes every 'P' row first and then inserts each grid row, so the new
                // group appears as its own INSERT.
                Assert.Contains("CDataAccess.UpdateExecute(delete from t_ar_scalarmsetting where FRP='P')", HostCalls.All);
                Assert.Contains("CDataAccess.UpdateExecute(insert into t_ar_scalarmsetting (FRP,FGroupName,FDays,FColor,FExpire) values('P','61-90天',90,-1,1))", HostCalls.All);
            }
        }

        [Fact]
        public void PurchasePaymentEndorsesANoteWithTheTickedPaymentApplicationInItsCurrency()
        {
            using (Form window = new Form())
            {
                ctlCapitalMain main = Open(window, m => m.initPagePurchasePayment(), "1");
                // This page names its bill and tick columns differently from the reconciliation
                // grid, hence the explicit column names.
                Tick(Find<DataGridView>(main, "ItemGrid"), "CGFP000001", "BillNoHide", "Selected");

                // CGFP000001 has two payment applications: FKSQ000002 of 1,000 USD, listed first, and FKSQ000001 of
                // 10,000 RMB. Here the first is of another pay type (赊购), so confirming both is refused; then only
                // the second is ticked.
                frmPayApplyBill apply = null;
                // Each handler claims only its own dialog type and returns false for any other
                // form, so they can be chained below.
                Func<Form, bool> option = Press<frmPaymentNoteOption>("btnOk", f => Find<RadioButton>(f, "rdoRecieveNote").Checked = true);
                // The fill presses OK once with both applications ticked, which draws the refusal.
                // It then unticks row 0 (FKSQ000002), and Press presses OK again to go on.
                Func<Form, bool> applications = Press<frmPayApplyBill>("btnOK", f =>
                {
                    apply = f;
                    Find<Button>(f, "btnOK").PerformClick();
                    Find<DataGridView>(f, "dgvApplyBill").Rows[0].Cells["colSelect"].Value = false;
                });
                AccessFromCom account = new AccessFromCom();
                // The pay type of FKSQ000002 is changed so the two applications differ; the
                // finally block sets it back to 0.
                account.UpdateExecute("UPDATE t_RP_NewReceiveBill SET FPayType = 252 WHERE FNumber = {0}", "FKSQ000002");
                HostCalls.Clear();
                List<string> shown;
                try
                {
                    // A form that is neither dialog falls through both handlers and is answered OK
                    // by Click.
                    shown = Click(main, "Bill", f => option(f) || applications(f));
                }
                finally
                {
                    account.UpdateExecute("UPDATE t_RP_NewReceiveBill SET FPayType = 0 WHERE FNumber = {0}", "FKSQ000002");
                }

                Assert.Contains("所选付款申请单的付款类型必须一致！", shown);

                // Only the endorsement step, after the applications dialog is accepted, reaches
                // CFinProxy.ShowBosList.
                Assert.Contains(HostCalls.All, c => c.StartsWith("CFinProxy.ShowBosList(1000554"));
                // After the untick, a single application is kept.
                Assert.Equal(1, apply.vctApply.Size);
                // vctApply is 1-based, so index 1 is its first and only entry; it carries currency
                // id 1.
                Assert.Equal("1", ((KFO.Dictionary)apply.vctApply[1]).GetValue("FCurrencyIDID"));
            }
        }

        [Fact]
        public void SalesCollectionLogsTheTickedBillItLinksTo()
        {
            using (Form window = new Form())
            {
                ctlCapitalMain main = Open(window, m => m.initPageSalesCollection(), "1");
                Tick(Find<DataGridView>(main, "ItemGrid"), "XSFP000002", "BillNoHide", "Selected");
                HostCalls.Clear();
                Click(main, "toolLianCha", null);
                Assert.Contains("CLog.WriteLog(AR2000, 5, 联查-单据号码：XSFP000002)", HostCalls.All);
            }
        }

        [Fact]
        public void SalesCollectionPlanChangeMovesTheOpenLineAndKeepsTheSettledOne()
        {
            // The added line has FRemainAmountFor 0, so the plan change must treat it as settled
            // and leave it alone.
            AccessFromCom account = new AccessFromCom();
            // XSFP000002 had a first plan line of 500, settled already, beside its open line of 11,300.
            account.UpdateExecute("INSERT INTO t_RP_Plan_Ar (FDetailID, FInterID, FEntryID, FBillID, FIsInit, FDate, FAmount, FAmountFor, FRemainAmount, FRemainAmountFor)"
                + " VALUES (90, 1002, 1, 0, 0, '2026-12-01', 500, 500, 0, 0)");
            try
            {
                using (Form window = new Form())
                {
                    ctlCapitalMain main = Open(window, m => m.initPageSalesCollection(), "1");
                    Tick(Find<DataGridView>(main, "ItemGrid"), "XSFP000002", "BillNoHide", "Selected");
                    // Row 0 of dgvPlan is the open line, and its date is moved before OK is
                    // pressed.
                    Click(main, "PlanChange", Press<frmSCPlanChange>("btnOK", f => Find<DataGridView>(f, "dgvPlan").Rows[0].Cells["colARDate"].Value = "2027-01-11"));
                }
                // ORDER BY FDate puts the settled line first: it keeps its date and a remainder of
                // 0, while the open 11,300 moves to the new date.
                DataTable plans = account.GetDataTable("SELECT FDate, FRemainAmountFor FROM t_RP_Plan_Ar WHERE FInterID = 1002 ORDER BY FDate");
                Assert.Equal(new[] { "2026-12-01 0", "2027-01-11 11300" }, plans.Rows.Cast<DataRow>().Select(r => Util.DbDateTime(r["FDate"]).ToString("yyyy-MM-dd") + " " + Util.DbDecimal(r["FRemainAmountFor"]).ToString("0")));
            }
            finally
            {
                // The line is removed even when an assertion fails, so it cannot leak into other
                // plan queries.
                account.UpdateExecute("DELETE FROM t_RP_Plan_Ar WHERE FDetailID = 90");
            }
        }

        [Fact]
        public void ForecastOpenedByKeyBuildsItsPeriodsOverACustomRange()
        {
            HostCalls.Clear();
            // Opened by key alone, the way the host's Platform start mode opens it.
            using (frmCapitalPlatform form = new frmCapitalPlatform("ctlCapMonitor"))
            {
                Modal.Answer(form.Show);
                AssertMenusBuilt(form, form.m_ctlCapitalPlatform);

                Find<ComboBox>(form, "cboCurrency").SelectedIndex = 0;
                // Index 4 of cboDate is the range whose end is taken from dtpDateEnd, here today
                // plus 20 days.
                Find<ComboBox>(form, "cboDate").SelectedIndex = 4;
                Find<DateTimePicker>(form, "dtpDateEnd").Value = DateTime.Today.AddDays(20);
                // Period "1" splits the range into weeks from tomorrow. With an end of day 20 the
                // weeks are days 1–7, 8–14 and 15–20, the last cut short at the end date, framed
                // by the opening and total rows.
                Select(Find<ComboBox>(form, "cboPeriod"), "1");
                // An empty result means the search showed no message.
                Assert.Empty(Modal.Answer(Find<Button>(form, "btnSearch").PerformClick));

                DataGridView grid = Find<DataGridView>(form, "ItemGrid");
                DateTime today = DateTime.Today;
                Func<int, int, string> week = (from, to) => today.AddDays(from).ToString("yyyy-MM-dd") + "-" + today.AddDays(to).ToString("yyyy-MM-dd");
                Assert.Equal(new[] { "期初", week(1, 7), week(8, 14), week(15, 20), "合计" }, grid.Rows.Cast<DataGridViewRow>().Select(r => Convert.ToString(r.Cells["FIndexOne"].Value)));
                // The account's funds (241,000.00) are under its safe amount (300,000).
                Assert.Contains("预计资金余额241,000.00元,低于安全资金", Find<TextBox>(form, "txtHint").Text);

                // A receivable plan due on the 15th day after the first is an inflow of the third week.
                Func<decimal[]> inflows = () => grid.Rows.Cast<DataGridViewRow>().Select(r => Util.DbDecimal(r.Cells["FFlowIn"].Value, 0)).ToArray();
                decimal[] before = inflows();
                AccessFromCom account = new AccessFromCom();
                account.UpdateExecute("INSERT INTO t_RP_Plan_Ar (FDetailID, FInterID, FEntryID, FBillID, FIsInit, FDate, FAmount, FAmountFor, FRemainAmount, FRemainAmountFor)"
                    + " VALUES (99, 1001, 1, 0, 0, {0}, 777, 777, 777, 777)", today.AddDays(16).ToString("yyyy-MM-dd"));
                try
                {
                    Modal.Answer(Find<Button>(form, "btnSearch").PerformClick);
                }
                finally
                {
                    account.UpdateExecute("DELETE FROM t_RP_Plan_Ar WHERE FDetailID = 99");
                }
                // Worked: the opening row and the first two weeks gain 0, while the third week and
                // the total each gain 777.
                Assert.Equal(new decimal[] { 0, 0, 0, 777, 777 }, inflows().Zip(before, (after, was) => after - was));
            }
        }

        [Theory]
        [InlineData("ctlSalesCollection", "Exit", "1")]
        [InlineData("ctlSalesReconciliation", "mnuExit", null)]
        [InlineData("ctlPurchaseReconciliation", "mnuExit", null)]
        [InlineData("ctlPurchasePayment", "Exit", "1")]
        public void ExitClosesAGridPlatformOpenedByKey(string key, string exit, string currencyId)
        {
            HostCalls.Clear();
            using (frmCapitalPlatform form = new frmCapitalPlatform(key))
            {
                // The currency is picked before Show, as Open does, so the page's load already
                // uses it; the reconciliation pages are given null and keep their default.
                PickCurrency(form, currencyId);
                Modal.Answer(form.Show);
                // Each page names its exit item differently, hence the key taken from the inline
                // data.
                Click(form, exit, null);
                Assert.True(form.IsDisposed);
            }
        }

        [Fact]
        public void SalesCollectionRefundsAndDunsTheTickedRowsAndKeepsItsFilterAfterTheColumnDialog()
        {
            using (Form window = new Form())
            {
                ctlCapitalMain main = Open(window, m => m.initPageSalesCollection(), "1");
                DataGridView grid = Find<DataGridView>(main, "ItemGrid");
                // A department's negative plan line and a customer's, both ticked, as ShowData fills them.
                foreach (string itemClass in new[] { "2", "1" })
                {
                    // The rows are added straight into the grid, since the empty account yields
                    // none; class "2" is the department row.
                    DataGridViewRow row = grid.Rows[grid.Rows.Add()];
                    foreach (string[] cell in new[] { new[] { "SelectedHide", "True" }, new[] { "ItemClassIDHide", itemClass }, new[] { "ClassTypeID", "80" }, new[] { "InterID", "7" },
                        new[] { "DetailID", itemClass + "9" }, new[] { "BillNoHide", "XS" + itemClass }, new[] { "CustNumberHide", "C1" }, new[] { "CurrencyID", "1" },
                        new[] { "RemainAmount", "-10" }, new[] { "PlanSCAmountFor", "-10" }, new[] { "PlanSCAmount", "-10" } })
                        row.Cells[cell[0]].Value = cell[1];
                    row.Selected = true;
                }
                // Counts is the page's private row count, which its commands read; it is set here
                // because ShowData is never run for these rows.
                typeof(ctlSalesCollection).GetField("Counts", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main.m_ctlCapitalPlatform, grid.Rows.Count);

                HostCalls.Clear();
                // A single department row stops the whole send: no CSendService call is made at
                // all, the customer's row included.
                Assert.Equal(new[] { "核算项目类别为部门的单据不会发送！" }, Click(main, "CuiShou", null));
                Assert.DoesNotContain(HostCalls.All, c => c.StartsWith("CSendService"));

                HostCalls.Clear();
                Click(main, "Refund", null);
                // Refund takes the network mutex before it opens the bill selection with the
                // ticked rows.
                Assert.Contains("CNetControl.BeginMutex(5, AR1004, 19)", HostCalls.All);
                Assert.Contains(HostCalls.All, c => c.StartsWith("CClassLink.DoSelSpecificBills(1000015, ["));

                // The filter toolFilter keeps (its dialog cannot load on the empty account).
                Dictionary<string, string> filter = new Dictionary<string, string> { { "dtmStart", "2024-01-01" }, { "dtmEnd", "2024-12-31" }, { "txtBillNo", "XS7" } };
                // dicFilterTmp is the page's private kept filter, set here in place of its filter
                // dialog.
                typeof(ctlSalesCollection).GetField("dicFilterTmp", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(main.m_ctlCapitalPlatform, filter);
                HostCalls.Clear();
                // Closing the column dialog reloads the grid, and the reload must still carry the
                // kept bill number.
                Click(main, "ShowHideCol", Press<frmVisableColumn>("btnOK", f => { }));
                Assert.Contains(HostCalls.All, c => c.Contains("t_RP_Plan_Ar") && c.Contains("ICSale.FBillNo = 'XS7'"));
            }
        }

        [Theory]
        [InlineData("ctlSalesCollection", "txtCustom")]
        [InlineData("ctlPurchasePayment", "txtCustom")]
        [InlineData("frmSRFilter", "txtCustomer")]
        [InlineData("frmSRFilter", "txtDept")]
        [InlineData("frmSRFilter", "txtEmp")]
        [InlineData("frmPRFilter", "txtSupplier")]
        [InlineData("frmPRFilter", "txtDepart")]
        [InlineData("frmPRFilter", "txtEmp")]
        public void BackspaceClearsAPickedBox(string host, string box)
        {
            // The host class is looked up by name in the same namespace as frmCapitalPlatform.
            Type type = typeof(frmCapitalPlatform).Assembly.GetType(typeof(frmCapitalPlatform).Namespace + "." + host);
            // Forms are built without arguments; the page controls take one constructor argument,
            // given as null.
            using (Control control = (Control)(typeof(Form).IsAssignableFrom(type) ? Activator.CreateInstance(type) : Activator.CreateInstance(type, new object[] { null })))
            {
                TextBox picked = Find<TextBox>(control, box);
                picked.Text = "Li";
                picked.Tag = "5";
                // OnKeyPress is called directly so the box receives a backspace as if it came from
                // the keyboard.
                typeof(Control).GetMethod("OnKeyPress", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(picked, new object[] { new KeyPressEventArgs('\b') });
                // A backspace clears both the shown text and the picked id held in Tag.
                Assert.Equal("", picked.Text);
                Assert.Null(picked.Tag);
            }
        }

        [Theory]
        [InlineData("initPageSalesCollection")]
        [InlineData("initPagePurchasePayment")]
        public void ChangingTheItemClassDropsThePickedItemsFromTheSearch(string page)
        {
            using (Form window = new Form())
            {
                // The page method is called by name, so one theory covers both pages.
                ctlCapitalMain main = Open(window, m => typeof(ctlCapitalMain).GetMethod(page).Invoke(m, null), "1");
                // Customer 101 picked, then the class changed to departments.
                Select(Find<ComboBox>(main, "cboItemClassID"), "1");
                Find<TextBox>(main, "txtCustom").Text = "C1";
                Find<TextBox>(main, "txtCustom").Tag = "101";
                Select(Find<ComboBox>(main, "cboItemClassID"), "2");
                HostCalls.Clear();
                Modal.Answer(Find<Button>(main, "btnSearch").PerformClick);
                // This confirms the search ran, so the DoesNotContain below is not met merely
                // because no query was made.
                Assert.Contains(HostCalls.All, c => c.Contains("t_RP_Plan_A"));
                Assert.DoesNotContain(HostCalls.All, c => c.Contains("t_Item1.FItemID in"));
            }
        }

        [Fact]
        public void OutsourcedReconciliationTypeDisablesTheOrderFieldsAndAPayAmountMustBeANumber()
        {
            using (frmPRFilter filter = new frmPRFilter())
            {
                // The dialog's own type list; its Load stops earlier on the empty account's period.
                typeof(frmPRFilter).GetMethod("initReconciliationDiff", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(filter, null);
                // The type 1002523 must disable the employee, department and bill number boxes.
                Select(Find<ComboBox>(filter, "cboRCType"), "1002523");
                Assert.Equal(new[] { false, false, false }, new[] { "txtEmp", "txtDepart", "txtBillNo" }.Select(n => Find<TextBox>(filter, n).Enabled));
            }
            using (frmPayApplyBill apply = new frmPayApplyBill())
            {
                // Setting non-numeric text shows the number-only message straight away, with no
                // button involved.
                Assert.Equal(new[] { "只能输入数字，请修改！" }, Modal.Answer(() => Find<TextBox>(apply, "txtPayAmountForHide").Text = "12a"));
            }
        }

        [Theory]
        [InlineData(DockStyle.Fill, 0, 0, 500, 300)]
        [InlineData(DockStyle.Bottom, 0, 260, 500, 40)]
        [InlineData(DockStyle.Right, 380, 0, 120, 300)]
        public void UpdateLayoutPutsTheControlInItsContainer(DockStyle dock, int x, int y, int width, int height)
        {
            using (Form container = new Form { ClientSize = new Size(500, 300) })
            using (Control control = new Control { Size = new Size(120, 40) })
            {
                // Only handles are passed: UpdateLayout must find both controls from them,
                // reparent the control and lay it out.
                CrossPlatControlManage manage = new CrossPlatControlManage { ContainerHandle = container.Handle, ControlHandle = control.Handle, Dock = dock };
                Assert.True(manage.UpdateLayout());
                Assert.Same(container, control.Parent);
                Assert.Equal(new Rectangle(x, y, width, height), control.Bounds);
            }
        }

        /// <summary>
        /// The host's part: ctlCapitalMain with the host window's handle, one page, placed in the
        /// window and shown; a currency of the account is picked in its box, as a user would pick it.
        /// </summary>
        private static ctlCapitalMain Open(Form window, Action<ctlCapitalMain> initPage, string currencyId = null)
        {
            HostCalls.Clear();
            ctlCapitalMain main = new ctlCapitalMain();
            main.initUCP(window.Handle.ToInt32());
            initPage(main);
            // The currency is picked before AppendToContainerControl and Show, so the page's first
            // load already searches in it.
            PickCurrency(main, currencyId);
            main.Dock = DockStyle.Fill;
            main.AppendToContainerControl(window.Handle.ToInt32());
            // Showing the window runs the page's load; any window opened during it is answered so
            // that the test does not block.
            Modal.Answer(window.Show);
            return main;
        }

        private static void PickCurrency(Control page, string currencyId)
        {
            // A null currency leaves the box at whatever the page chose.
            if (currencyId == null)
                return;
            Select(Find<ComboBox>(page, "cboCurrency"), currencyId);
        }

        /// <summary>Every menu and toolbar item is one of the platform's MenuLists, named by its key.</summary>
        private static void AssertMenusBuilt(Control host, ctlCapitalPlatform platform)
        {
            // The MenuLists entries are read through reflection, so only their Key property is
            // relied on.
            IEnumerable<string> keys = platform.MenuLists.Cast<object>().Select(m => (string)m.GetType().GetProperty("Key").GetValue(m, null));
            // Both sides are sorted: order doesn't matter, but a missing, extra or duplicated item
            // fails the check.
            Assert.Equal(keys.OrderBy(k => k), Items(host).Select(i => i.Name).OrderBy(k => k));
        }

        /// <summary>Clicks the menu or toolbar item of the key; the windows it opens are handled, or else answered OK.</summary>
        private static List<string> Click(Control host, string key, Func<Form, bool> handle)
        {
            // First throws when no item has that key, so a misspelt key fails the test at once.
            ToolStripItem item = Items(host).First(i => i.Name == key);
            // A toolbar click reaches the platform through the strip's ItemClicked, which Mono's PerformClick does not raise.
            MethodInfo itemClicked = typeof(ToolStrip).GetMethod("OnItemClicked", BindingFlags.NonPublic | BindingFlags.Instance);
            // Drop-down items go through PerformClick; top-level toolbar items raise the owner's
            // OnItemClicked directly.
            Action click = item.Owner is ToolStripDropDown ? (Action)item.PerformClick : () => itemClicked.Invoke(item.Owner, new object[] { new ToolStripItemClickedEventArgs(item) });
            // Windows that handle does not claim are closed with OK.
            return Modal.Answer(click, DialogResult.OK, handle);
        }

        /// <summary>Once a dialog of type T has loaded and nothing is shown over it, fills it and presses its button.</summary>
        private static Func<Form, bool> Press<T>(string button, Action<T> fill) where T : Form
        {
            // Returning false lets chained handlers offer the form to the next handler, or lets
            // Click answer it with OK.
            return form =>
            {
                T dialog = form as T;
                if (dialog == null)
                    return false;
                // A 50 ms timer polls, since the dialog may still be loading or have a message box
                // above it when it opens.
                Timer wait = new Timer { Interval = 50 };
                wait.Tick += delegate
                {
                    // Only the last of Application.OpenForms counts as on top; until the dialog is
                    // both visible and last, the tick waits.
                    if (!dialog.Visible || Application.OpenForms.Cast<Form>().Last() != dialog)
                        return;
                    // Disposing the timer before the fill matters: a fill that opens a message box
                    // runs a message loop, which would otherwise tick again and press the button
                    // twice.
                    wait.Dispose();
                    fill(dialog);
                    Find<Button>(dialog, button).PerformClick();
                };
                wait.Start();
                return true;
            };
        }

        /// <summary>Clicks the tick box of the bill's line, as a user would.</summary>
        private static void Tick(DataGridView grid, string billNo, string billColumn = "FBillNo", string tickColumn = "FSel")
        {
            // Convert.ToString turns an empty cell into an empty string, so such rows are skipped
            // rather than failing.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => Convert.ToString(r.Cells[billColumn].Value) == billNo);
            // OnCellClick on the tick column raises CellClick, as a user's click on that cell
            // would.
            typeof(DataGridView).GetMethod("OnCellClick", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(grid, new object[] { new DataGridViewCellEventArgs(grid.Columns[tickColumn].Index, row.Index) });
        }

        private static void Select(ComboBox box, string value)
        {
            // Single fails the test when no item, or more than one, carries the value.
            box.SelectedItem = box.Items.Cast<ComboBoxItem>().Single(i => i.Value == value);
        }

        private static IEnumerable<ToolStripItem> Items(Control host)
        {
            // Only ToolStrips placed directly on the host are searched, including their
            // drop-downs.
            return host.Controls.OfType<ToolStrip>().SelectMany(s => Items(s.Items));
        }

        private static IEnumerable<ToolStripItem> Items(ToolStripItemCollection items)
        {
            foreach (ToolStripItem item in items)
            {
                yield return item;
                // Depth first: a parent item is yielded before its children, at any depth.
                if (item is ToolStripDropDownItem)
                    foreach (ToolStripItem child in Items(((ToolStripDropDownItem)item).DropDownItems))
                        yield return child;
            }
        }

        private static T Find<T>(Control root, string name) where T : Control
        {
            // The search covers all descendants, and First throws when no control of that name has
            // type T.
            return root.Controls.Find(name, true).OfType<T>().First();
        }
    }
}
