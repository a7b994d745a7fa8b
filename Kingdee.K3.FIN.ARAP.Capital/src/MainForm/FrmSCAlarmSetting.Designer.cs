using System.Drawing;
using System.Windows.Forms;
using System;
using Kingdee.K3.COMMON.Utils;
namespace Kingdee.K3.FIN.ARAP.Capital.MainForm
{
	partial class FrmSCAlarmSetting
	{
		/// <summary>
		/// 必需的设计器变量。
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		public string strRP = "R";
		Color colorDefaultSelected = Color.FromArgb(198, 231, 255);
		int intColorWei1;
		/// <summary>
		/// 清理所有正在使用的资源。
		/// </summary>
		/// <param name="disposing">如果应释放托管资源，为 true；否则为 false。</param>
		protected override void Dispose( bool disposing )
		{
			if( disposing && ( components != null ) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}
		
		#region Windows Form Designer generated code

		/// <summary>
		/// 设计器支持所需的方法 - 不要
		/// 使用代码编辑器修改此方法的内容。
		/// </summary>
		private void InitializeComponent()
		{
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FrmSCAlarmSetting));
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.gpbWei = new System.Windows.Forms.GroupBox();
            this.dgvWei = new System.Windows.Forms.DataGridView();
            this.colGroupWei = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDaysWei = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colColorWei = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colButtonWei = new System.Windows.Forms.DataGridViewButtonColumn();
            this.gpbYi = new System.Windows.Forms.GroupBox();
            this.dgvYi = new System.Windows.Forms.DataGridView();
            this.colGroupYi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colDaysYi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colColorYi = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colButtonYi = new System.Windows.Forms.DataGridViewButtonColumn();
            this.lblDes1 = new System.Windows.Forms.Label();
            this.lblDesc2 = new System.Windows.Forms.Label();
            this.btnSave = new System.Windows.Forms.Button();
            this.btnExit = new System.Windows.Forms.Button();
            this.gpbWei.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvWei)).BeginInit();
            this.gpbYi.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvYi)).BeginInit();
            this.SuspendLayout();
            // 
            // gpbWei
            // 
            this.gpbWei.Controls.Add(this.dgvWei);
            this.gpbWei.Location = new System.Drawing.Point(304, 8);
            this.gpbWei.Name = "gpbWei";
            this.gpbWei.Size = new System.Drawing.Size(269, 201);
            this.gpbWei.TabIndex = 2;
            this.gpbWei.TabStop = false;
            this.gpbWei.Text = "未过期账龄预警设置";
            // 
            // dgvWei
            // 
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvWei.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgvWei.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvWei.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGroupWei,
            this.colDaysWei,
            this.colColorWei,
            this.colButtonWei});
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvWei.DefaultCellStyle = dataGridViewCellStyle3;
            this.dgvWei.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvWei.Location = new System.Drawing.Point(3, 17);
            this.dgvWei.Name = "dgvWei";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvWei.RowHeadersDefaultCellStyle = dataGridViewCellStyle4;
            this.dgvWei.RowHeadersVisible = false;
            this.dgvWei.RowTemplate.Height = 23;
            this.dgvWei.Size = new System.Drawing.Size(263, 181);
            this.dgvWei.TabIndex = 3;
            this.dgvWei.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvWei_CellClick);
            this.dgvWei.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvWei_CellValueChanged);
            // 
            // colGroupWei
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colGroupWei.DefaultCellStyle = dataGridViewCellStyle2;
            this.colGroupWei.HeaderText = "账龄分组";
            this.colGroupWei.Name = "colGroupWei";
            this.colGroupWei.Width = 80;
            // 
            // colDaysWei
            // 
            this.colDaysWei.HeaderText = "未过期天数";
            this.colDaysWei.Name = "colDaysWei";
            this.colDaysWei.Width = 90;
            // 
            // colColorWei
            // 
            this.colColorWei.HeaderText = "";
            this.colColorWei.Name = "colColorWei";
            this.colColorWei.ReadOnly = true;
            this.colColorWei.Width = 20;
            // 
            // colButtonWei
            // 
            this.colButtonWei.HeaderText = "颜色设置";
            this.colButtonWei.Name = "colButtonWei";
            this.colButtonWei.ReadOnly = true;
            this.colButtonWei.Width = 70;
            // 
            // gpbYi
            // 
            this.gpbYi.Controls.Add(this.dgvYi);
            this.gpbYi.Location = new System.Drawing.Point(10, 8);
            this.gpbYi.Name = "gpbYi";
            this.gpbYi.Size = new System.Drawing.Size(269, 201);
            this.gpbYi.TabIndex = 0;
            this.gpbYi.TabStop = false;
            this.gpbYi.Text = "过期账龄预警设置";
            // 
            // dgvYi
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvYi.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.dgvYi.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvYi.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colGroupYi,
            this.colDaysYi,
            this.colColorYi,
            this.colButtonYi});
            dataGridViewCellStyle7.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle7.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle7.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle7.SelectionBackColor = System.Drawing.Color.AliceBlue;
            dataGridViewCellStyle7.SelectionForeColor = System.Drawing.Color.Black;
            dataGridViewCellStyle7.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvYi.DefaultCellStyle = dataGridViewCellStyle7;
            this.dgvYi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvYi.Location = new System.Drawing.Point(3, 17);
            this.dgvYi.Name = "dgvYi";
            dataGridViewCellStyle8.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle8.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            dataGridViewCellStyle8.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle8.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle8.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle8.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvYi.RowHeadersDefaultCellStyle = dataGridViewCellStyle8;
            this.dgvYi.RowHeadersVisible = false;
            this.dgvYi.RowTemplate.Height = 23;
            this.dgvYi.Size = new System.Drawing.Size(263, 181);
            this.dgvYi.TabIndex = 1;
            this.dgvYi.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvYi_CellClick);
            this.dgvYi.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvYi_CellValueChanged);
            // 
            // colGroupYi
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(247)))), ((int)(((byte)(243)))), ((int)(((byte)(247)))));
            this.colGroupYi.DefaultCellStyle = dataGridViewCellStyle6;
            this.colGroupYi.HeaderText = "账龄分组";
            this.colGroupYi.Name = "colGroupYi";
            this.colGroupYi.ReadOnly = true;
            this.colGroupYi.Width = 80;
            // 
            // colDaysYi
            // 
            this.colDaysYi.HeaderText = "过期天数";
            this.colDaysYi.Name = "colDaysYi";
            this.colDaysYi.Width = 90;
            // 
            // colColorYi
            // 
            this.colColorYi.HeaderText = "";
            this.colColorYi.Name = "colColorYi";
            this.colColorYi.ReadOnly = true;
            this.colColorYi.Width = 20;
            // 
            // colButtonYi
            // 
            this.colButtonYi.HeaderText = "颜色设置";
            this.colButtonYi.Name = "colButtonYi";
            this.colButtonYi.ReadOnly = true;
            this.colButtonYi.Width = 70;
            // 
            // lblDes1
            // 
            this.lblDes1.AutoSize = true;
            this.lblDes1.Location = new System.Drawing.Point(7, 221);
            this.lblDes1.Name = "lblDes1";
            this.lblDes1.Size = new System.Drawing.Size(317, 12);
            this.lblDes1.TabIndex = 6;
            this.lblDes1.Text = "说明：录入过期天数、未过期天数时，自动定义账龄分组。";
            // 
            // lblDesc2
            // 
            this.lblDesc2.AutoSize = true;
            this.lblDesc2.Location = new System.Drawing.Point(42, 239);
            this.lblDesc2.Name = "lblDesc2";
            this.lblDesc2.Size = new System.Drawing.Size(167, 12);
            this.lblDesc2.TabIndex = 7;
            this.lblDesc2.Text = "保存时自动删除天数为0的行。";
            // 
            // btnSave
            // 
            this.btnSave.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSave.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnSave.Location = new System.Drawing.Point(382, 222);
            this.btnSave.Name = "btnSave";
            this.btnSave.Size = new System.Drawing.Size(75, 28);
            this.btnSave.TabIndex = 4;
            this.btnSave.Text = "保存";
            this.btnSave.UseVisualStyleBackColor = false;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnExit
            // 
            this.btnExit.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(77)))), ((int)(((byte)(139)))), ((int)(((byte)(250)))));
            this.btnExit.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnExit.ForeColor = System.Drawing.SystemColors.ControlLightLight;
            this.btnExit.Location = new System.Drawing.Point(482, 222);
            this.btnExit.Name = "btnExit";
            this.btnExit.Size = new System.Drawing.Size(75, 28);
            this.btnExit.TabIndex = 5;
            this.btnExit.Text = "取消";
            this.btnExit.UseVisualStyleBackColor = false;
            this.btnExit.Click += new System.EventHandler(this.btnExit_Click);
            // 
            // FrmSCAlarmSetting
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 263);
            this.Controls.Add(this.btnExit);
            this.Controls.Add(this.btnSave);
            this.Controls.Add(this.lblDesc2);
            this.Controls.Add(this.lblDes1);
            this.Controls.Add(this.gpbYi);
            this.Controls.Add(this.gpbWei);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.Name = "FrmSCAlarmSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "预警设置";
            this.Load += new System.EventHandler(this.FrmSCAlarmSetting_Load);
            this.gpbWei.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvWei)).EndInit();
            this.gpbYi.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvYi)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}

		#endregion

		private ColorDialog colorDialog;
		private GroupBox gpbWei;
		private DataGridView dgvWei;
		private GroupBox gpbYi;
		private DataGridView dgvYi;
		private Label lblDes1;
		private Label lblDesc2;
		private Button btnSave;
		private Button btnExit;
		private DataGridViewTextBoxColumn colGroupWei;
		private DataGridViewTextBoxColumn colDaysWei;
		private DataGridViewTextBoxColumn colColorWei;
		private DataGridViewButtonColumn colButtonWei;
		private DataGridViewTextBoxColumn colGroupYi;
		private DataGridViewTextBoxColumn colDaysYi;
		private DataGridViewTextBoxColumn colColorYi;
		private DataGridViewButtonColumn colButtonYi;
	}
}
