/*
 * Drives the invoicing screens through the Host and the tax client PwyClient, whose sent requests
 * the tests read back. The form tests share Bound, which builds the invoice edit table from two
 * sales invoice lines through OperBusiness.GetInvEntryInfo and hands it to a frmInvoice. Each test
 * then inspects the list, the total labels and the toolbar by control name. The settings tests
 * check the SQL texts logged in HostCalls and the values left in RecvConstInfo, which outlast the
 * test.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Host;
using Kingdee.K3.FinARAP.Interface;
using Kingdee.K3.FinARAP.Invoice;
using Kingdee.K3.FinARAP.Invoice.Forms;
using Kingdee.K3.FinARAP.Invoice.Models;
using TaxClient;
using Xunit;

namespace Kingdee.K3.Tests
{
    /// <summary>The screens of invoicing: the invoice form, its red reversal, the settings dialogs, the remark plug-in.</summary>
    public class InvoiceFormTests
    {
        [Fact]
        public void ShowRedInvoiceFormShowsTheOrdinaryInvoiceNegatedAgainstItsOriginal()
        {
            // FTaxDisk and PwyClient's request log are static, so they are set before the job
            // runs.
            ARInvInterface job = new ARInvInterface();
            ConstInfo.FTaxDisk = false;
            PwyClient.Clear();
            // The host answers this one row to the head, the lines and the settings alike.
            DataTable invoice = new DataTable();
            foreach (string column in ("FKey,FValue,FInvoiceStatus,FDate,FInvoiceType,FJson,FBillType,FROB,FIsMakeRed,FBillNo,FJSBillNo,FSellerAddrAndTel,"
                + "FPayee,FReviewer,FInvoicedby,FInvRowsType,FTaxServicesName,FOpInvModel,FOpInvUnit,FOpInvQty,FOpInvTaxRate,FOpInvTaxAmount").Split(','))
                invoice.Columns.Add(column);
            // The values follow the column order above: status "1", a JSON body for the line, bill
            // type 1000000, the original invoice code and number, then one goods line of 3 units
            // with tax 39 at 13%.
            invoice.Rows.Add("", "", "1", "2020-01-15", "纸质发票", "{\"FClassTypeID\":1000000,\"InvoiceType\":\"1\",\"FInvRowType\":\"0\",\"FAmount\":\"300.00\","
                + "\"FAmountIncludeTax\":\"339.00\",\"FAuxPrice\":\"100\",\"FPrice\":\"113\"}", "1000000", "0", "0", "044001900111", "12345678", "深圳 0755-1",
                "张三", "李四", "王五", "0", "螺丝", "M6", "个", "3", "13", "39");
            string[] row = null;
            string[] sums = null;
            string remark = null;
            bool redTag = false;
            List<string> shown = InvoiceTests.WithRows(invoice, () => Modal.Answer(() => job.showRedInvoiceForm("{\"FInterID\":\"70\",\"FClassTypeID\":\"1000000\",\"FCurUserID\":\"16394\"}"),
                DialogResult.Cancel, form =>
                {
                    // The reminder closes itself once the invoice is issued.
                    if (!(form is frmInvoice))
                        return form is formReminder;
                    // The first list row is read as its subitem texts.
                    row = Modal.Find<ListViewEx>(form).Items[0].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text).ToArray();
                    // Three totals are read from the labels' Tags; the amount in words is read
                    // from label_sum_tax1's text.
                    sums = new[] { "label_sum1", "label1_sum2", "label_sum_tax2" }.Select(n => (string)Label(form, n).Tag).Concat(new[] { Label(form, "label_sum_tax1").Text }).ToArray();
                    remark = Modal.Find<TextBox>(form, t => t.Name == "tb_remark").Text;
                    redTag = Label(form, "lb_redBillTag").Visible;
                    // Issued with the checks of cross-thread calls on, as Windows makes them.
                    form.BeginInvoke((Action)delegate
                    {
                        // With the check switched on, touching a control from another thread
                        // during issuing throws instead of passing silently.
                        Control.CheckForIllegalCrossThreadCalls = true;
                        try
                        {
                            Button(form, "btn_save").PerformClick();
                        }
                        finally
                        {
                            // The flag is static and process-wide, so it is restored even if
                            // issuing throws.
                            Control.CheckForIllegalCrossThreadCalls = false;
                        }
                        // Closes the invoice form after the save so that ShowDialog returns.
                        form.DialogResult = DialogResult.Cancel;
                    });
                    return true;
                }));
            // The invoice form's title, then the reminder, then one empty text.
            Assert.Equal(new[] { "K/3 WISE 税务开票", "formReminder", "" }, shown);
            Assert.True(redTag);
            // Quantity, amount and tax are negated (3 becomes -3, 300.00 becomes -300.00); the
            // unit price stays 100.
            Assert.Equal(new[] { "螺丝", "M6", "个", "-3", "100", "-300.00", "13", "-39.00" }, row);
            // -300.00 plus -39.00 gives -339.00, and the amount in words carries the negative
            // marker.
            Assert.Equal(new[] { "-300.00", "-39.00", "-339.00", "(负数)叁佰叁拾玖元整" }, sums);
            Assert.Equal("对应正数发票代码:044001900111 号码:12345678", remark);
            // The tax client opens, gives the next number, finds the original by its code and number and issues the red invoice.
            Assert.Equal(new[] { "1", "13", "5", "3" }, PwyClient.Requests.Select(InvoiceTests.Czlx));
            // The third request looks up the original invoice by the code and number taken from
            // the row.
            Assert.Contains("\"fpdm\":\"044001900111\",\"fphm\":\"12345678\"", PwyClient.Requests[2]);
        }

        [Fact]
        public void OpenAliveSetSavesTheKeepAliveSettings()
        {
            ARInvInterface job = new ARInvInterface();
            HostCalls.Clear();
            // The handler ticks the only check box, types the address and confirms.
            List<string> shown = Modal.Answer(job.OpenAliveSet, DialogResult.Cancel, form =>
            {
                Modal.Find<CheckBox>(form).Checked = true;
                Modal.Find<TextBox>(form).Text = "ws://localhost:9000/alive/";
                Modal.Find<Button>(form, b => b.Text == "确定").PerformClick();
                return true;
            });
            Assert.Equal(new[] { "长连接设置" }, shown);
            // The ticked box is stored as N'1' under category EI.
            Assert.Contains(HostCalls.All, c => c.Contains("UPDATE t_SystemProfile SET FValue = N'1' WHERE FCategory = 'EI' AND FKey = N'EnableAlive'"));
            Assert.Contains(HostCalls.All, c => c.Contains("UPDATE t_SystemProfile SET FValue = N'ws://localhost:9000/alive/' WHERE FCategory = 'EI' AND FKey = N'WssDomain'"));
            // The saved value is also left in RecvConstInfo for the rest of the process.
            Assert.Equal("1", RecvConstInfo.EnableAlive);
            // The account lasts for the run: the other jobs run without the keep-alive mode.
            new CDataAccess().UpdateExecute("UPDATE t_SystemProfile SET FValue = '0' WHERE FCategory = 'EI' AND FKey = 'EnableAlive'");
        }

        [Fact]
        public void OpenRecvSettingSavesTheReceivingSettings()
        {
            RecvInvInterface job = new RecvInvInterface();
            HostCalls.Clear();
            List<string> shown = Modal.Answer(job.OpenRecvSetting, DialogResult.Cancel, form =>
            {
                // The spaces around the client id are typed on purpose; the insert below shows
                // them trimmed.
                Modal.Find<TextBox>(form, t => t.Name == "tb_clientId").Text = " app-7 ";
                Modal.Find<TextBox>(form, t => t.Name == "tb_recvDomain").Text = "http://localhost:8800";
                Modal.Find<Button>(form, b => b.Text == "确定").PerformClick();
                return true;
            });
            Assert.Equal(new[] { "收票设置" }, shown);
            // RecvClientId had no row yet, so it is inserted, while RecvDomain is updated.
            Assert.Contains(HostCalls.All, c => c.Contains("INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES ('EI', N'RecvClientId', N'app-7')"));
            Assert.Contains(HostCalls.All, c => c.Contains("UPDATE t_SystemProfile SET FValue = N'http://localhost:8800' WHERE FCategory = 'EI' AND FKey = N'RecvDomain'"));
            // Saving the receiving settings issues six update statements in all.
            Assert.Equal(6, HostCalls.All.Count(c => c.StartsWith("CDataAccess.UpdateExecute")));
            Assert.Equal(new[] { "app-7", "http://localhost:8800" }, new[] { RecvConstInfo.RecvClientId, RecvConstInfo.RecvDomain });
        }

        [Fact]
        public void TheEditModeRebuildsTheListFromTheEditedQuantity()
        {
            using (frmInvoice form = Bound())
            {
                form.Show();
                ListViewEx list = Modal.Find<ListViewEx>(form);
                DataGridViewEx2 grid = Modal.Find<DataGridViewEx2>(form);
                ToolStripItem edit = Button(form, "btn_editMode");
                // The first click swaps the read-only list for the editable grid and renames the
                // button to its confirm text.
                edit.PerformClick();
                Assert.Equal(new[] { false, true }, new[] { list.Visible, grid.Visible });
                Assert.Equal("确定", edit.Text);
                // Lowers the first line's quantity from 3 to 2.
                grid.Rows[0].Cells["FOPInvQty_Edit"].Value = 2m;
                edit.PerformClick();
                Assert.Equal(new[] { true, false }, new[] { list.Visible, grid.Visible });
                // Rebuilt from quantity 2: the amount is 2 × 100 = 200.00 and the tax 13% of it,
                // 26.00.
                Assert.Equal(new[] { "2", "200.00", "26.00" }, new[] { 3, 5, 7 }.Select(i => list.Items[0].SubItems[i].Text));
                // The expected totals keep the bound values, 300.00, 39.00 and 339.00.
                Assert.Equal(new[] { "300.00", "39.00", "339.00" }, new[] { "label_sum1", "label1_sum2", "label_sum_tax2" }.Select(n => Label(form, n).Tag));
                Assert.Equal("叁佰叁拾玖元整", Label(form, "label_sum_tax1").Text);
            }
        }

        [Fact]
        public void AGoodsNameWithAnApostropheIsShownAsItIs()
        {
            DataSet data = null;
            frmInvoice bound = null;
            // Binding a goods name with a quote must raise no dialog.
            Assert.Empty(Modal.Answer(() => bound = Bound(out data, "3/4' 螺丝")));
            using (frmInvoice form = bound)
            {
                form.Show();
                // The name is shown without doubling or escaping the quote.
                Assert.Equal("3/4' 螺丝", Modal.Find<ListViewEx>(form).Items[0].SubItems[0].Text);
            }
        }

        [Fact]
        public void ThePriceSwitchShowsTheTaxInclusivePricesAndTheirTotal()
        {
            using (frmInvoice form = Bound())
            {
                form.Show();
                ListViewEx list = Modal.Find<ListViewEx>(form);
                Button(form, "btn_price").PerformClick();
                // The switch relabels columns 4 and 5 as the tax-inclusive price and amount.
                Assert.Equal(new[] { "单价（含税）", "金额（含税）" }, new[] { list.Columns[4].Text, list.Columns[5].Text });
                // The first line shows 113 with six decimals and 3 × 113 = 339.00.
                Assert.Equal(new[] { "113.000000", "339.00" }, new[] { list.Items[0].SubItems[4].Text, list.Items[0].SubItems[5].Text });
                // The text sums the tax-inclusive amounts, 339 + 113 = 452.00, while the Tag keeps
                // the net sum, 300 + 100 = 400.00.
                Assert.Equal("¥ 452.00", Label(form, "label_sum1").Text);
                Assert.Equal("400.00", Label(form, "label_sum1").Tag);
            }
        }

        [Fact]
        public void RebatesAddDiscountRowsUnderTheGoods()
        {
            using (frmInvoice form = Bound())
            {
                form.Show();
                ListViewEx list = Modal.Find<ListViewEx>(form);
                // The single-line rebate applies to the selected item.
                list.Items[0].Selected = true;
                // 11.30 with tax off the first line, then 44.07 with tax over the whole invoice (a tenth of each line).
                Assert.Equal(new[] { "单行返利" }, Modal.Answer(Button(form, "btn_rebate").PerformClick, DialogResult.Cancel, Rebate("11.30")));
                Assert.Equal(new[] { "整单返利" }, Modal.Answer(Button(form, "btn_rebateAll").PerformClick, DialogResult.Cancel, Rebate("44.07")));
                // Goods rows carry FInvRowType 2 and the discount rows under them carry 1.
                Assert.Equal(new[] { "2", "1", "2", "1" }, list.Items.Cast<ListViewItem>().Select(i => Tag(i)["FInvRowType"].ToString()));
                Assert.Equal(new[] { "300.00", "-39.00", "100.00", "-10.00" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[5].Text));
                Assert.Equal(new[] { "39.00", "-5.07", "13.00", "-1.30" }, list.Items.Cast<ListViewItem>().Select(i => i.SubItems[7].Text));
                // Each discount row records the negated quantity of the goods above it: -3 and -2.
                Assert.Equal(new[] { "-3", "-2" }, new[] { 1, 3 }.Select(i => Tag(list.Items[i])["FDisQuantity"].ToString()));
                // Net 300 - 39 + 100 - 10 = 351.00; tax 39 - 5.07 + 13 - 1.30 = 45.63; and 351.00
                // + 45.63 = 396.63.
                Assert.Equal(new[] { "351.00", "45.63", "396.63" }, new[] { "label_sum1", "label1_sum2", "label_sum_tax2" }.Select(n => Label(form, n).Tag));
            }
        }

        [Fact]
        public void TheSixArgumentShowInvoiceFormStopsAtTheLicenceCheck()
        {
            ARInvInterface job = new ARInvInterface();
            HostCalls.Clear();
            PwyClient.Clear();
            // The bill ids are passed as one comma-separated string, which also appears in the
            // red-bill query below.
            List<string> shown = Modal.Answer(() => job.showInvoiceForm("1001,1002", "1000000", "16394", "05064", "1", "0"));
            Assert.Equal(3, shown.Count);
            // Only the start of the first message is fixed.
            Assert.StartsWith("税控发票开票软件未安装", shown[0]);
            Assert.Equal(new[] { "未检测到云盾证书，无权使用税务开票服务", "购买税务开票处理服务" }, shown.Skip(1));
            // Only the red-bill test of the selected bills reached the host; nothing was loaded for an invoice.
            Assert.Contains(HostCalls.All, c => c.Contains("FROM ICSale WHERE FInterID in (1001,1002) AND FROB = -1"));
            Assert.DoesNotContain(HostCalls.All, c => c.Contains("ICSaleEntry"));
            Assert.Empty(PwyClient.Requests);
        }

        [Fact]
        public void TheRemarkPluginNamesTheSalesInvoicesOfTheInvoice()
        {
            DataSet data;
            Bound(out data).Dispose();
            // Invoicing looks for the plug-in in Application.StartupPath, the host's folder; under the test runner that is the runner's
            // own folder, so the plug-in is taken from beside the Host here, as GetRemarkPlugInStr takes it, and given the data
            // the form prepared for it.
            IRemark remark = (IRemark)Activator.CreateInstance(Assembly.LoadFile(System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory,
                "Kingdee.K3.FinARAP.Invoice.Plugin.Remark.dll")).GetExportedTypes().Single(t => typeof(IRemark).IsAssignableFrom(t)));
            HostCalls.Clear();
            // The plug-in lists the bill numbers of both ICSale rows behind the invoice.
            Assert.Equal("销售发票：XS001，XS002", remark.GetCustRemark(data));
            // The plug-in asks the host one query for the bill numbers and contract numbers of the
            // invoice's bills, skipping rows with an empty contract number.
            Assert.Equal(new[] { "CDataAccess.GetDataSet(SELECT FBillNo, FCompactNo FROM ICSale WHERE FCompactNo <> '' AND FInterID IN (1001,1002))" }, HostCalls.All);
        }

        /// <summary>A paper invoice form bound to two sales invoice lines: 3 × 100.00 and 2 × 50.00, both at 13%.</summary>
        private static frmInvoice Bound()
        {
            DataSet data;
            // The edit table is built but discarded; the tests read the form instead.
            return Bound(out data);
        }

        /// <summary>
        /// The string columns are created first, then the int columns, then the decimal ones, and
        /// each row's values are given in that order. The first row is 3 × 100 with 39 tax and 339
        /// total; the second is 2 × 50 with 13 tax and 113 total. goods replaces the first line's
        /// material name.
        /// </summary>
        private static frmInvoice Bound(out DataSet data, string goods = "螺丝")
        {
            cInvDataParams invParams = new cInvDataParams { FClassTypeID = 1000000, FCurUserID = 16394, InvoiceType = "1", CustomerID = "5" };
            DataTable entries = new DataTable();
            foreach (string column in "FInterID,FEntryID,FDetailID,FBillNo,FClassTypeID,FDate_SRC,FMaterialName,FSpecModelName,FUnitName,FBatchNo,FNote".Split(','))
                entries.Columns.Add(column);
            foreach (string column in "FROB,FMaterialID,FUnitID,FQtyDecimal,FPriceDecimal".Split(','))
                entries.Columns.Add(column, typeof(int));
            foreach (string column in "FQty,FOPInvQty,FAuxPrice,FPrice,FTaxRate,FDiscountRate,FStdAmount,FStdTaxAmount,FStdAmtDiscount,FStdAmountIncludeTax,FOPInvStdAmountInTax".Split(','))
                entries.Columns.Add(column, typeof(decimal));
            entries.Rows.Add("1001", "1", "1", "XS001", "1000000", "2026-12-01", goods, "M6", "个", "", "", 1, 11, 21, 2, 2, 3m, 3m, 100m, 113m, 13m, 0m, 300m, 39m, 0m, 339m, 339m);
            entries.Rows.Add("1002", "1", "2", "XS002", "1000000", "2026-12-01", "螺母", "M6", "个", "", "", 1, 12, 21, 2, 2, 2m, 2m, 50m, 56.5m, 13m, 0m, 100m, 13m, 0m, 113m, 113m);
            int sheets = 1;
            // sheets is passed by reference, so whatever count GetInvEntryInfo leaves is the one
            // handed to setData.
            DataTable edit = OperBusiness.GetInvEntryInfo(invParams, entries, ref sheets);
            // The table is named before it goes into the DataSet the form receives.
            edit.TableName = "InvEntryInfo";
            data = new DataSet();
            data.Tables.Add(edit);
            frmInvoice form = new frmInvoice();
            form.setData(invParams, data, sheets);
            // setData only stores the data; LoadInvEntryInfo fills the list from it.
            form.LoadInvEntryInfo();
            return form;
        }

        /// <summary>Enters the amount, with tax, in the rebate dialog and confirms it.</summary>
        private static Func<Form, bool> Rebate(string amount)
        {
            return form =>
            {
                // The amount includes tax; the dialog splits it into net amount and tax.
                Modal.Find<TextBox>(form, t => t.Name == "tb_rebate").Text = amount;
                Modal.Find<Button>(form, b => b.Name == "btn_ok").PerformClick();
                return true;
            };
        }

        private static ToolStripItem Button(Form form, string name)
        {
            // Looks up the toolbar item by its Name through the items collection's string indexer.
            return Modal.Find<ToolStrip>(form).Items[name];
        }

        private static Label Label(Form form, string name)
        {
            return Modal.Find<Label>(form, l => l.Name == name);
        }

        private static Newtonsoft.Json.Linq.JObject Tag(ListViewItem item)
        {
            // Each list item's Tag holds the JSON of its line.
            return Newtonsoft.Json.Linq.JObject.Parse(item.Tag.ToString());
        }
    }
}
