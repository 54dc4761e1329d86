namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    partial class frm_SystemConfig2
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.dgvConfig = new System.Windows.Forms.DataGridView();
            this.IOName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandle = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValue = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cms1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.dgvAutoCalibrate = new System.Windows.Forms.DataGridView();
            this.AutoCalibrateType = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoCalibrateTypeTxt = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ScaleNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoCalibrateSet = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoCalibrateValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.AutoCalibrateDate = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IsError = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.btnCheckScale = new System.Windows.Forms.Button();
            this.btnAutoCalibrate1 = new System.Windows.Forms.Button();
            this.gbAutoCalibrate3 = new System.Windows.Forms.GroupBox();
            this.cbAutoCalibrate3 = new System.Windows.Forms.CheckBox();
            this.lblAutoCalibrate3 = new System.Windows.Forms.Label();
            this.nudAutoCalibrate3 = new System.Windows.Forms.NumericUpDown();
            this.gbAutoCalibrate2 = new System.Windows.Forms.GroupBox();
            this.cbAutoCalibrate2 = new System.Windows.Forms.CheckBox();
            this.lblAutoCalibrate2 = new System.Windows.Forms.Label();
            this.nudAutoCalibrate2 = new System.Windows.Forms.NumericUpDown();
            this.gbAutoCalibrate1 = new System.Windows.Forms.GroupBox();
            this.cbAutoCalibrate1 = new System.Windows.Forms.CheckBox();
            this.lblAutoCalibrate1 = new System.Windows.Forms.Label();
            this.nudAutoCalibrate1 = new System.Windows.Forms.NumericUpDown();
            this.tabPage1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).BeginInit();
            this.cms1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvAutoCalibrate)).BeginInit();
            this.gbAutoCalibrate3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoCalibrate3)).BeginInit();
            this.gbAutoCalibrate2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoCalibrate2)).BeginInit();
            this.gbAutoCalibrate1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoCalibrate1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.dgvConfig);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(445, 361);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "排料方式";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // dgvConfig
            // 
            this.dgvConfig.AllowUserToAddRows = false;
            this.dgvConfig.AllowUserToDeleteRows = false;
            this.dgvConfig.AllowUserToResizeRows = false;
            this.dgvConfig.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvConfig.BackgroundColor = System.Drawing.Color.White;
            this.dgvConfig.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvConfig.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IOName,
            this.ClientHandle,
            this.IOValue});
            this.dgvConfig.ContextMenuStrip = this.cms1;
            this.dgvConfig.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvConfig.Location = new System.Drawing.Point(3, 3);
            this.dgvConfig.Name = "dgvConfig";
            this.dgvConfig.RowHeadersVisible = false;
            this.dgvConfig.RowTemplate.Height = 23;
            this.dgvConfig.Size = new System.Drawing.Size(439, 355);
            this.dgvConfig.TabIndex = 1;
            // 
            // IOName
            // 
            this.IOName.DataPropertyName = "ItemName";
            this.IOName.HeaderText = "设置项";
            this.IOName.Name = "IOName";
            this.IOName.ReadOnly = true;
            // 
            // ClientHandle
            // 
            this.ClientHandle.DataPropertyName = "ClientHandle";
            this.ClientHandle.HeaderText = "ClientHandle";
            this.ClientHandle.Name = "ClientHandle";
            this.ClientHandle.ReadOnly = true;
            this.ClientHandle.Visible = false;
            // 
            // IOValue
            // 
            this.IOValue.DataPropertyName = "Value";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(255, 255, 192);
            dataGridViewCellStyle1.NullValue = false;
            this.IOValue.DefaultCellStyle = dataGridViewCellStyle1;
            this.IOValue.HeaderText = "设置值";
            this.IOValue.Name = "IOValue";
            this.IOValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // cms1
            // 
            this.cms1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiSave});
            this.cms1.Name = "cms1";
            this.cms1.Size = new System.Drawing.Size(116, 26);
            // 
            // tsmiSave
            // 
            this.tsmiSave.Name = "tsmiSave";
            this.tsmiSave.Size = new System.Drawing.Size(115, 22);
            this.tsmiSave.Text = "存档(&S)";
            this.tsmiSave.Click += new System.EventHandler(this.tsmiSave_Click);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(453, 387);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.dgvAutoCalibrate);
            this.tabPage4.Controls.Add(this.btnCheckScale);
            this.tabPage4.Controls.Add(this.btnAutoCalibrate1);
            this.tabPage4.Controls.Add(this.gbAutoCalibrate3);
            this.tabPage4.Controls.Add(this.gbAutoCalibrate2);
            this.tabPage4.Controls.Add(this.gbAutoCalibrate1);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(445, 361);
            this.tabPage4.TabIndex = 1;
            this.tabPage4.Text = "磅秤校秤";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // dgvAutoCalibrate
            // 
            this.dgvAutoCalibrate.AllowUserToAddRows = false;
            this.dgvAutoCalibrate.AllowUserToDeleteRows = false;
            this.dgvAutoCalibrate.AllowUserToResizeRows = false;
            this.dgvAutoCalibrate.BackgroundColor = System.Drawing.Color.White;
            this.dgvAutoCalibrate.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvAutoCalibrate.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.AutoCalibrateType,
            this.AutoCalibrateTypeTxt,
            this.ScaleNo,
            this.AutoCalibrateSet,
            this.AutoCalibrateValue,
            this.AutoCalibrateDate,
            this.IsError});
            this.dgvAutoCalibrate.Location = new System.Drawing.Point(3, 165);
            this.dgvAutoCalibrate.Name = "dgvAutoCalibrate";
            this.dgvAutoCalibrate.ReadOnly = true;
            this.dgvAutoCalibrate.RowHeadersVisible = false;
            this.dgvAutoCalibrate.RowTemplate.Height = 23;
            this.dgvAutoCalibrate.Size = new System.Drawing.Size(439, 196);
            this.dgvAutoCalibrate.TabIndex = 14;
            // 
            // AutoCalibrateType
            // 
            this.AutoCalibrateType.DataPropertyName = "AutoCalibrateType";
            this.AutoCalibrateType.HeaderText = "AutoCalibrateType";
            this.AutoCalibrateType.Name = "AutoCalibrateType";
            this.AutoCalibrateType.ReadOnly = true;
            this.AutoCalibrateType.Visible = false;
            // 
            // AutoCalibrateTypeTxt
            // 
            this.AutoCalibrateTypeTxt.DataPropertyName = "CalibrateTypeTxt";
            this.AutoCalibrateTypeTxt.HeaderText = "校磅类型";
            this.AutoCalibrateTypeTxt.Name = "AutoCalibrateTypeTxt";
            this.AutoCalibrateTypeTxt.ReadOnly = true;
            this.AutoCalibrateTypeTxt.Width = 80;
            // 
            // ScaleNo
            // 
            this.ScaleNo.DataPropertyName = "ScaleNo";
            this.ScaleNo.HeaderText = "磅秤序号";
            this.ScaleNo.Name = "ScaleNo";
            this.ScaleNo.ReadOnly = true;
            this.ScaleNo.Width = 80;
            // 
            // AutoCalibrateSet
            // 
            this.AutoCalibrateSet.DataPropertyName = "SetValue";
            this.AutoCalibrateSet.HeaderText = "设定值";
            this.AutoCalibrateSet.Name = "AutoCalibrateSet";
            this.AutoCalibrateSet.ReadOnly = true;
            // 
            // AutoCalibrateValue
            // 
            this.AutoCalibrateValue.DataPropertyName = "CalibrateRealValue";
            this.AutoCalibrateValue.HeaderText = "校秤值";
            this.AutoCalibrateValue.Name = "AutoCalibrateValue";
            this.AutoCalibrateValue.ReadOnly = true;
            // 
            // AutoCalibrateDate
            // 
            this.AutoCalibrateDate.DataPropertyName = "CalibrateEndTime";
            this.AutoCalibrateDate.HeaderText = "时间";
            this.AutoCalibrateDate.Name = "AutoCalibrateDate";
            this.AutoCalibrateDate.ReadOnly = true;
            this.AutoCalibrateDate.Width = 160;
            // 
            // IsError
            // 
            this.IsError.DataPropertyName = "IsError";
            this.IsError.HeaderText = "IsError";
            this.IsError.Name = "IsError";
            this.IsError.ReadOnly = true;
            this.IsError.Visible = false;
            // 
            // btnCheckScale
            // 
            this.btnCheckScale.Location = new System.Drawing.Point(319, 127);
            this.btnCheckScale.Name = "btnCheckScale";
            this.btnCheckScale.Size = new System.Drawing.Size(118, 23);
            this.btnCheckScale.TabIndex = 13;
            this.btnCheckScale.TabStop = false;
            this.btnCheckScale.Tag = "RelayTankCalibrate1";
            this.btnCheckScale.Text = "校准";
            this.btnCheckScale.UseVisualStyleBackColor = true;
            this.btnCheckScale.Click += new System.EventHandler(this.btnCheckScale_Click);
            // 
            // btnAutoCalibrate1
            // 
            this.btnAutoCalibrate1.Location = new System.Drawing.Point(170, 127);
            this.btnAutoCalibrate1.Name = "btnAutoCalibrate1";
            this.btnAutoCalibrate1.Size = new System.Drawing.Size(118, 23);
            this.btnAutoCalibrate1.TabIndex = 12;
            this.btnAutoCalibrate1.TabStop = false;
            this.btnAutoCalibrate1.Tag = "RelayTankZeroSetting1";
            this.btnAutoCalibrate1.Text = "校磅";
            this.btnAutoCalibrate1.UseVisualStyleBackColor = true;
            this.btnAutoCalibrate1.Click += new System.EventHandler(this.btnAutoCalibrate1_Click);
            // 
            // gbAutoCalibrate3
            // 
            this.gbAutoCalibrate3.Controls.Add(this.cbAutoCalibrate3);
            this.gbAutoCalibrate3.Controls.Add(this.lblAutoCalibrate3);
            this.gbAutoCalibrate3.Controls.Add(this.nudAutoCalibrate3);
            this.gbAutoCalibrate3.Location = new System.Drawing.Point(307, 13);
            this.gbAutoCalibrate3.Name = "gbAutoCalibrate3";
            this.gbAutoCalibrate3.Size = new System.Drawing.Size(130, 99);
            this.gbAutoCalibrate3.TabIndex = 7;
            this.gbAutoCalibrate3.TabStop = false;
            this.gbAutoCalibrate3.Text = "3";
            // 
            // cbAutoCalibrate3
            // 
            this.cbAutoCalibrate3.AutoSize = true;
            this.cbAutoCalibrate3.Location = new System.Drawing.Point(6, 18);
            this.cbAutoCalibrate3.Name = "cbAutoCalibrate3";
            this.cbAutoCalibrate3.Size = new System.Drawing.Size(48, 16);
            this.cbAutoCalibrate3.TabIndex = 16;
            this.cbAutoCalibrate3.Text = "选择";
            this.cbAutoCalibrate3.UseVisualStyleBackColor = true;
            this.cbAutoCalibrate3.CheckedChanged += new System.EventHandler(this.cbAutoCalibrate3_CheckedChanged);
            // 
            // lblAutoCalibrate3
            // 
            this.lblAutoCalibrate3.Location = new System.Drawing.Point(6, 37);
            this.lblAutoCalibrate3.Name = "lblAutoCalibrate3";
            this.lblAutoCalibrate3.Size = new System.Drawing.Size(118, 23);
            this.lblAutoCalibrate3.TabIndex = 3;
            this.lblAutoCalibrate3.Text = "设定值";
            this.lblAutoCalibrate3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudAutoCalibrate3
            // 
            this.nudAutoCalibrate3.Location = new System.Drawing.Point(6, 63);
            this.nudAutoCalibrate3.Name = "nudAutoCalibrate3";
            this.nudAutoCalibrate3.Size = new System.Drawing.Size(118, 21);
            this.nudAutoCalibrate3.TabIndex = 4;
            this.nudAutoCalibrate3.TabStop = false;
            this.nudAutoCalibrate3.Tag = "CalibrationValue1";
            this.nudAutoCalibrate3.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbAutoCalibrate2
            // 
            this.gbAutoCalibrate2.Controls.Add(this.cbAutoCalibrate2);
            this.gbAutoCalibrate2.Controls.Add(this.lblAutoCalibrate2);
            this.gbAutoCalibrate2.Controls.Add(this.nudAutoCalibrate2);
            this.gbAutoCalibrate2.Location = new System.Drawing.Point(158, 13);
            this.gbAutoCalibrate2.Name = "gbAutoCalibrate2";
            this.gbAutoCalibrate2.Size = new System.Drawing.Size(130, 99);
            this.gbAutoCalibrate2.TabIndex = 6;
            this.gbAutoCalibrate2.TabStop = false;
            this.gbAutoCalibrate2.Text = "2";
            // 
            // cbAutoCalibrate2
            // 
            this.cbAutoCalibrate2.AutoSize = true;
            this.cbAutoCalibrate2.Location = new System.Drawing.Point(6, 18);
            this.cbAutoCalibrate2.Name = "cbAutoCalibrate2";
            this.cbAutoCalibrate2.Size = new System.Drawing.Size(48, 16);
            this.cbAutoCalibrate2.TabIndex = 15;
            this.cbAutoCalibrate2.Text = "选择";
            this.cbAutoCalibrate2.UseVisualStyleBackColor = true;
            this.cbAutoCalibrate2.CheckedChanged += new System.EventHandler(this.cbAutoCalibrate2_CheckedChanged);
            // 
            // lblAutoCalibrate2
            // 
            this.lblAutoCalibrate2.Location = new System.Drawing.Point(4, 37);
            this.lblAutoCalibrate2.Name = "lblAutoCalibrate2";
            this.lblAutoCalibrate2.Size = new System.Drawing.Size(118, 23);
            this.lblAutoCalibrate2.TabIndex = 3;
            this.lblAutoCalibrate2.Text = "设定值";
            this.lblAutoCalibrate2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudAutoCalibrate2
            // 
            this.nudAutoCalibrate2.Location = new System.Drawing.Point(6, 63);
            this.nudAutoCalibrate2.Name = "nudAutoCalibrate2";
            this.nudAutoCalibrate2.Size = new System.Drawing.Size(118, 21);
            this.nudAutoCalibrate2.TabIndex = 4;
            this.nudAutoCalibrate2.TabStop = false;
            this.nudAutoCalibrate2.Tag = "CalibrationValue1";
            this.nudAutoCalibrate2.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // gbAutoCalibrate1
            // 
            this.gbAutoCalibrate1.Controls.Add(this.cbAutoCalibrate1);
            this.gbAutoCalibrate1.Controls.Add(this.lblAutoCalibrate1);
            this.gbAutoCalibrate1.Controls.Add(this.nudAutoCalibrate1);
            this.gbAutoCalibrate1.Location = new System.Drawing.Point(8, 13);
            this.gbAutoCalibrate1.Name = "gbAutoCalibrate1";
            this.gbAutoCalibrate1.Size = new System.Drawing.Size(130, 99);
            this.gbAutoCalibrate1.TabIndex = 5;
            this.gbAutoCalibrate1.TabStop = false;
            this.gbAutoCalibrate1.Text = "1";
            // 
            // cbAutoCalibrate1
            // 
            this.cbAutoCalibrate1.AutoSize = true;
            this.cbAutoCalibrate1.Location = new System.Drawing.Point(8, 18);
            this.cbAutoCalibrate1.Name = "cbAutoCalibrate1";
            this.cbAutoCalibrate1.Size = new System.Drawing.Size(48, 16);
            this.cbAutoCalibrate1.TabIndex = 13;
            this.cbAutoCalibrate1.Text = "选择";
            this.cbAutoCalibrate1.UseVisualStyleBackColor = true;
            this.cbAutoCalibrate1.CheckedChanged += new System.EventHandler(this.cbAutoCalibrate1_CheckedChanged);
            // 
            // lblAutoCalibrate1
            // 
            this.lblAutoCalibrate1.Location = new System.Drawing.Point(6, 37);
            this.lblAutoCalibrate1.Name = "lblAutoCalibrate1";
            this.lblAutoCalibrate1.Size = new System.Drawing.Size(118, 23);
            this.lblAutoCalibrate1.TabIndex = 3;
            this.lblAutoCalibrate1.Text = "设定值";
            this.lblAutoCalibrate1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nudAutoCalibrate1
            // 
            this.nudAutoCalibrate1.Location = new System.Drawing.Point(6, 63);
            this.nudAutoCalibrate1.Name = "nudAutoCalibrate1";
            this.nudAutoCalibrate1.Size = new System.Drawing.Size(118, 21);
            this.nudAutoCalibrate1.TabIndex = 4;
            this.nudAutoCalibrate1.TabStop = false;
            this.nudAutoCalibrate1.Tag = "CalibrationValue1";
            this.nudAutoCalibrate1.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // frm_SystemConfig2
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(453, 387);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_SystemConfig2";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "排料参数设置";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frm_SystemConfig2_FormClosed);
            this.Load += new System.EventHandler(this.frm_SystemConfig2_Load);
            this.tabPage1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvConfig)).EndInit();
            this.cms1.ResumeLayout(false);
            this.tabControl1.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvAutoCalibrate)).EndInit();
            this.gbAutoCalibrate3.ResumeLayout(false);
            this.gbAutoCalibrate3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoCalibrate3)).EndInit();
            this.gbAutoCalibrate2.ResumeLayout(false);
            this.gbAutoCalibrate2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoCalibrate2)).EndInit();
            this.gbAutoCalibrate1.ResumeLayout(false);
            this.gbAutoCalibrate1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudAutoCalibrate1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.DataGridView dgvConfig;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.ContextMenuStrip cms1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn IOName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandle;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValue;
        private System.Windows.Forms.TabPage tabPage4;
        private System.Windows.Forms.GroupBox gbAutoCalibrate1;
        private System.Windows.Forms.CheckBox cbAutoCalibrate1;
        private System.Windows.Forms.Label lblAutoCalibrate1;
        private System.Windows.Forms.NumericUpDown nudAutoCalibrate1;
        private System.Windows.Forms.GroupBox gbAutoCalibrate2;
        private System.Windows.Forms.CheckBox cbAutoCalibrate2;
        private System.Windows.Forms.Label lblAutoCalibrate2;
        private System.Windows.Forms.NumericUpDown nudAutoCalibrate2;
        private System.Windows.Forms.GroupBox gbAutoCalibrate3;
        private System.Windows.Forms.CheckBox cbAutoCalibrate3;
        private System.Windows.Forms.Label lblAutoCalibrate3;
        private System.Windows.Forms.NumericUpDown nudAutoCalibrate3;
        private System.Windows.Forms.Button btnAutoCalibrate1;
        private System.Windows.Forms.Button btnCheckScale;
        private System.Windows.Forms.DataGridView dgvAutoCalibrate;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCalibrateType;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCalibrateTypeTxt;
        private System.Windows.Forms.DataGridViewTextBoxColumn ScaleNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCalibrateSet;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCalibrateValue;
        private System.Windows.Forms.DataGridViewTextBoxColumn AutoCalibrateDate;
        private System.Windows.Forms.DataGridViewTextBoxColumn IsError;
    }
}
