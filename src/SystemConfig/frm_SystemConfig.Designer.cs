namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    partial class frm_SystemConfig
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

        #region Windows 窗体设计器生成的代码

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabHostScale = new System.Windows.Forms.TabPage();
            this.dgvHostScale = new System.Windows.Forms.DataGridView();
            this.IONameHostScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandleHostScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValueHostScale = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabDeputyScale = new System.Windows.Forms.TabPage();
            this.dgvDeputyScale = new System.Windows.Forms.DataGridView();
            this.IONameDeputyScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandleDeputyScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValueDeputyScale = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabLiquidScale = new System.Windows.Forms.TabPage();
            this.dgvLiquidScale = new System.Windows.Forms.DataGridView();
            this.IONameLiquidScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandleLiquidScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValueLiquidScale = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabRubberScale = new System.Windows.Forms.TabPage();
            this.dgvRubberScale = new System.Windows.Forms.DataGridView();
            this.IONameRubberScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandleRubberScale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValueRubberScale = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabMixer = new System.Windows.Forms.TabPage();
            this.dgvMixer = new System.Windows.Forms.DataGridView();
            this.IONameMixer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandleMixer = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValueMixer = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cms1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1.SuspendLayout();
            this.tabHostScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHostScale)).BeginInit();
            this.tabDeputyScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeputyScale)).BeginInit();
            this.tabLiquidScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvLiquidScale)).BeginInit();
            this.tabRubberScale.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRubberScale)).BeginInit();
            this.tabMixer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvMixer)).BeginInit();
            this.cms1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabHostScale);
            this.tabControl1.Controls.Add(this.tabDeputyScale);
            this.tabControl1.Controls.Add(this.tabLiquidScale);
            this.tabControl1.Controls.Add(this.tabRubberScale);
            this.tabControl1.Controls.Add(this.tabMixer);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(535, 349);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabHostScale
            // 
            this.tabHostScale.Controls.Add(this.dgvHostScale);
            this.tabHostScale.Location = new System.Drawing.Point(4, 22);
            this.tabHostScale.Name = "tabHostScale";
            this.tabHostScale.Padding = new System.Windows.Forms.Padding(3);
            this.tabHostScale.Size = new System.Drawing.Size(527, 323);
            this.tabHostScale.TabIndex = 0;
            this.tabHostScale.Text = "主秤配置";
            this.tabHostScale.UseVisualStyleBackColor = true;
            // 
            // dgvHostScale
            // 
            this.dgvHostScale.AllowUserToAddRows = false;
            this.dgvHostScale.AllowUserToDeleteRows = false;
            this.dgvHostScale.AllowUserToResizeRows = false;
            this.dgvHostScale.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvHostScale.BackgroundColor = System.Drawing.Color.White;
            this.dgvHostScale.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHostScale.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IONameHostScale,
            this.ClientHandleHostScale,
            this.IOValueHostScale});
            this.dgvHostScale.ContextMenuStrip = this.cms1;
            this.dgvHostScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHostScale.Location = new System.Drawing.Point(3, 3);
            this.dgvHostScale.Name = "dgvHostScale";
            this.dgvHostScale.RowHeadersVisible = false;
            this.dgvHostScale.RowTemplate.Height = 23;
            this.dgvHostScale.Size = new System.Drawing.Size(521, 317);
            this.dgvHostScale.TabIndex = 2;
            // 
            // IONameHostScale
            // 
            this.IONameHostScale.DataPropertyName = "ItemName";
            this.IONameHostScale.HeaderText = "设置项";
            this.IONameHostScale.Name = "IONameHostScale";
            this.IONameHostScale.ReadOnly = true;
            // 
            // ClientHandleHostScale
            // 
            this.ClientHandleHostScale.DataPropertyName = "ClientHandle";
            this.ClientHandleHostScale.HeaderText = "ClientHandle";
            this.ClientHandleHostScale.Name = "ClientHandleHostScale";
            this.ClientHandleHostScale.ReadOnly = true;
            this.ClientHandleHostScale.Visible = false;
            // 
            // IOValueHostScale
            // 
            this.IOValueHostScale.DataPropertyName = "Value";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.NullValue = false;
            this.IOValueHostScale.DefaultCellStyle = dataGridViewCellStyle1;
            this.IOValueHostScale.HeaderText = "设置值";
            this.IOValueHostScale.Name = "IOValueHostScale";
            this.IOValueHostScale.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValueHostScale.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // tabDeputyScale
            // 
            this.tabDeputyScale.Controls.Add(this.dgvDeputyScale);
            this.tabDeputyScale.Location = new System.Drawing.Point(4, 22);
            this.tabDeputyScale.Name = "tabDeputyScale";
            this.tabDeputyScale.Padding = new System.Windows.Forms.Padding(3);
            this.tabDeputyScale.Size = new System.Drawing.Size(527, 323);
            this.tabDeputyScale.TabIndex = 1;
            this.tabDeputyScale.Text = "副秤配置";
            this.tabDeputyScale.UseVisualStyleBackColor = true;
            // 
            // dgvDeputyScale
            // 
            this.dgvDeputyScale.AllowUserToAddRows = false;
            this.dgvDeputyScale.AllowUserToDeleteRows = false;
            this.dgvDeputyScale.AllowUserToResizeRows = false;
            this.dgvDeputyScale.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDeputyScale.BackgroundColor = System.Drawing.Color.White;
            this.dgvDeputyScale.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDeputyScale.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IONameDeputyScale,
            this.ClientHandleDeputyScale,
            this.IOValueDeputyScale});
            this.dgvDeputyScale.ContextMenuStrip = this.cms1;
            this.dgvDeputyScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDeputyScale.Location = new System.Drawing.Point(3, 3);
            this.dgvDeputyScale.Name = "dgvDeputyScale";
            this.dgvDeputyScale.RowHeadersVisible = false;
            this.dgvDeputyScale.RowTemplate.Height = 23;
            this.dgvDeputyScale.Size = new System.Drawing.Size(521, 317);
            this.dgvDeputyScale.TabIndex = 2;
            // 
            // IONameDeputyScale
            // 
            this.IONameDeputyScale.DataPropertyName = "ItemName";
            this.IONameDeputyScale.HeaderText = "设置项";
            this.IONameDeputyScale.Name = "IONameDeputyScale";
            this.IONameDeputyScale.ReadOnly = true;
            // 
            // ClientHandleDeputyScale
            // 
            this.ClientHandleDeputyScale.DataPropertyName = "ClientHandle";
            this.ClientHandleDeputyScale.HeaderText = "ClientHandle";
            this.ClientHandleDeputyScale.Name = "ClientHandleDeputyScale";
            this.ClientHandleDeputyScale.ReadOnly = true;
            this.ClientHandleDeputyScale.Visible = false;
            // 
            // IOValueDeputyScale
            // 
            this.IOValueDeputyScale.DataPropertyName = "Value";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.NullValue = false;
            this.IOValueDeputyScale.DefaultCellStyle = dataGridViewCellStyle2;
            this.IOValueDeputyScale.HeaderText = "设置值";
            this.IOValueDeputyScale.Name = "IOValueDeputyScale";
            this.IOValueDeputyScale.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValueDeputyScale.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // tabLiquidScale
            // 
            this.tabLiquidScale.Controls.Add(this.dgvLiquidScale);
            this.tabLiquidScale.Location = new System.Drawing.Point(4, 22);
            this.tabLiquidScale.Name = "tabLiquidScale";
            this.tabLiquidScale.Padding = new System.Windows.Forms.Padding(3);
            this.tabLiquidScale.Size = new System.Drawing.Size(527, 323);
            this.tabLiquidScale.TabIndex = 2;
            this.tabLiquidScale.Text = "液秤配置";
            this.tabLiquidScale.UseVisualStyleBackColor = true;
            // 
            // dgvLiquidScale
            // 
            this.dgvLiquidScale.AllowUserToAddRows = false;
            this.dgvLiquidScale.AllowUserToDeleteRows = false;
            this.dgvLiquidScale.AllowUserToResizeRows = false;
            this.dgvLiquidScale.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvLiquidScale.BackgroundColor = System.Drawing.Color.White;
            this.dgvLiquidScale.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvLiquidScale.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IONameLiquidScale,
            this.ClientHandleLiquidScale,
            this.IOValueLiquidScale});
            this.dgvLiquidScale.ContextMenuStrip = this.cms1;
            this.dgvLiquidScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvLiquidScale.Location = new System.Drawing.Point(3, 3);
            this.dgvLiquidScale.Name = "dgvLiquidScale";
            this.dgvLiquidScale.RowHeadersVisible = false;
            this.dgvLiquidScale.RowTemplate.Height = 23;
            this.dgvLiquidScale.Size = new System.Drawing.Size(521, 317);
            this.dgvLiquidScale.TabIndex = 2;
            // 
            // IONameLiquidScale
            // 
            this.IONameLiquidScale.DataPropertyName = "ItemName";
            this.IONameLiquidScale.HeaderText = "设置项";
            this.IONameLiquidScale.Name = "IONameLiquidScale";
            this.IONameLiquidScale.ReadOnly = true;
            // 
            // ClientHandleLiquidScale
            // 
            this.ClientHandleLiquidScale.DataPropertyName = "ClientHandle";
            this.ClientHandleLiquidScale.HeaderText = "ClientHandle";
            this.ClientHandleLiquidScale.Name = "ClientHandleLiquidScale";
            this.ClientHandleLiquidScale.ReadOnly = true;
            this.ClientHandleLiquidScale.Visible = false;
            // 
            // IOValueLiquidScale
            // 
            this.IOValueLiquidScale.DataPropertyName = "Value";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle3.NullValue = false;
            this.IOValueLiquidScale.DefaultCellStyle = dataGridViewCellStyle3;
            this.IOValueLiquidScale.HeaderText = "设置值";
            this.IOValueLiquidScale.Name = "IOValueLiquidScale";
            this.IOValueLiquidScale.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValueLiquidScale.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // tabRubberScale
            // 
            this.tabRubberScale.Controls.Add(this.dgvRubberScale);
            this.tabRubberScale.Location = new System.Drawing.Point(4, 22);
            this.tabRubberScale.Name = "tabRubberScale";
            this.tabRubberScale.Padding = new System.Windows.Forms.Padding(3);
            this.tabRubberScale.Size = new System.Drawing.Size(527, 323);
            this.tabRubberScale.TabIndex = 3;
            this.tabRubberScale.Text = "胶皮秤配置";
            this.tabRubberScale.UseVisualStyleBackColor = true;
            // 
            // dgvRubberScale
            // 
            this.dgvRubberScale.AllowUserToAddRows = false;
            this.dgvRubberScale.AllowUserToDeleteRows = false;
            this.dgvRubberScale.AllowUserToResizeRows = false;
            this.dgvRubberScale.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRubberScale.BackgroundColor = System.Drawing.Color.White;
            this.dgvRubberScale.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvRubberScale.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IONameRubberScale,
            this.ClientHandleRubberScale,
            this.IOValueRubberScale});
            this.dgvRubberScale.ContextMenuStrip = this.cms1;
            this.dgvRubberScale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvRubberScale.Location = new System.Drawing.Point(3, 3);
            this.dgvRubberScale.Name = "dgvRubberScale";
            this.dgvRubberScale.RowHeadersVisible = false;
            this.dgvRubberScale.RowTemplate.Height = 23;
            this.dgvRubberScale.Size = new System.Drawing.Size(521, 317);
            this.dgvRubberScale.TabIndex = 2;
            // 
            // IONameRubberScale
            // 
            this.IONameRubberScale.DataPropertyName = "ItemName";
            this.IONameRubberScale.HeaderText = "设置项";
            this.IONameRubberScale.Name = "IONameRubberScale";
            this.IONameRubberScale.ReadOnly = true;
            // 
            // ClientHandleRubberScale
            // 
            this.ClientHandleRubberScale.DataPropertyName = "ClientHandle";
            this.ClientHandleRubberScale.HeaderText = "ClientHandle";
            this.ClientHandleRubberScale.Name = "ClientHandleRubberScale";
            this.ClientHandleRubberScale.ReadOnly = true;
            this.ClientHandleRubberScale.Visible = false;
            // 
            // IOValueRubberScale
            // 
            this.IOValueRubberScale.DataPropertyName = "Value";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle4.NullValue = false;
            this.IOValueRubberScale.DefaultCellStyle = dataGridViewCellStyle4;
            this.IOValueRubberScale.HeaderText = "设置值";
            this.IOValueRubberScale.Name = "IOValueRubberScale";
            this.IOValueRubberScale.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValueRubberScale.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // tabMixer
            // 
            this.tabMixer.Controls.Add(this.dgvMixer);
            this.tabMixer.Location = new System.Drawing.Point(4, 22);
            this.tabMixer.Name = "tabMixer";
            this.tabMixer.Padding = new System.Windows.Forms.Padding(3);
            this.tabMixer.Size = new System.Drawing.Size(527, 323);
            this.tabMixer.TabIndex = 4;
            this.tabMixer.Text = "密炼机配置";
            this.tabMixer.UseVisualStyleBackColor = true;
            // 
            // dgvMixer
            // 
            this.dgvMixer.AllowUserToAddRows = false;
            this.dgvMixer.AllowUserToDeleteRows = false;
            this.dgvMixer.AllowUserToResizeRows = false;
            this.dgvMixer.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvMixer.BackgroundColor = System.Drawing.Color.White;
            this.dgvMixer.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvMixer.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IONameMixer,
            this.ClientHandleMixer,
            this.IOValueMixer});
            this.dgvMixer.ContextMenuStrip = this.cms1;
            this.dgvMixer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvMixer.Location = new System.Drawing.Point(3, 3);
            this.dgvMixer.Name = "dgvMixer";
            this.dgvMixer.RowHeadersVisible = false;
            this.dgvMixer.RowTemplate.Height = 23;
            this.dgvMixer.Size = new System.Drawing.Size(521, 317);
            this.dgvMixer.TabIndex = 2;
            // 
            // IONameMixer
            // 
            this.IONameMixer.DataPropertyName = "ItemName";
            this.IONameMixer.HeaderText = "设置项";
            this.IONameMixer.Name = "IONameMixer";
            this.IONameMixer.ReadOnly = true;
            // 
            // ClientHandleMixer
            // 
            this.ClientHandleMixer.DataPropertyName = "ClientHandle";
            this.ClientHandleMixer.HeaderText = "ClientHandle";
            this.ClientHandleMixer.Name = "ClientHandleMixer";
            this.ClientHandleMixer.ReadOnly = true;
            this.ClientHandleMixer.Visible = false;
            // 
            // IOValueMixer
            // 
            this.IOValueMixer.DataPropertyName = "Value";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle5.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle5.NullValue = false;
            this.IOValueMixer.DefaultCellStyle = dataGridViewCellStyle5;
            this.IOValueMixer.HeaderText = "设置值";
            this.IOValueMixer.Name = "IOValueMixer";
            this.IOValueMixer.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValueMixer.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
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
            // frm_SystemConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 349);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_SystemConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "系统参数设置";
            this.tabControl1.ResumeLayout(false);
            this.tabHostScale.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHostScale)).EndInit();
            this.tabDeputyScale.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeputyScale)).EndInit();
            this.tabLiquidScale.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvLiquidScale)).EndInit();
            this.tabRubberScale.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvRubberScale)).EndInit();
            this.tabMixer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvMixer)).EndInit();
            this.cms1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabHostScale;
        private System.Windows.Forms.DataGridView dgvHostScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn IONameHostScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandleHostScale;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValueHostScale;
        private System.Windows.Forms.TabPage tabDeputyScale;
        private System.Windows.Forms.DataGridView dgvDeputyScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn IONameDeputyScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandleDeputyScale;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValueDeputyScale;
        private System.Windows.Forms.TabPage tabLiquidScale;
        private System.Windows.Forms.DataGridView dgvLiquidScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn IONameLiquidScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandleLiquidScale;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValueLiquidScale;
        private System.Windows.Forms.TabPage tabRubberScale;
        private System.Windows.Forms.DataGridView dgvRubberScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn IONameRubberScale;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandleRubberScale;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValueRubberScale;
        private System.Windows.Forms.TabPage tabMixer;
        private System.Windows.Forms.DataGridView dgvMixer;
        private System.Windows.Forms.DataGridViewTextBoxColumn IONameMixer;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandleMixer;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValueMixer;
        private System.Windows.Forms.ContextMenuStrip cms1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
    }
}
