namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
    partial class frmPayApplyBill
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPayApplyBill));
            this.panel1 = new System.Windows.Forms.Panel();
            this.txtCurrency = new System.Windows.Forms.TextBox();
            this.lblCurrency = new System.Windows.Forms.Label();
            this.txtPayAmountForHide = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.txtItem = new System.Windows.Forms.TextBox();
            this.lblItem = new System.Windows.Forms.Label();
            this.txtType = new System.Windows.Forms.TextBox();
            this.lblType = new System.Windows.Forms.Label();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.txtHeJi = new System.Windows.Forms.TextBox();
            this.txtPayAmountForAll = new System.Windows.Forms.TextBox();
            this.txtRemainForAll = new System.Windows.Forms.TextBox();
            this.txtAmountForAll = new System.Windows.Forms.TextBox();
            this.txtA = new System.Windows.Forms.TextBox();
            this.dgvApplyBill = new System.Windows.Forms.DataGridView();
            this.colEntryID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBillID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FID_SRC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FEntryID_SRC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FClassID_SRC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSelect = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.colApplyBillNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colApplyDate = new K3TreeGridView.K3TreeGridDateTimeColumn();
            this.colAmountFor = new K3TreeGridView.K3TreeGridFloatColumn();
            this.colAmount = new K3TreeGridView.K3TreeGridFloatColumn();
            this.colRemainAmountFor = new K3TreeGridView.K3TreeGridFloatColumn();
            this.colPayAmountFor = new K3TreeGridView.K3TreeGridFloatColumn();
            this.colPayAmount = new K3TreeGridView.K3TreeGridFloatColumn();
            this.colPayType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBankName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBackAcct = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colBankAcctName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colExplanation = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colFExchangerate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colCurrencyID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvApplyBill)).BeginInit();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.txtCurrency);
            this.panel1.Controls.Add(this.lblCurrency);
            this.panel1.Controls.Add(this.txtPayAmountForHide);
            this.panel1.Controls.Add(this.label4);
            this.panel1.Controls.Add(this.txtItem);
            this.panel1.Controls.Add(this.lblItem);
            this.panel1.Controls.Add(this.txtType);
            this.panel1.Controls.Add(this.lblType);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(1024, 76);
            this.panel1.TabIndex = 5;
            // 
            // txtCurrency
            // 
            this.txtCurrency.Location = new System.Drawing.Point(381, 44);
            this.txtCurrency.Name = "txtCurrency";
            this.txtCurrency.ReadOnly = true;
            this.txtCurrency.Size = new System.Drawing.Size(126, 21);
            this.txtCurrency.TabIndex = 14;
            this.txtCurrency.TabStop = false;
            // 
            // lblCurrency
            // 
            this.lblCurrency.AutoSize = true;
            this.lblCurrency.Location = new System.Drawing.Point(319, 46);
            this.lblCurrency.Name = "lblCurrency";
            this.lblCurrency.Size = new System.Drawing.Size(41, 12);
            this.lblCurrency.TabIndex = 6;
            this.lblCurrency.Text = "币别：";
            // 
            // txtPayAmountForHide
            // 
            this.txtPayAmountForHide.Location = new System.Drawing.Point(750, 19);
            this.txtPayAmountForHide.Name = "txtPayAmountForHide";
            this.txtPayAmountForHide.Size = new System.Drawing.Size(126, 21);
            this.txtPayAmountForHide.TabIndex = 12;
            this.txtPayAmountForHide.TabStop = false;
            this.txtPayAmountForHide.Visible = false;
            this.txtPayAmountForHide.TextChanged += new System.EventHandler(this.txtPayAmountFor_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(640, 21);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(89, 12);
            this.label4.TabIndex = 4;
            this.label4.Text = "本次付款金额：";
            this.label4.Visible = false;
            // 
            // txtItem
            // 
            this.txtItem.Location = new System.Drawing.Point(125, 44);
            this.txtItem.Name = "txtItem";
            this.txtItem.ReadOnly = true;
            this.txtItem.Size = new System.Drawing.Size(126, 21);
            this.txtItem.TabIndex = 13;
            this.txtItem.TabStop = false;
            // 
            // lblItem
            // 
            this.lblItem.AutoSize = true;
            this.lblItem.Location = new System.Drawing.Point(33, 46);
            this.lblItem.Name = "lblItem";
            this.lblItem.Size = new System.Drawing.Size(65, 12);
            this.lblItem.TabIndex = 2;
            this.lblItem.Text = "核算项目：";
            // 
            // txtType
            // 
            this.txtType.Location = new System.Drawing.Point(125, 15);
            this.txtType.Name = "txtType";
            this.txtType.ReadOnly = true;
            this.txtType.Size = new System.Drawing.Size(126, 21);
            this.txtType.TabIndex = 11;
            this.txtType.TabStop = false;
            // 
            // lblType
            // 
            this.lblType.AutoSize = true;
            this.lblType.Location = new System.Drawing.Point(9, 17);
            this.lblType.Name = "lblType";
            this.lblType.Size = new System.Drawing.Size(89, 12);
            this.lblType.TabIndex = 0;
            this.lblType.Text = "核算项目类别：";
            // 
            // btnOK
            // 
            this.btnOK.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOK.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnOK.Location = new System.Drawing.Point(728, 397);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 28);
            this.btnOK.TabIndex = 8;
            this.btnOK.Text = "确定";
            this.btnOK.UseVisualStyleBackColor = false;
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnExit.Location = new System.Drawing.Point(832, 397);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 28);
            this.btnExit.TabIndex = 9;
            this.btnExit.Text = "取消";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel3);
            this.panel2.Controls.Add(this.dgvApplyBill);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(0, 76);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(1024, 311);
            this.panel2.TabIndex = 10;
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.txtHeJi);
            this.panel3.Controls.Add(this.txtPayAmountForAll);
            this.panel3.Controls.Add(this.txtRemainForAll);
            this.panel3.Controls.Add(this.txtAmountForAll);
            this.panel3.Controls.Add(this.txtA);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel3.Location = new System.Drawing.Point(0, 284);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(1024, 27);
            this.panel3.TabIndex = 1;
            // 
            // txtHeJi
            // 
            this.txtHeJi.BackColor = System.Drawing.SystemColors.Window;
            this.txtHeJi.Location = new System.Drawing.Point(2, 1);
            this.txtHeJi.Name = "txtHeJi";
            this.txtHeJi.ReadOnly = true;
            this.txtHeJi.Size = new System.Drawing.Size(149, 21);
            this.txtHeJi.TabIndex = 15;
            this.txtHeJi.TabStop = false;
            this.txtHeJi.Text = "合计 ";
            this.txtHeJi.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // txtPayAmountForAll
            // 
            this.txtPayAmountForAll.BackColor = System.Drawing.SystemColors.Window;
            this.txtPayAmountForAll.Location = new System.Drawing.Point(437, 1);
            this.txtPayAmountForAll.Name = "txtPayAmountForAll";
            this.txtPayAmountForAll.ReadOnly = true;
            this.txtPayAmountForAll.Size = new System.Drawing.Size(108, 21);
            this.txtPayAmountForAll.TabIndex = 12;
            this.txtPayAmountForAll.TabStop = false;
            // 
            // txtRemainForAll
            // 
            this.txtRemainForAll.BackColor = System.Drawing.SystemColors.Window;
            this.txtRemainForAll.Location = new System.Drawing.Point(337, 1);
            this.txtRemainForAll.Name = "txtRemainForAll";
            this.txtRemainForAll.ReadOnly = true;
            this.txtRemainForAll.Size = new System.Drawing.Size(101, 21);
            this.txtRemainForAll.TabIndex = 11;
            this.txtRemainForAll.TabStop = false;
            // 
            // txtAmountForAll
            // 
            this.txtAmountForAll.BackColor = System.Drawing.SystemColors.Window;
            this.txtAmountForAll.Location = new System.Drawing.Point(241, 1);
            this.txtAmountForAll.Name = "txtAmountForAll";
            this.txtAmountForAll.ReadOnly = true;
            this.txtAmountForAll.Size = new System.Drawing.Size(97, 21);
            this.txtAmountForAll.TabIndex = 10;
            this.txtAmountForAll.TabStop = false;
            this.txtAmountForAll.Text = "0";
            // 
            // txtA
            // 
            this.txtA.BackColor = System.Drawing.SystemColors.Window;
            this.txtA.Location = new System.Drawing.Point(150, 1);
            this.txtA.Name = "txtA";
            this.txtA.ReadOnly = true;
            this.txtA.Size = new System.Drawing.Size(92, 21);
            this.txtA.TabIndex = 8;
            this.txtA.TabStop = false;
            // 
            // dgvApplyBill
            // 
            this.dgvApplyBill.AllowUserToAddRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvApplyBill.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvApplyBill.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvApplyBill.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colEntryID,
            this.colBillID,
            this.FID_SRC,
            this.FEntryID_SRC,
            this.FClassID_SRC,
            this.colSelect,
            this.colApplyBillNo,
            this.colApplyDate,
            this.colAmountFor,
            this.colAmount,
            this.colRemainAmountFor,
            this.colPayAmountFor,
            this.colPayAmount,
            this.colPayType,
            this.colBankName,
            this.colBackAcct,
            this.colBankAcctName,
            this.colExplanation,
            this.colFExchangerate,
            this.colCurrencyID});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvApplyBill.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgvApplyBill.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvApplyBill.Location = new System.Drawing.Point(0, 0);
            this.dgvApplyBill.Name = "dgvApplyBill";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.GradientInactiveCaption;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvApplyBill.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgvApplyBill.RowHeadersVisible = false;
            this.dgvApplyBill.RowTemplate.Height = 23;
            this.dgvApplyBill.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dgvApplyBill.Size = new System.Drawing.Size(1024, 311);
            this.dgvApplyBill.TabIndex = 1;
            this.dgvApplyBill.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvApplyBill_CellEndEdit);
            this.dgvApplyBill.CellMouseUp += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvApplyBill_CellMouseUp);
            // 
            // colEntryID
            // 
            this.colEntryID.HeaderText = "申请单分录id";
            this.colEntryID.Name = "colEntryID";
            this.colEntryID.Visible = false;
            // 
            // colBillID
            // 
            this.colBillID.HeaderText = "申请单id";
            this.colBillID.Name = "colBillID";
            this.colBillID.Visible = false;
            // 
            // FID_SRC
            // 
            this.FID_SRC.HeaderText = "应收单id";
            this.FID_SRC.Name = "FID_SRC";
            this.FID_SRC.Visible = false;
            // 
            // FEntryID_SRC
            // 
            this.FEntryID_SRC.HeaderText = "应收单detailid";
            this.FEntryID_SRC.Name = "FEntryID_SRC";
            this.FEntryID_SRC.Visible = false;
            // 
            // FClassID_SRC
            // 
            this.FClassID_SRC.HeaderText = "应收单classid";
            this.FClassID_SRC.Name = "FClassID_SRC";
            this.FClassID_SRC.Visible = false;
            // 
            // colSelect
            // 
            this.colSelect.HeaderText = "选择";
            this.colSelect.Name = "colSelect";
            this.colSelect.Width = 40;
            // 
            // colApplyBillNo
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colApplyBillNo.DefaultCellStyle = dataGridViewCellStyle4;
            this.colApplyBillNo.HeaderText = "付款申请单号";
            this.colApplyBillNo.Name = "colApplyBillNo";
            this.colApplyBillNo.ReadOnly = true;
            this.colApplyBillNo.Width = 110;
            // 
            // colApplyDate
            // 
            this.colApplyDate.CalendarFont = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.colApplyDate.CalendarForeColor = System.Drawing.SystemColors.ControlText;
            this.colApplyDate.CalendarMonthBackground = System.Drawing.SystemColors.Window;
            this.colApplyDate.CalendarTitleBackColor = System.Drawing.SystemColors.ActiveCaption;
            this.colApplyDate.CalendarTitleForeColor = System.Drawing.SystemColors.ActiveCaptionText;
            this.colApplyDate.CalendarTrailingForeColor = System.Drawing.SystemColors.GrayText;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            dataGridViewCellStyle5.Format = "yyyy-MM-dd";
            this.colApplyDate.DefaultCellStyle = dataGridViewCellStyle5;
            this.colApplyDate.HeaderText = "申请日期";
            this.colApplyDate.MaxDate = new System.DateTime(9998, 12, 31, 0, 0, 0, 0);
            this.colApplyDate.MinDate = new System.DateTime(1753, 1, 1, 0, 0, 0, 0);
            this.colApplyDate.Name = "colApplyDate";
            this.colApplyDate.ReadOnly = true;
            this.colApplyDate.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colApplyDate.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colApplyDate.Width = 90;
            // 
            // colAmountFor
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colAmountFor.DefaultCellStyle = dataGridViewCellStyle6;
            this.colAmountFor.HeaderText = "金额";
            this.colAmountFor.MaxValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.colAmountFor.MinValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            -2147483648});
            this.colAmountFor.Name = "colAmountFor";
            this.colAmountFor.ReadOnly = true;
            this.colAmountFor.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colAmountFor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colAmountFor.Width = 90;
            // 
            // colAmount
            // 
            this.colAmount.HeaderText = "金额本位币";
            this.colAmount.MaxValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.colAmount.MinValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            -2147483648});
            this.colAmount.Name = "colAmount";
            this.colAmount.ReadOnly = true;
            this.colAmount.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colAmount.Visible = false;
            this.colAmount.Width = 90;
            // 
            // colRemainAmountFor
            // 
            this.colRemainAmountFor.HeaderText = "余额";
            this.colRemainAmountFor.MaxValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.colRemainAmountFor.MinValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            -2147483648});
            this.colRemainAmountFor.Name = "colRemainAmountFor";
            this.colRemainAmountFor.ReadOnly = true;
            this.colRemainAmountFor.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colRemainAmountFor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colRemainAmountFor.Width = 90;
            // 
            // colPayAmountFor
            // 
            this.colPayAmountFor.HeaderText = "本次付款金额";
            this.colPayAmountFor.MaxValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.colPayAmountFor.MinValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            -2147483648});
            this.colPayAmountFor.Name = "colPayAmountFor";
            this.colPayAmountFor.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPayAmountFor.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPayAmountFor.Width = 110;
            // 
            // colPayAmount
            // 
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colPayAmount.DefaultCellStyle = dataGridViewCellStyle7;
            this.colPayAmount.HeaderText = "本次付款金额本位币";
            this.colPayAmount.MaxValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            0});
            this.colPayAmount.MinValue = new decimal(new int[] {
            -1530494977,
            232830,
            0,
            -2147483648});
            this.colPayAmount.Name = "colPayAmount";
            this.colPayAmount.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colPayAmount.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.colPayAmount.Visible = false;
            this.colPayAmount.Width = 110;
            // 
            // colPayType
            // 
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colPayType.DefaultCellStyle = dataGridViewCellStyle8;
            this.colPayType.HeaderText = "付款类型";
            this.colPayType.Name = "colPayType";
            this.colPayType.ReadOnly = true;
            this.colPayType.Width = 80;
            // 
            // colBankName
            // 
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colBankName.DefaultCellStyle = dataGridViewCellStyle9;
            this.colBankName.HeaderText = "核算项目开户银行";
            this.colBankName.Name = "colBankName";
            this.colBankName.ReadOnly = true;
            this.colBankName.Width = 110;
            // 
            // colBackAcct
            // 
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colBackAcct.DefaultCellStyle = dataGridViewCellStyle10;
            this.colBackAcct.HeaderText = "核算项目银行账号";
            this.colBackAcct.Name = "colBackAcct";
            this.colBackAcct.ReadOnly = true;
            this.colBackAcct.Width = 110;
            // 
            // colBankAcctName
            // 
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colBankAcctName.DefaultCellStyle = dataGridViewCellStyle11;
            this.colBankAcctName.HeaderText = "核算项目户名";
            this.colBankAcctName.Name = "colBankAcctName";
            this.colBankAcctName.ReadOnly = true;
            this.colBankAcctName.Width = 110;
            // 
            // colExplanation
            // 
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colExplanation.DefaultCellStyle = dataGridViewCellStyle12;
            this.colExplanation.HeaderText = "付款理由";
            this.colExplanation.Name = "colExplanation";
            this.colExplanation.ReadOnly = true;
            this.colExplanation.Width = 110;
            // 
            // colFExchangerate
            // 
            this.colFExchangerate.HeaderText = "汇率";
            this.colFExchangerate.Name = "colFExchangerate";
            this.colFExchangerate.Visible = false;
            // 
            // colCurrencyID
            // 
            this.colCurrencyID.HeaderText = "币别ID";
            this.colCurrencyID.Name = "colCurrencyID";
            this.colCurrencyID.Visible = false;
            // 
            // frmPayApplyBill
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1024, 441);
            this.Controls.Add(this.panel2);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnExit);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPayApplyBill";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "付款申请单";
            this.Load += new System.EventHandler(this.frmPayApplyBill_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvApplyBill)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.TextBox txtCurrency;
        private System.Windows.Forms.Label lblCurrency;
        private System.Windows.Forms.TextBox txtPayAmountForHide;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.TextBox txtItem;
        private System.Windows.Forms.Label lblItem;
        private System.Windows.Forms.TextBox txtType;
        private System.Windows.Forms.Label lblType;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnExit;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.TextBox txtHeJi;
        private System.Windows.Forms.TextBox txtPayAmountForAll;
        private System.Windows.Forms.TextBox txtRemainForAll;
        private System.Windows.Forms.TextBox txtAmountForAll;
        private System.Windows.Forms.TextBox txtA;
        private System.Windows.Forms.DataGridView dgvApplyBill;
        private System.Windows.Forms.DataGridViewTextBoxColumn colEntryID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBillID;
        private System.Windows.Forms.DataGridViewTextBoxColumn FID_SRC;
        private System.Windows.Forms.DataGridViewTextBoxColumn FEntryID_SRC;
        private System.Windows.Forms.DataGridViewTextBoxColumn FClassID_SRC;
        private System.Windows.Forms.DataGridViewCheckBoxColumn colSelect;
        private System.Windows.Forms.DataGridViewTextBoxColumn colApplyBillNo;
        private K3TreeGridView.K3TreeGridDateTimeColumn colApplyDate;
        private K3TreeGridView.K3TreeGridFloatColumn colAmountFor;
        private K3TreeGridView.K3TreeGridFloatColumn colAmount;
        private K3TreeGridView.K3TreeGridFloatColumn colRemainAmountFor;
        private K3TreeGridView.K3TreeGridFloatColumn colPayAmountFor;
        private K3TreeGridView.K3TreeGridFloatColumn colPayAmount;
        private System.Windows.Forms.DataGridViewTextBoxColumn colPayType;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBankName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBackAcct;
        private System.Windows.Forms.DataGridViewTextBoxColumn colBankAcctName;
        private System.Windows.Forms.DataGridViewTextBoxColumn colExplanation;
        private System.Windows.Forms.DataGridViewTextBoxColumn colFExchangerate;
        private System.Windows.Forms.DataGridViewTextBoxColumn colCurrencyID;
    }
}
