using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Host;
using Kingdee.K3.COMMON.Utils;
using Kingdee.K3.FinARAP.Invoice;
using Kingdee.K3.FinARAP.Invoice.Models;
using TaxClient;
using Xunit;

// The jobs answer windows from worker threads and the host's components are process-wide: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Kingdee.K3.Tests
{
    public class InvoiceTests
    {
        /// <summary>
        /// Two selected bills, 1001 and 1002, for user 16394; the expected SQL below carries these
        /// ids and this user id.
        /// </summary>
        private const string Bills = "{\"FClassTypeID\":1000000,\"FCurUserID\":16394,\"SelBillInfo\":[{\"FInterID\":1001,\"FEntryID\":1},{\"FInterID\":1002,\"FEntryID\":1}]}";

        [Fact]
        public void InitSaleInvoiceDataMarksTheSelectedBillsAfterTheConfirmation()
        {
            ARInvInterface job = new ARInvInterface();
            HostCalls.Clear();
            // Only the first window is a confirmation; the done test waits for the success text,
            // so the job is not left mid-run.
            List<string> shown = WithRows(Table("FCheckerID,FBillNo", "16394,XS001", "16394,XS002"),
                () => Answer(() => job.InitSaleInvoiceData(Bills), s => s.Contains("初始化成功！")));
            Assert.Equal(new[] { "即将对所选发票进行初始化设置，请检查无误点击确定？", "初始化成功！" }, shown);
            Assert.Contains("CDataAccess.UpdateExecute(UPDATE ICSale SET FIsInitInv = 1, FInitInvUserID = 16394, FInitInvDate = GETDATE()"
                + " WHERE FInterID IN (1001,1002) AND FCheckerID <> 0 AND ISNULL(FIsInitInv, 0) = 0)", HostCalls.All);
        }

        [Fact]
        public void DeinitSaleInvoiceDataClearsTheMarkWithoutAConfirmation()
        {
            ARInvInterface job = new ARInvInterface();
            HostCalls.Clear();
            List<string> shown = WithRows(Table("FCheckerID,FBillNo", "16394,XS001"),
                () => Answer(() => job.DeinitSaleInvoiceData(Bills), s => s.Contains("反初始化成功！")));
            Assert.Equal(new[] { "反初始化成功！" }, shown);
            Assert.Contains("CDataAccess.UpdateExecute(UPDATE ICSale SET FIsInitInv = 0, FInitInvUserID = 16394, FInitInvDate = GETDATE()"
                + " WHERE FInterID IN (1001,1002) AND FIsInitInv = 1)", HostCalls.All);
        }

        [Fact]
        public void CloseTaxDiskEndsTheOpenSessionOfTheTaxClient()
        {
            ARInvInterface job = new ARInvInterface();
            // An open session is set first, so that closing has something to end and the flag can
            // be seen cleared.
            ConstInfo.FTaxDisk = true;
            PwyClient.Clear();
            Assert.Equal("", job.closeTaxDisk());
            // The stub answers every operation code, so the single request's code is what proves
            // which operation was asked.
            Assert.Equal("2", Czlx(PwyClient.Requests.Single()));
            Assert.False(ConstInfo.FTaxDisk);
        }

        [Fact]
        public void GetTaxCodingAsksTheTaxClientForTheCodes()
        {
            PwyClient.Clear();
            Assert.Equal("", new ARInvInterface().getTaxCoding());
            Assert.Equal("31", Czlx(PwyClient.Requests.Single()));
        }

        [Fact]
        public void GetEleInvoiceInfoQueriesEachPendingSerialAndWritesTheAnswerBack()
        {
            // A test account set (IsZdyt = 1) signs in to no cloud; the one log row waits for serial SN1.
            DataTable rows = Table("FValue,FBillID,FSerNumber", "1,1001,SN1");
            // The job is created inside WithRows because its constructor already reads from the
            // data component.
            ARInvInterface job = WithRows(rows, () => new ARInvInterface());
            HostCalls.Clear();
            PwyClient.Clear();
            // The wait ends only once the log table is updated, which happens after the tax
            // client's reply is handled.
            List<string> shown = WithRows(rows, () => Answer(() => Assert.Equal("", job.getEleInvoiceInfo()),
                s => HostCalls.All.Any(c => c.Contains("UPDATE t_BilllogEntry"))));
            Assert.Empty(shown);
            Assert.Equal("24", Czlx(PwyClient.Requests.Single()));
            Assert.Contains("\"fpqqlsh\":\"SN1\"", PwyClient.Requests.Single());
            // The stub's query reply carries an empty invoice, so an empty bill number is what
            // gets written back.
            Assert.Contains("CDataAccess.UpdateExecute(UPDATE ICSale SET FJSBillNo = N'' WHERE FInterID IN (1001))", HostCalls.All);
        }

        [Fact]
        public void ApplyRedInfoStopsAtTheSoftwareCheck()
        {
            ARInvInterface job = new ARInvInterface();
            HostCalls.Clear();
            PwyClient.Clear();
            bool applied = true;
            // Here done holds at once, so the wait ends as soon as the answered windows have
            // closed.
            List<string> shown = Answer(() => applied = job.ApplyRedInfo("7"), s => true);
            Assert.False(applied);
            Assert.StartsWith("税控发票开票软件未安装", shown.Single());
            Assert.DoesNotContain(HostCalls.All, c => c.Contains("ICReadInfo"));
            Assert.Empty(PwyClient.Requests);
        }

        [Fact]
        public void TickInvoiceStopsAtTheLicenceCheckAndOffersThePurchase()
        {
            RecvInvInterface job = new RecvInvInterface();
            HostCalls.Clear();
            List<string> shown = Answer(() => job.TickInvoice("{\"SelInterId\":\"1,2\",\"IsTick\":true}"), s => true);
            // The first text is the licence refusal; the second is the purchase form's title,
            // since that form has no msgbox_text field.
            Assert.Equal(new[] { "未检测到云盾证书，无权使用税务开票服务", "购买税务开票处理服务" }, shown);
            Assert.DoesNotContain(HostCalls.All, c => c.Contains("t_RecvInvoice"));
        }

        [Fact]
        public void CheckIsDoInitInvDataListsTheUnapprovedBills()
        {
            string message = WithRows(Table("FCheckerID,FBillNo", "0,XS001", "16394,XS002", "0,XS003"),
                () => OperBusiness.CheckIsDoInitInvData("1001,1002,1003", true));
            Assert.Equal("存在未审核的单据（编号：XS001,XS003），不可进行初始化操作！", message);
        }

        [Fact]
        public void TheLogConditionMatchesEachIdOfTheList()
        {
            // Ids are trimmed, and "x" yields no condition; each id is wrapped in commas so that
            // 12 does not match 112.
            Assert.Equal("(',' + FBillID + ',' LIKE N'%,12,%' OR ',' + FBillID + ',' LIKE N'%,3,%')", DataOperator.getSQLPart("12, 3,x"));
        }

        [Fact]
        public void MatchMsgNamesTheCodes()
        {
            Assert.Equal("0", MatchMsg.getInvoiceType("1000002"));
            Assert.Equal("2", MatchMsg.getInvoiceType("1000000"));
            Assert.Equal("增值税专用发票", MatchMsg.getInvoiceTypeName("1000002"));
            Assert.Equal("增值税普通发票", MatchMsg.getInvoiceTypeName("1000000"));
            Assert.Equal("电子发票", MatchMsg.getInvoiceName("2"));
            Assert.Equal("纸质发票", MatchMsg.getInvoiceName("1"));
            Assert.Equal("资金平台", MatchMsg.getApplicationName("05064"));
        }

        internal static string Czlx(string request)
        {
            return (string)Newtonsoft.Json.Linq.JObject.Parse(request)["czlx"];
        }

        private static DataTable Table(string columns, params string[] rows)
        {
            DataTable table = new DataTable();
            foreach (string column in columns.Split(','))
                table.Columns.Add(column);
            foreach (string row in rows)
                table.Rows.Add(row.Split(','));
            return table;
        }

        /// <summary>Runs the work while the host's data component answers these rows to every query.</summary>
        internal static T WithRows<T>(DataTable rows, Func<T> work)
        {
            // The ProgID map is a private static field of Util, read by reflection; the swap lasts
            // until finally sets CDataAccess back.
            Dictionary<string, Type> types = (Dictionary<string, Type>)typeof(Util)
                .GetField("progIdTypes", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            RowsDataAccess.Rows = rows;
            types["K3CommonDataAccess.CDataAccess"] = typeof(RowsDataAccess);
            try
            {
                return work();
            }
            finally
            {
                types["K3CommonDataAccess.CDataAccess"] = typeof(CDataAccess);
            }
        }

        /// <summary>Runs the job and answers each modal window (Yes/OK, on the window's own thread) until `done` holds for the
        /// texts shown and they have closed. A wait reminder is left to the job's worker, and closed only if still open after that.</summary>
        private static List<string> Answer(Action job, Func<List<string>, bool> done)
        {
            // A window an earlier job answered may still be closing, and its loop may have left a message to end the next one.
            Application.DoEvents();
            // Up to two seconds are spent letting modal windows left by an earlier test close
            // before this job starts.
            for (DateTime end = DateTime.Now.AddSeconds(2); Application.OpenForms.Cast<Form>().Any(f => f.Modal) && DateTime.Now < end; Thread.Sleep(20))
                Application.DoEvents();
            List<string> shown = new List<string>();
            // Windows open before the job are never answered or recorded.
            HashSet<Form> known = new HashSet<Form>(Application.OpenForms.Cast<Form>());
            List<Form> answered = new List<Form>();
            DateTime? finished = null;
            using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 })
            {
                timer.Tick += delegate
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(f => f.Modal && !known.Contains(f)).ToList())
                    {
                        // A wait reminder is answered only once finished is more than 300 ms old;
                        // while finished is null, the comparison is false and the reminder is left
                        // alone.
                        if (!(form is formReminder) || finished < DateTime.Now.AddMilliseconds(-300))
                        {
                            FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                            if (!(form is formReminder))
                                shown.Add(text != null ? (string)text.GetValue(form) : form.Text);
                            known.Add(form);
                            answered.Add(form);
                            // The result is set through BeginInvoke, so it runs on the thread that
                            // owns the window.
                            form.BeginInvoke((MethodInvoker)delegate { form.DialogResult = DialogResult.Yes; });
                        }
                    }
                    // Finished is stamped once done holds and every answered window is hidden;
                    // later reminders are closed relative to this time.
                    if (finished == null && done(shown) && answered.All(f => !f.Visible))
                        finished = DateTime.Now;
                };
                timer.Start();
                job();
                // After the job returns, messages are pumped for at most ten seconds, until
                // finished is set.
                for (DateTime end = DateTime.Now.AddSeconds(10); finished == null && DateTime.Now < end; Thread.Sleep(20))
                    Application.DoEvents();
            }
            return shown;
        }

        /// <summary>The host's data component, answering the given rows to every query.</summary>
        public class RowsDataAccess : CDataAccess
        {
            public static DataTable Rows;

            public new object GetDataSet(object sql)
            {
                // The base call is kept so that its effect on the component still happens; a copy
                // is returned so the caller cannot alter the shared rows.
                base.GetDataSet(sql);
                return new ADODB.Recordset(Rows.Copy());
            }
        }
    }
}
