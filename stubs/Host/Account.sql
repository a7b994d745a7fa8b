-- Stand-in for the account database (SQL Server): the Host runs this file on an in-memory SQLite database at each
-- start (stubs/Host/Account.cs). The tables and columns are those the project's SQL names, with plain types; the rows
-- are the base data of every account and a small set of business rows. Rows are added by editing this file.
CREATE TABLE ICClassTableInfo (FScale int, FClassTypeID int, FKey varchar(255));
CREATE TABLE ICClassUserProfile (FKey varchar(255), FValue varchar(255), FUserID int, FSection varchar(255));
CREATE TABLE ICPurchase (FCussentAcctID int, FDeptID int, FEmpID int, FLockBill varchar(255), FExchangeRate decimal(28,10), FBillNo varchar(255), FClassTypeID int, FDate datetime, FFincDate datetime, FJSDate datetime, FJSBillNo varchar(255), FCompactNo varchar(255), FNote varchar(255), FCurrencyID int, FInterID int, FArApStatus int, FItemClassID int, FSupplyID int, FBillerID int, FCheckerID int, FPosterID int, FPayCondition varchar(255), FExchangeRateType int, FPOStyle int, FCancellation int, FTranType int, FVchInterID int);
CREATE TABLE ICPurchaseEntry (FRemainAmountFor decimal(28,10), FAmountFor_Commit decimal(28,10), FLinkCheckAmountFor decimal(28,10), FInterID int, FRemainAmount decimal(28,10), FAmount_Commit decimal(28,10), FLinkCheckAmount decimal(28,10), FAllHookQTY decimal(28,10), FSourceBillNo varchar(255), FDetailID int, FEntryID int, FItemID int, FQty decimal(28,10), FPrice decimal(28,10), FAmount decimal(28,10), FTaxRate decimal(28,10), FTaxAmount decimal(28,10), FAllAmount decimal(28,10));
CREATE TABLE ICSale (FCussentAcctID int, FDeptID int, FEmpID int, FExchangeRate decimal(28,10), FBillNo varchar(255), FClassTypeID int, FDate datetime, FFincDate datetime, FJSDate datetime, FJSBillNo varchar(255), FCompactNo varchar(255), FNote varchar(255), FCurrencyID int, FInterID int, FArApStatus int, FItemClassID int, FCustID int, FBillerID int, FCheckerID int, FPosterID int, FPayCondition varchar(255), FExchangeRateType int, FSettleID int, FSaleStyle int, FSubSystemID int, FCancellation int, FTranType int, FROB int, FIsInitInv int, FInitInvUserID int, FInitInvDate datetime, FStatus int, FVchInterID int);
CREATE TABLE ICSaleEntry (FRemainAmountFor decimal(28,10), FAmountFor_Commit decimal(28,10), FLinkCheckAmountFor decimal(28,10), FInterID int, FRemainAmount decimal(28,10), FAmount_Commit decimal(28,10), FLinkCheckAmount decimal(28,10), FAllHookQTY decimal(28,10), FSourceBillNo varchar(255), FQty decimal(28,10), FEntryID int, FDetailID int, FItemID int, FUnitID int, FAuxQty decimal(28,10), FPrice decimal(28,10), FAuxPrice decimal(28,10), FAmount decimal(28,10), FTaxRate decimal(28,10), FTaxAmount decimal(28,10), FAllAmount decimal(28,10));
CREATE TABLE ICSaleReal (FID int, FInvoiceStatus int, FBillNo varchar(255), FJSBillNo varchar(255), FDate datetime, FBillType int, FInvoiceType int, FROB int, FIsMakeRed int, FSrcBlueID int, FPrintStatus int, FInvRowsType int, FSellerAddrAndTel varchar(255), FPayee varchar(255), FReviewer varchar(255), FInvoicedby varchar(255), FInvElecSerNumber varchar(255), FJson varchar(255));
CREATE TABLE ICSaleRealEntry (FID int, FEntryID int, FInvRowsType int, FTaxServicesName varchar(255), FOpInvModel varchar(255), FOpInvUnit varchar(255), FOpInvQty decimal(28,10), FOpInvPrice decimal(28,10), FOpInvAmount decimal(28,10), FOpInvTaxRate decimal(28,10), FOpInvTaxAmount decimal(28,10), FJson varchar(255));
CREATE TABLE ICSaleRealEntry2 (FID int, FEntryID int, FQty decimal(28,10), FID_SRC int, FEntryID_SRC int);
CREATE TABLE ICStockBill (FOrgBillInterID int, FROB int, FPlanVchTplID int, FActualVchTplID int, FSupplyID int, FVchInterID int, FTranType int, FInterID int, FDate datetime, FSettleDate datetime, FCheckerID int, FCancellation int, FBillNo varchar(255), FPrintCount int, FHookStatus int, FMarketingStyle varchar(255), FPOOrdBillNo varchar(255), FExplanation varchar(255), FFetchAdd varchar(255), FCheckDate datetime, FStatus int, FCurrencyID int, FBrID int, FTranStatus int, FVIPScore varchar(255), FHolisticDiscountRate decimal(28,10), FPOSName varchar(255), FOrderAffirm varchar(255), FConsignee varchar(255), FConfirmDate datetime, FConfirmMem varchar(255), FConfirmStatus int, FReceiver varchar(255), FSaleStyle varchar(255), FFManagerID int, FSManagerID int, FBillerID int, FDeptID int, FEmpID int, FManagerID int, FRelateBrID int, FVIPCardId int, FWorkShiftID int, FConfirmer varchar(255), FPayCondition varchar(255), FPOStyle varchar(255), FPOMode varchar(255), FPurposeID int);
CREATE TABLE ICStockBillEntry (FTaxRate decimal(28,10), FDetailID int, FQty decimal(28,10), FAllHookQTY decimal(28,10), FEntryID int, FBatchNo varchar(255), Fauxqty decimal(28,10), Fauxprice decimal(28,10), Famount decimal(28,10), FNote varchar(255), FCurrentHookQTY decimal(28,10), FOrderBillNo varchar(255), FContractBillNo varchar(255), FSourceBillNo varchar(255), FAuxQtyInvoice varchar(255), FQtyInvoice varchar(255), FAuxQtyMust varchar(255), FQtyMust varchar(255), FAuxPlanPrice decimal(28,10), FPlanAmount decimal(28,10), FKFPeriod int, FKFDate datetime, FPeriodDate datetime, FMapName varchar(255), FMapNumber varchar(255), FConsignPrice decimal(28,10), FConsignAmount decimal(28,10), FSecCoefficient decimal(28,10), FSecQty decimal(28,10), FDiscountRate decimal(28,10), FDiscountAmount decimal(28,10), FSecInvoiceQty decimal(28,10), FMTONo varchar(255), FServiceRequestNo varchar(255), FClosing varchar(255), FConfirmMemEntry varchar(255), FOLOrderBillNo varchar(255), FReturnNoticeBillNo varchar(255), FClientOrderNo varchar(255), FClientEntryID int, FProductFileQty decimal(28,10), FInterID int, FDCStockID int, FItemID int, FUnitID int, FSourceTranType int, FAuxPropID int, FDCSPID int, FPlanMode varchar(255), FIsVMI int, FEntrySupply varchar(255), FChkPassItem varchar(255), FPurchasePrice decimal(28,10), FProcessTaxPrice decimal(28,10), FPurchaseAmount decimal(28,10), FProcessTaxCost decimal(28,10), FProcessCost decimal(28,10), FProcessPrice decimal(28,10), FTaxAmount decimal(28,10));
CREATE TABLE ICTransactionType (FName varchar(255), FID int);
CREATE TABLE ICVoucherTpl (FName varchar(255), FInterID int);
CREATE TABLE rtl_vip (FName varchar(255), Fid int);
CREATE TABLE Rtl_WorkShift (FNumber varchar(255), FID int);
CREATE TABLE t_Account (FNumber varchar(255), FName varchar(255), FAccountID int, FIsCash int, FIsBank int, FBankName varchar(255), FBankAccount varchar(255));
CREATE TABLE t_ar_platformstyle (FName varchar(255), FKey varchar(255), FWidth int, FMinWidth int, FVisible int, FOrder int, FUserID int, FType int);
CREATE TABLE t_ar_scalarmsetting (FRP varchar(255), FGroupName varchar(255), FDays int, FColor varchar(255), FExpire int);
CREATE TABLE t_AR_SendReport (FSendDate datetime, FID int, FSendType int, FSendStatus int);
CREATE TABLE t_AR_SendReportEntry (FID int, FSendEntryID int, FSendClassID int);
CREATE TABLE t_AuxItem (FName varchar(255), FNumber varchar(255), FItemid int);
CREATE TABLE t_Balance (FAccountID int, FYear int, FPeriod int, FCurrencyID int, FEndBalanceFor varchar(255), FEndBalance decimal(28,10));
CREATE TABLE t_billLogEntry (FBillID int, FSerNumber varchar(255), FInvoiceNo varchar(255), FInvoiceTime datetime, FInvoiceCode varchar(255), FTax decimal(28,10), FSum decimal(28,10), FSumTax decimal(28,10), FEleURL varchar(255), FClassTypeID int, FBillType int, FInvoiceType int, FUserName varchar(255), FMakeInvTime datetime, FOperType int, FBillNo varchar(255));
CREATE TABLE t_Currency (FCurrencyID int, FNumber varchar(255), FName varchar(255), FOperator varchar(255), FExchangeRate decimal(28,10), FScale int, FFixRate decimal(28,10), FBrNo varchar(255), FControl varchar(255), FDeleted int, FModifyTime datetime, FSystemType int, UUID varchar(255), FClassTypeID int);
CREATE TABLE t_CustMeterialMap (FPolicy varchar(255), FInvMeterName varchar(255), FInvMeterSpec varchar(255), FTaxCode varchar(255), FMeterialCode varchar(255), FCustomer varchar(255));
CREATE TABLE t_Department (FItemID int, FNumber varchar(255), FName varchar(255));
CREATE TABLE t_Emp (FItemID int, FNumber varchar(255), FName varchar(255));
CREATE TABLE t_ExchangeRate (FName varchar(255), FID int);
CREATE TABLE t_ICItem (FShortNumber varchar(255), FNumber varchar(255), FName varchar(255), FModel varchar(255), FQtyDecimal int, FPriceDecimal int, FStoreUnitID int, FItemID int, FUnitID int, FSecUnitID int, FTaxRate decimal(28,10), FCUUnitID int, FSaleUnitID int);
CREATE TABLE t_Item (FItemClassID int, FNumber varchar(255), FItemID int, FName varchar(255));
CREATE TABLE t_ItemClass (FName varchar(255), FItemClassID int);
CREATE TABLE T_ItemMap (FXMLDATA varchar(255), FItemID int, FItemClassID int);
CREATE TABLE t_MeasureUnit (FName varchar(255), FCoefficient decimal(28,10), FItemID int, FMeasureUnitID int, FNumber varchar(255));
CREATE TABLE t_Organization (FItemID int, FNumber varchar(255), FName varchar(255), FValueAddRate decimal(28,10));
CREATE TABLE t_PayColCondition (FName varchar(255), FID int);
CREATE TABLE t_PayColConditionEntry (FName varchar(255), FID int);
CREATE TABLE T_PeriodDate (FStartDate datetime, FEndDate datetime, FYear int, FPeriod int);
CREATE TABLE t_RecvInvoice (FID int, FInvoiceCode varchar(255), FInvoiceNo varchar(255), FInvoiceDate datetime, FInvoiceType int, FInvoiceStatus int, FSellerName varchar(255), FSellerTaxCode varchar(255), FAmount decimal(28,10), FTaxAmount decimal(28,10), FTotalAmount decimal(28,10), FCheckCode varchar(255), FTickStatus int, FAuthStatus int, FArriveStatus int, FRefundStatus int, FDtlStatus int, FMatchBillID int, FTaxBelong varchar(255));
CREATE TABLE t_RecvInvoiceEntry (FID int, FEntryID int, FItemName varchar(255), FModel varchar(255), FUnit varchar(255), FQty decimal(28,10), FPrice decimal(28,10), FAmount decimal(28,10), FTaxRate decimal(28,10), FTaxAmount decimal(28,10));
CREATE TABLE t_RP_ARPBill (FAccountID int, FDepartment varchar(255), FEmployee varchar(255), FExchangeRate decimal(28,10), FNumber varchar(255), FClassTypeID int, FDate datetime, FFincDate datetime, FContractNo varchar(255), FExplanation varchar(255), FCurrencyID int, FBillID int, FStatus int, FItemClassID int, FCustomer varchar(255), FPreparer varchar(255), FChecker varchar(255), FPayCondition varchar(255), FExchangeRateType int, FSubSystemID int, FRP varchar(255));
CREATE TABLE t_rp_arpbillEntry (FRemainAmountFor decimal(28,10), FAmountFor_Commit decimal(28,10), FLinkCheckAmountFor decimal(28,10), FBillID int, FRemainAmount decimal(28,10), FAmount_Commit decimal(28,10), FLinkCheckAmount decimal(28,10), FEntryID int, FDetailID int);
CREATE TABLE t_rp_BegData (FAccountID int, FDepID int, FEmpID int, FExchangeRate decimal(28,10), FBillNo varchar(255), FClassTypeID int, FDate datetime, FFincDate datetime, FJSDate datetime, FJSBillNo varchar(255), FContractNo varchar(255), FExplanation varchar(255), FCurrencyID int, FInterID int, FCheckStatus int, FItemClassID int, FComID int, FBillerID int, FPayCondition varchar(255), FExchangeRateType int, FSubSystemID int, FLockBill varchar(255));
CREATE TABLE t_rp_BegDataEntry (FRemainAmountFor decimal(28,10), FAmountFor_Commit decimal(28,10), FLinkCheckAmountFor decimal(28,10), FInterID int, FRemainAmount decimal(28,10), FAmount_Commit decimal(28,10), FLinkCheckAmount decimal(28,10), FEntryID int, FDetailID int);
CREATE TABLE t_rp_contact (FInvoiceID int, FType int);
CREATE TABLE t_RP_NewReceiveBill (FBillID int, FClassTypeID int, FClassTypeID_cn varchar(255), FAmount_CN decimal(28,10), FAccountingStatus int, FNumber varchar(255), FDate datetime, FExchangeRate decimal(28,10), FRPBank varchar(255), FBankAcct varchar(255), FBankAcctName varchar(255), FExplanation varchar(255), FCurrencyID int, FCustomer varchar(255), FPayType int, FAmountFor_CN decimal(28,10));
CREATE TABLE t_RP_NewReceiveBillEntry (FAmountFor decimal(28,10), FCheckAmountFor decimal(28,10), FAmount decimal(28,10), FCheckAmount decimal(28,10), FBillID int, FID_SRC int, FClassID_SRC int, FEntryID int);
CREATE TABLE t_RP_Plan_Ap (FDetailID integer PRIMARY KEY, FEntryID int, FInterID int, FBillID int, FDate datetime, FAmount decimal(28,10), FAmountFor decimal(28,10), FRemainAmount decimal(28,10), FRemainAmountFor decimal(28,10), FIsInit int, FOrgID int, FType int, FExplanation varchar(255), FRP varchar(255), FPlanAmount decimal(28,10), FPlanAmountFor decimal(28,10), FPlanCheckAmount decimal(28,10), FPlanCheckAmountFor decimal(28,10));
CREATE TABLE t_RP_Plan_Ar (FDetailID integer PRIMARY KEY, FEntryID int, FInterID int, FBillID int, FDate datetime, FAmount decimal(28,10), FAmountFor decimal(28,10), FRemainAmount decimal(28,10), FRemainAmountFor decimal(28,10), FIsInit int, FOrgID int, FType int, FExplanation varchar(255), FRP varchar(255), FPlanAmount decimal(28,10), FPlanAmountFor decimal(28,10), FPlanCheckAmount decimal(28,10), FPlanCheckAmountFor decimal(28,10));
CREATE TABLE t_RP_ReconPlatform (FQty decimal(28,10), FPrice decimal(28,10), FAmount decimal(28,10), FIsDiff int, FDate datetime, FRemark varchar(255), FType int, FTranType int, FInterID int, FEntryID int, FUserID int, FID integer PRIMARY KEY, FOrgBillInterID int, FSendUserID int, FSendDate datetime);
CREATE TABLE t_RP_SystemProfile (FKey varchar(255), FValue varchar(255), FCategory varchar(255));
CREATE TABLE t_Settle (FNumber varchar(255), FName varchar(255), FItemID int, FDeleted int);
CREATE TABLE t_SmsServices (FServiceID int, FServiceCode varchar(255), FServiceType int);
CREATE TABLE t_SonCompany (FName varchar(255), FItemID int);
CREATE TABLE t_Stock (FName varchar(255), FNumber varchar(255), FItemID int, FIncludeAccounting varchar(255));
CREATE TABLE t_StockPlace (FName varchar(255), FSPID int);
CREATE TABLE t_SubMessage (FInterID int, FID varchar(255), FName varchar(255), FDeleted int, FTypeID int);
CREATE TABLE t_Supplier (FItemID int, FNumber varchar(255), FName varchar(255), FValueAddRate decimal(28,10));
CREATE TABLE t_SystemProfile (FValue varchar(255), FCategory varchar(255), FKey varchar(255));
CREATE TABLE t_User (FName varchar(255), FUserID int);
CREATE TABLE t_UserProfile (FKey varchar(255), FCategory varchar(255), FUserID int, FData image);
CREATE TABLE t_Voucher (FNumber int, FVoucherid int, FGroupID int);
CREATE TABLE t_VoucherGroup (FName varchar(255), FGroupID int);
CREATE TABLE v_ICTransType (FName varchar(255), FID int);
CREATE TABLE ZPStockBill (FBillNo varchar(255), FRelateBillInterID int);
-- Base data of every account: currencies (1 local, 1000 foreign), system settings, item classes, customers,
-- suppliers, departments, employees, users, settlement ways, accounts, exchange-rate types and scales.
INSERT INTO t_Currency (FCurrencyID, FNumber, FName, FOperator, FExchangeRate, FScale, FFixRate, FBrNo, FControl, FDeleted, FModifyTime, FSystemType, UUID, FClassTypeID) VALUES
 (1, 'RMB', '人民币', '*', 1, 2, 0, '0', 0, 0, '2026-01-01', 1, 'CUR-RMB', 0),
 (1000, 'USD', '美元', '*', 7.1, 2, 0, '0', 0, 0, '2026-01-01', 1, 'CUR-USD', 0);
INSERT INTO t_SystemProfile (FCategory, FKey, FValue) VALUES
 ('GL', 'FBWB', '1'), ('GL', 'CurrentYear', '2026'), ('GL', 'CurrentPeriod', '12'),
 ('CN', 'CN_CURRENT_YEAR', '2026'), ('CN', 'CN_CURRENT_PERIOD', '12'),
 ('ARAP', 'StartReconDate', '2026-01-01'),
 ('IC', 'NoTransCInvoiceARP', '0'), ('IC', 'FARAllowInvShowDiscountRow', '0'), ('IC', 'DisCountIncludeTax', '0'),
 ('CashMonitor', 'Fetch_FromXJGL', '1'), ('CashMonitor', 'Fetch_SalesStockOut', '1'), ('CashMonitor', 'Fetch_SalesInvoice', '1'),
 ('CashMonitor', 'Fetch_SalesExpenceInvoice', '0'), ('CashMonitor', 'Fetch_OtherReceivableOrder', '1'), ('CashMonitor', 'Fetch_ReceivableBill', '1'),
 ('CashMonitor', 'Fetch_PurchaseStockIn', '1'), ('CashMonitor', 'Fetch_PurchaseInvoice', '1'), ('CashMonitor', 'Fetch_ExpenceInvoice', '0'),
 ('CashMonitor', 'Fetch_SalesExpInvoiceOut', '0'), ('CashMonitor', 'Fetch_OtherDueOrder', '1'), ('CashMonitor', 'Fetch_DueBill', '1'),
 ('CashMonitor', 'Fetch_SafeAmount', '0_300000$1000_5000$'),
 ('EI', 'IsZdyt', '1'), ('EI', 'EnableAlive', '0'), ('EI', 'qymc', '演示科技有限公司'), ('EI', 'swdjhm', '91110000000000000X'), ('EI', 'ECommerceClient', '');
INSERT INTO t_RP_SystemProfile (FCategory, FKey, FValue) VALUES
 ('ARP', 'FARCurYear', '2026'), ('ARP', 'FARCurPeriod', '12'), ('ARP', 'FAPCurYear', '2026'), ('ARP', 'FAPCurPeriod', '12');
INSERT INTO T_PeriodDate (FYear, FPeriod, FStartDate, FEndDate) VALUES
 (2026, 10, '2026-10-01', '2026-10-31'), (2026, 11, '2026-11-01', '2026-11-30'), (2026, 12, '2026-12-01', '2026-12-31'), (2027, 1, '2027-01-01', '2027-01-31');
INSERT INTO t_ItemClass (FItemClassID, FName) VALUES (1, '客户'), (2, '部门'), (3, '职员'), (8, '供应商');
INSERT INTO t_Item (FItemID, FItemClassID, FNumber, FName) VALUES
 (101, 1, 'C01', '华东商贸有限公司'), (102, 1, 'C02', '北方电子有限公司'),
 (201, 8, 'S01', '南方材料有限公司'), (202, 8, 'S02', '西部配件有限公司'),
 (301, 2, 'D01', '销售部'), (302, 2, 'D02', '采购部'),
 (401, 3, 'E01', '张伟'), (402, 3, 'E02', '李娜');
INSERT INTO t_Organization (FItemID, FNumber, FName, FValueAddRate) VALUES (101, 'C01', '华东商贸有限公司', 13), (102, 'C02', '北方电子有限公司', 13);
INSERT INTO t_Supplier (FItemID, FNumber, FName, FValueAddRate) VALUES (201, 'S01', '南方材料有限公司', 13), (202, 'S02', '西部配件有限公司', 13);
INSERT INTO t_Department (FItemID, FNumber, FName) VALUES (301, 'D01', '销售部'), (302, 'D02', '采购部');
INSERT INTO t_Emp (FItemID, FNumber, FName) VALUES (401, 'E01', '张伟'), (402, 'E02', '李娜');
INSERT INTO t_User (FUserID, FName) VALUES (16394, 'administrator'), (16395, '王芳');
INSERT INTO t_Settle (FItemID, FNumber, FName, FDeleted) VALUES (1, 'JS01', '现金', 0), (2, 'JS02', '电汇', 0);
INSERT INTO t_Account (FAccountID, FNumber, FName, FIsCash, FIsBank, FBankName, FBankAccount) VALUES (1001, '1001', '库存现金', 1, 0, '', ''),
 (1002, '1002', '银行存款', 0, 1, '工商银行', '6222000011110001'), (1122, '1122', '应收账款', 0, 0, '', ''), (2202, '2202', '应付账款', 0, 0, '', '');
INSERT INTO t_ExchangeRate (FID, FName) VALUES (1, '公司汇率');
INSERT INTO ICClassTableInfo (FClassTypeID, FKey, FScale) VALUES
 (1000000, 'FExchangeRate', 4), (1000002, 'FExchangeRate', 4), (1000021, 'FExchangeRate', 4), (1000500, 'FExchangeRate', 4), (1000501, 'FExchangeRate', 4), (1000520, 'FExchangeRate', 4),
 (1000003, 'FExchangeRate', 4), (1000004, 'FExchangeRate', 4), (1000022, 'FExchangeRate', 4), (1000502, 'FExchangeRate', 4), (1000503, 'FExchangeRate', 4), (1000521, 'FExchangeRate', 4), (1007140, 'FExchangeRate', 4);
INSERT INTO t_SmsServices (FServiceID, FServiceCode, FServiceType) VALUES (1, 'ARRECON', 1);

-- Business rows of the current period (December 2026): two customers (101, 102) and two suppliers (201, 202), in RMB (1)
-- and USD (1000), with lines overdue at the start of the period.
INSERT INTO t_MeasureUnit (FItemID, FMeasureUnitID, FNumber, FName, FCoefficient) VALUES (1, 1, 'T', '台', 1);
INSERT INTO t_ICItem (FItemID, FNumber, FShortNumber, FName, FModel, FUnitID, FSaleUnitID, FStoreUnitID, FCUUnitID, FSecUnitID, FTaxRate, FPriceDecimal, FQtyDecimal) VALUES
 (501, 'M01', 'M01', '办公电脑', 'PC-01', 1, 1, 0, 0, 0, 13, 2, 0), (502, 'M02', 'M02', '激光打印机', 'PR-02', 1, 1, 0, 0, 0, 13, 2, 0);
INSERT INTO t_Stock (FItemID, FNumber, FName, FIncludeAccounting) VALUES (601, 'CK01', '成品仓', 1);
INSERT INTO t_SubMessage (FInterID, FID, FName, FTypeID, FDeleted) VALUES (101, 'FS01', '赊销', 101, 0), (252, 'CG01', '赊购', 162, 0), (14036, 'JH01', 'MTS计划模式', 22, 0);
INSERT INTO t_PayColCondition (FID, FName) VALUES (1, '月结30天');
INSERT INTO t_PayColConditionEntry (FID, FName) VALUES (1, '月结30天');
-- Sales invoices (1000000 ordinary, 1000002 VAT), an other receivable bill in USD and an opening balance, with their
-- receivable plan lines; the first plan line of 1001 and the opening balance are overdue.
INSERT INTO ICSale (FInterID, FBillNo, FClassTypeID, FTranType, FDate, FFincDate, FCustID, FItemClassID, FCurrencyID, FExchangeRate, FExchangeRateType,
 FDeptID, FEmpID, FBillerID, FCheckerID, FPosterID, FCussentAcctID, FPayCondition, FSettleID, FSaleStyle, FArApStatus, FSubSystemID, FCancellation,
 FROB, FStatus, FJSBillNo, FCompactNo, FNote, FIsInitInv) VALUES
 (1001, 'XSFP000001', 1000000, 80, '2026-11-05', '2026-11-05', 101, 1, 1, 1, 1, 301, 401, 16394, 16394, 0, 1122, 1, 2, 101, 1, 0, 0, 1, 1, '12345678', 'HT-2026-011', '', 0),
 (1002, 'XSFP000002', 1000002, 86, '2026-12-02', '2026-12-02', 102, 1, 1, 1, 1, 301, 402, 16394, 16394, 0, 1122, 1, 2, 101, 1, 0, 0, 1, 1, '', 'HT-2026-015', '', 1);
INSERT INTO ICSaleEntry (FInterID, FEntryID, FDetailID, FItemID, FUnitID, FQty, FAuxQty, FPrice, FAuxPrice, FAmount, FTaxRate, FTaxAmount, FAllAmount,
 FRemainAmountFor, FAmountFor_Commit, FLinkCheckAmountFor, FRemainAmount, FAmount_Commit, FLinkCheckAmount, FSourceBillNo, FAllHookQTY) VALUES
 (1001, 1, 10011, 501, 1, 10, 10, 5000, 5000, 50000, 13, 6500, 56500, 56500, 0, 0, 56500, 0, 0, 'XOUT000001', 0),
 (1002, 1, 10021, 502, 1, 5, 5, 2000, 2000, 10000, 13, 1300, 11300, 11300, 0, 0, 11300, 0, 0, 'SEORD000002', 0);
INSERT INTO t_rp_contact (FType, FInvoiceID) VALUES (3, 1001), (3, 1002);
INSERT INTO t_RP_ARPBill (FBillID, FNumber, FClassTypeID, FRP, FStatus, FSubSystemID, FCustomer, FItemClassID, FCurrencyID, FExchangeRate, FExchangeRateType,
 FDepartment, FEmployee, FPreparer, FChecker, FAccountID, FPayCondition, FDate, FFincDate, FContractNo, FExplanation) VALUES
 (2001, 'QTYS000001', 1000021, 1, 1, 0, 102, 1, 1000, 7.1, 1, 301, 402, 16394, 16394, 1122, 1, '2026-12-01', '2026-12-01', '', '技术服务费'),
 (2002, 'QTYF000001', 1000022, 0, 1, 0, 202, 8, 1000, 7.1, 1, 302, 402, 16394, 16394, 2202, 1, '2026-12-04', '2026-12-04', '', '进口运费');
INSERT INTO t_rp_arpbillEntry (FBillID, FEntryID, FDetailID, FRemainAmountFor, FAmountFor_Commit, FLinkCheckAmountFor, FRemainAmount, FAmount_Commit, FLinkCheckAmount) VALUES
 (2001, 1, 20011, 2000, 0, 0, 14200, 0, 0), (2002, 1, 20021, 500, 0, 0, 3550, 0, 0);
INSERT INTO t_rp_BegData (FInterID, FBillNo, FClassTypeID, FCheckStatus, FSubSystemID, FComID, FItemClassID, FCurrencyID, FExchangeRate, FExchangeRateType,
 FDepID, FEmpID, FBillerID, FAccountID, FPayCondition, FDate, FFincDate, FJSBillNo, FContractNo, FExplanation, FLockBill) VALUES
 (3001, 'QCYS000001', 1000500, 0, 0, 101, 1, 1, 1, 1, 301, 401, 16394, 1122, 1, '2026-09-30', '2026-09-30', '', '', '期初应收', 0),
 (3002, 'QCYF000001', 1000502, 0, 0, 201, 8, 1, 1, 1, 302, 402, 16394, 2202, 1, '2026-09-30', '2026-09-30', '', '', '期初应付', 0);
INSERT INTO t_rp_BegDataEntry (FInterID, FEntryID, FDetailID, FRemainAmountFor, FAmountFor_Commit, FLinkCheckAmountFor, FRemainAmount, FAmount_Commit, FLinkCheckAmount) VALUES
 (3001, 1, 30011, 8000, 0, 0, 8000, 0, 0), (3002, 1, 30021, 4000, 0, 0, 4000, 0, 0);
INSERT INTO t_RP_Plan_Ar (FDetailID, FInterID, FEntryID, FBillID, FIsInit, FDate, FAmount, FAmountFor, FRemainAmount, FRemainAmountFor) VALUES
 (1, 1001, 1, 0, 0, '2026-11-20', 28250, 28250, 28250, 28250),
 (2, 1001, 1, 0, 0, '2026-12-28', 28250, 28250, 28250, 28250),
 (3, 1002, 1, 0, 0, '2027-01-10', 11300, 11300, 11300, 11300),
 (4, 0, 1, 2001, 0, '2026-12-20', 14200, 2000, 14200, 2000),
 (5, 3001, 1, 0, 1, '2026-10-31', 8000, 8000, 8000, 8000);
-- Purchase invoices (1000003 ordinary, 1000004 VAT), the other payable bill and the opening payable, with their payable plan lines.
INSERT INTO ICPurchase (FInterID, FBillNo, FClassTypeID, FTranType, FDate, FFincDate, FSupplyID, FItemClassID, FCurrencyID, FExchangeRate, FExchangeRateType,
 FDeptID, FEmpID, FBillerID, FCheckerID, FPosterID, FCussentAcctID, FPayCondition, FPOStyle, FArApStatus, FCancellation, FLockBill, FJSBillNo, FCompactNo, FNote) VALUES
 (5001, 'CGFP000001', 1000003, 75, '2026-11-25', '2026-11-25', 201, 8, 1, 1, 1, 302, 402, 16394, 16394, 0, 2202, 1, 252, 1, 0, 0, '', 'CG-2026-021', ''),
 (5002, 'CGFP000002', 1000004, 76, '2026-12-05', '2026-12-05', 202, 8, 1, 1, 1, 302, 402, 16394, 16394, 0, 2202, 1, 252, 1, 0, 0, '', 'CG-2026-025', '');
INSERT INTO ICPurchaseEntry (FInterID, FEntryID, FDetailID, FItemID, FQty, FPrice, FAmount, FTaxRate, FTaxAmount, FAllAmount,
 FRemainAmountFor, FAmountFor_Commit, FLinkCheckAmountFor, FRemainAmount, FAmount_Commit, FLinkCheckAmount, FSourceBillNo, FAllHookQTY) VALUES
 (5001, 1, 50011, 501, 8, 3750, 30000, 13, 3900, 33900, 33900, 0, 0, 33900, 0, 0, 'WIN000001', 0),
 (5002, 1, 50021, 502, 5, 1000, 5000, 13, 650, 5650, 5650, 0, 0, 5650, 0, 0, 'POORD000002', 0);
INSERT INTO t_RP_Plan_Ap (FDetailID, FInterID, FEntryID, FBillID, FIsInit, FDate, FAmount, FAmountFor, FRemainAmount, FRemainAmountFor) VALUES
 (11, 5001, 1, 0, 0, '2026-12-10', 33900, 33900, 33900, 33900),
 (12, 5002, 1, 0, 0, '2027-01-05', 5650, 5650, 5650, 5650),
 (13, 0, 1, 2002, 0, '2026-12-25', 3550, 500, 3550, 500),
 (14, 3002, 1, 0, 1, '2026-11-15', 4000, 4000, 4000, 4000);
-- Two payment applications (1000040) against 5001, unpaid: 10000 in RMB and 1000 in USD; an unposted receipt (cash
-- 1006004) of 5000.
INSERT INTO t_RP_NewReceiveBill (FBillID, FNumber, FClassTypeID, FClassTypeID_cn, FDate, FCustomer, FCurrencyID, FExchangeRate, FPayType, FRPBank, FBankAcct,
 FBankAcctName, FExplanation, FAmount_CN, FAmountFor_CN, FAccountingStatus) VALUES
 (6001, 'FKSQ000001', 1000040, 0, '2026-12-11', 201, 1, 1, 0, '工商银行', '6222000011112222', '南方材料有限公司', '首付款', 0, 0, 1),
 (6002, 'XJSK000001', 0, 1006004, '2026-12-12', 101, 1, 1, 0, '', '', '', '现金收款', 5000, 5000, 0),
 (6003, 'FKSQ000002', 1000040, 0, '2026-12-12', 201, 1000, 7.1, 0, '中国银行', '6216000033334444', '南方材料有限公司', '进口配件款', 0, 0, 1);
INSERT INTO t_RP_NewReceiveBillEntry (FBillID, FEntryID, FID_SRC, FClassID_SRC, FAmountFor, FAmount, FCheckAmountFor, FCheckAmount) VALUES
 (6001, 1, 5001, 1000003, 10000, 10000, 0, 0), (6003, 1, 5001, 1000003, 1000, 7100, 0, 0);
-- Sales outbound (21) and purchase inbound (1) bills for the reconciliation platforms and the forecast; 4001 and 4101
-- are invoiced by 1001 and 5001, 4002 and 4102 not yet.
INSERT INTO ICStockBill (FInterID, FBillNo, FTranType, FDate, FSettleDate, FSupplyID, FDeptID, FEmpID, FBillerID, FCheckerID, FCheckDate, FCancellation, FCurrencyID,
 FROB, FStatus, FHookStatus, FSaleStyle, FPOStyle, FPOMode, FMarketingStyle, FOrgBillInterID, FPayCondition, FExplanation, FPOOrdBillNo, FVchInterID) VALUES
 (4001, 'XOUT000001', 21, '2026-12-03', '2026-12-18', 101, 301, 401, 16394, 16394, '2026-12-03', 0, 1, 1, 1, 0, 101, 0, 0, 0, 0, 1, '', '', 0),
 (4002, 'XOUT000002', 21, '2026-12-08', '2026-12-30', 102, 301, 402, 16394, 16394, '2026-12-08', 0, 1, 1, 1, 0, 101, 0, 0, 0, 0, 1, '', '', 0),
 (4101, 'WIN000001', 1, '2026-12-02', '2026-12-16', 201, 302, 402, 16394, 16394, '2026-12-02', 0, 1, 1, 1, 0, 0, 252, 0, 0, 0, 1, '', 'POORD000001', 0),
 (4102, 'WIN000002', 1, '2026-12-06', '2027-01-06', 202, 302, 402, 16394, 16394, '2026-12-06', 0, 1, 1, 1, 0, 0, 252, 0, 0, 0, 1, '', 'POORD000002', 0);
INSERT INTO ICStockBillEntry (FInterID, FEntryID, FDetailID, FItemID, FUnitID, FDCStockID, FDCSPID, FAuxPropID, FPlanMode, FIsVMI, FEntrySupply, FChkPassItem,
 Fauxqty, FQty, FAuxQtyMust, FQtyMust, Fauxprice, Famount, FConsignPrice, FConsignAmount, FPurchasePrice, FPurchaseAmount, FTaxRate, FTaxAmount,
 FAuxQtyInvoice, FQtyInvoice, FAllHookQTY, FCurrentHookQTY, FOrderBillNo, FContractBillNo, FSourceBillNo, FSourceTranType, FBatchNo, FNote) VALUES
 (4001, 1, 40011, 501, 1, 601, 0, 0, 14036, 0, 0, 0, 10, 10, 10, 10, 4425, 44250, 5650, 56500, 0, 0, 13, 6500, 10, 10, 0, 0, 'SEORD000001', 'HT-2026-011', 'SEORD000001', 81, '', ''),
 (4002, 1, 40021, 502, 1, 601, 0, 0, 14036, 0, 0, 0, 5, 5, 5, 5, 1770, 8850, 2260, 11300, 0, 0, 13, 1300, 0, 0, 0, 0, 'SEORD000002', 'HT-2026-015', 'SEORD000002', 81, '', ''),
 (4101, 1, 41011, 501, 1, 601, 0, 0, 14036, 0, 0, 0, 8, 8, 8, 8, 3750, 30000, 0, 0, 4237.5, 33900, 13, 3900, 8, 8, 0, 0, 'POORD000001', 'CG-2026-021', 'POORD000001', 71, '', ''),
 (4102, 1, 41021, 502, 1, 601, 0, 0, 14036, 0, 0, 0, 5, 5, 5, 5, 1000, 5000, 0, 0, 1130, 5650, 13, 650, 0, 0, 0, 0, 'POORD000002', 'CG-2026-025', 'POORD000002', 71, '', '');
INSERT INTO ICTransactionType (FID, FName) VALUES (71, '采购订单'), (81, '销售订单');
INSERT INTO v_ICTransType (FID, FName) VALUES (71, '采购订单'), (81, '销售订单');
-- Cash and bank balances of the period (the forecast's current funds).
INSERT INTO t_Balance (FAccountID, FYear, FPeriod, FCurrencyID, FEndBalanceFor, FEndBalance) VALUES
 (1001, 2026, 12, 1, 20000, 20000), (1002, 2026, 12, 1, 150000, 150000), (1002, 2026, 12, 1000, 10000, 71000);
-- Ageing alarm colours: not yet due (FExpire 0) and overdue (FExpire 1), for receivables (R) and payables (P).
INSERT INTO t_ar_scalarmsetting (FRP, FGroupName, FDays, FColor, FExpire) VALUES
 ('R', '1-30天', 30, -128, 0), ('R', '1-30天', 30, -16181, 1), ('R', '31-60天', 60, -32640, 1),
 ('P', '1-30天', 30, -128, 0), ('P', '1-30天', 30, -16181, 1), ('P', '31-60天', 60, -32640, 1);
-- Tax invoicing: a paper ordinary invoice issued last month for 4 of the 10 computers of 1001 (7001, the original of a red
-- invoice), the issue log of it, and a pending electronic invoice request of 1002 (a serial without number yet).
INSERT INTO ICSaleReal (FID, FBillNo, FJSBillNo, FDate, FBillType, FInvoiceType, FInvoiceStatus, FROB, FIsMakeRed, FSrcBlueID, FPrintStatus,
 FInvRowsType, FSellerAddrAndTel, FPayee, FReviewer, FInvoicedby, FInvElecSerNumber, FJson) VALUES
 (7001, '044001900111', '12345678', '2026-11-06', '1000000', '纸质发票', 1, 0, 0, 0, 1, '0', '上海市浦东新区 021-50000000', '王芳', '李娜', 'administrator', '',
 '{"FClassTypeID":1000000,"InvoiceType":"1","FInvRowType":"0","FAmount":"20000.00","FAmountIncludeTax":"22600.00","FAuxPrice":"5000","FPrice":"5650"}');
INSERT INTO ICSaleRealEntry (FID, FEntryID, FInvRowsType, FTaxServicesName, FOpInvModel, FOpInvUnit, FOpInvQty, FOpInvPrice, FOpInvAmount, FOpInvTaxRate,
 FOpInvTaxAmount, FJson) VALUES
 (7001, 1, '0', '办公电脑', 'PC-01', '台', 4, 5000, 20000, 13, 2600,
 '{"FClassTypeID":1000000,"InvoiceType":"1","FInvRowType":"0","FAmount":"20000.00","FAmountIncludeTax":"22600.00","FAuxPrice":"5000","FPrice":"5650"}');
INSERT INTO ICSaleRealEntry2 (FID, FEntryID, FID_SRC, FEntryID_SRC, FQty) VALUES (7001, 1, 1001, 1, 4);
INSERT INTO t_BilllogEntry (FClassTypeID, FBillType, FInvoiceType, FInvoiceCode, FInvoiceNo, FBillID, FUserName, FMakeInvTime, FOperType, FSerNumber,
 FInvoiceTime, FTax, FSum, FSumTax, FEleURL) VALUES
 ('1000070', '1000000', '0', '044001900111', '12345678', '1001', 'administrator', '2026-11-06 10:30:00', 0, '', '2026-11-06', 2600, 20000, 22600, ''),
 ('1000070', '1000002', '51', '', '', '1002', 'administrator', '2026-12-10 15:20:00', 0, 'KP20261210000001', '', 0, 0, 0, '');
-- Received purchase invoices of the suppliers: one matched to CGFP000001 and ticked, one not yet ticked.
INSERT INTO t_RecvInvoice (FID, FInvoiceCode, FInvoiceNo, FInvoiceDate, FInvoiceType, FInvoiceStatus, FSellerName, FSellerTaxCode, FAmount, FTaxAmount,
 FTotalAmount, FCheckCode, FTickStatus, FAuthStatus, FArriveStatus, FRefundStatus, FDtlStatus, FMatchBillID, FTaxBelong) VALUES
 (1, '3100201130', '00456789', '2026-11-25', '01', '0', '南方材料有限公司', '91310000000000001A', 30000, 3900, 33900, '', 1, 0, 1, 0, 1, 5001, ''),
 (2, '5100201130', '00567890', '2026-12-05', '04', '0', '西部配件有限公司', '91510000000000002B', 5000, 650, 5650, '12345678901234567890', 0, 0, 0, 0, 0, 0, '');
INSERT INTO t_RecvInvoiceEntry (FID, FEntryID, FItemName, FModel, FUnit, FQty, FPrice, FAmount, FTaxRate, FTaxAmount) VALUES
 (1, 1, '办公电脑', 'PC-01', '台', 8, 3750, 30000, 0.13, 3900);

