namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    partial class frm_FactoryScrewConfig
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
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabHostScrew = new System.Windows.Forms.TabPage();
            this.dgvHostScrew = new System.Windows.Forms.DataGridView();
            this.IONameHostScrew = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandleHostScrew = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValueHostScrew = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.tabDeputyScrew = new System.Windows.Forms.TabPage();
            this.dgvDeputyScrew = new System.Windows.Forms.DataGridView();
            this.IONameDeputyScrew = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ClientHandleDeputyScrew = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.IOValueDeputyScrew = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.cms1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiSave = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl1.SuspendLayout();
            this.tabHostScrew.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvHostScrew)).BeginInit();
            this.tabDeputyScrew.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeputyScrew)).BeginInit();
            this.cms1.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabHostScrew);
            this.tabControl1.Controls.Add(this.tabDeputyScrew);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(535, 349);
            this.tabControl1.TabIndex = 4;
            this.tabControl1.SelectedIndexChanged += new System.EventHandler(this.tabControl1_SelectedIndexChanged);
            // 
            // tabHostScrew
            // 
            this.tabHostScrew.Controls.Add(this.dgvHostScrew);
            this.tabHostScrew.Location = new System.Drawing.Point(4, 22);
            this.tabHostScrew.Name = "tabHostScrew";
            this.tabHostScrew.Padding = new System.Windows.Forms.Padding(3);
            this.tabHostScrew.Size = new System.Drawing.Size(527, 323);
            this.tabHostScrew.TabIndex = 0;
            this.tabHostScrew.Text = "主秤螺旋配置";
            this.tabHostScrew.UseVisualStyleBackColor = true;
            // 
            // dgvHostScrew
            // 
            this.dgvHostScrew.AllowUserToAddRows = false;
            this.dgvHostScrew.AllowUserToDeleteRows = false;
            this.dgvHostScrew.AllowUserToResizeRows = false;
            this.dgvHostScrew.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvHostScrew.BackgroundColor = System.Drawing.Color.White;
            this.dgvHostScrew.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvHostScrew.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IONameHostScrew,
            this.ClientHandleHostScrew,
            this.IOValueHostScrew});
            this.dgvHostScrew.ContextMenuStrip = this.cms1;
            this.dgvHostScrew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvHostScrew.Location = new System.Drawing.Point(3, 3);
            this.dgvHostScrew.Name = "dgvHostScrew";
            this.dgvHostScrew.RowHeadersVisible = false;
            this.dgvHostScrew.RowTemplate.Height = 23;
            this.dgvHostScrew.Size = new System.Drawing.Size(521, 317);
            this.dgvHostScrew.TabIndex = 2;
            // 
            // IONameHostScrew
            // 
            this.IONameHostScrew.DataPropertyName = "ItemName";
            this.IONameHostScrew.HeaderText = "设置项";
            this.IONameHostScrew.Name = "IONameHostScrew";
            this.IONameHostScrew.ReadOnly = true;
            // 
            // ClientHandleHostScrew
            // 
            this.ClientHandleHostScrew.DataPropertyName = "ClientHandle";
            this.ClientHandleHostScrew.HeaderText = "ClientHandle";
            this.ClientHandleHostScrew.Name = "ClientHandleHostScrew";
            this.ClientHandleHostScrew.ReadOnly = true;
            this.ClientHandleHostScrew.Visible = false;
            // 
            // IOValueHostScrew
            // 
            this.IOValueHostScrew.DataPropertyName = "Value";
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle1.NullValue = false;
            this.IOValueHostScrew.DefaultCellStyle = dataGridViewCellStyle1;
            this.IOValueHostScrew.HeaderText = "设置值";
            this.IOValueHostScrew.Name = "IOValueHostScrew";
            this.IOValueHostScrew.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValueHostScrew.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // tabDeputyScrew
            // 
            this.tabDeputyScrew.Controls.Add(this.dgvDeputyScrew);
            this.tabDeputyScrew.Location = new System.Drawing.Point(4, 22);
            this.tabDeputyScrew.Name = "tabDeputyScrew";
            this.tabDeputyScrew.Padding = new System.Windows.Forms.Padding(3);
            this.tabDeputyScrew.Size = new System.Drawing.Size(527, 323);
            this.tabDeputyScrew.TabIndex = 1;
            this.tabDeputyScrew.Text = "副秤螺旋配置";
            this.tabDeputyScrew.UseVisualStyleBackColor = true;
            // 
            // dgvDeputyScrew
            // 
            this.dgvDeputyScrew.AllowUserToAddRows = false;
            this.dgvDeputyScrew.AllowUserToDeleteRows = false;
            this.dgvDeputyScrew.AllowUserToResizeRows = false;
            this.dgvDeputyScrew.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvDeputyScrew.BackgroundColor = System.Drawing.Color.White;
            this.dgvDeputyScrew.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvDeputyScrew.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.IONameDeputyScrew,
            this.ClientHandleDeputyScrew,
            this.IOValueDeputyScrew});
            this.dgvDeputyScrew.ContextMenuStrip = this.cms1;
            this.dgvDeputyScrew.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvDeputyScrew.Location = new System.Drawing.Point(3, 3);
            this.dgvDeputyScrew.Name = "dgvDeputyScrew";
            this.dgvDeputyScrew.RowHeadersVisible = false;
            this.dgvDeputyScrew.RowTemplate.Height = 23;
            this.dgvDeputyScrew.Size = new System.Drawing.Size(521, 317);
            this.dgvDeputyScrew.TabIndex = 2;
            // 
            // IONameDeputyScrew
            // 
            this.IONameDeputyScrew.DataPropertyName = "ItemName";
            this.IONameDeputyScrew.HeaderText = "设置项";
            this.IONameDeputyScrew.Name = "IONameDeputyScrew";
            this.IONameDeputyScrew.ReadOnly = true;
            // 
            // ClientHandleDeputyScrew
            // 
            this.ClientHandleDeputyScrew.DataPropertyName = "ClientHandle";
            this.ClientHandleDeputyScrew.HeaderText = "ClientHandle";
            this.ClientHandleDeputyScrew.Name = "ClientHandleDeputyScrew";
            this.ClientHandleDeputyScrew.ReadOnly = true;
            this.ClientHandleDeputyScrew.Visible = false;
            // 
            // IOValueDeputyScrew
            // 
            this.IOValueDeputyScrew.DataPropertyName = "Value";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            dataGridViewCellStyle2.NullValue = false;
            this.IOValueDeputyScrew.DefaultCellStyle = dataGridViewCellStyle2;
            this.IOValueDeputyScrew.HeaderText = "设置值";
            this.IOValueDeputyScrew.Name = "IOValueDeputyScrew";
            this.IOValueDeputyScrew.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.IOValueDeputyScrew.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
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
            // frm_FactoryScrewConfig
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(535, 349);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_FactoryScrewConfig";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "螺旋参数设置";
            this.tabControl1.ResumeLayout(false);
            this.tabHostScrew.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvHostScrew)).EndInit();
            this.tabDeputyScrew.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvDeputyScrew)).EndInit();
            this.cms1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabHostScrew;
        private System.Windows.Forms.DataGridView dgvHostScrew;
        private System.Windows.Forms.DataGridViewTextBoxColumn IONameHostScrew;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandleHostScrew;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValueHostScrew;
        private System.Windows.Forms.TabPage tabDeputyScrew;
        private System.Windows.Forms.DataGridView dgvDeputyScrew;
        private System.Windows.Forms.DataGridViewTextBoxColumn IONameDeputyScrew;
        private System.Windows.Forms.DataGridViewTextBoxColumn ClientHandleDeputyScrew;
        private System.Windows.Forms.DataGridViewCheckBoxColumn IOValueDeputyScrew;
        private System.Windows.Forms.ContextMenuStrip cms1;
        private System.Windows.Forms.ToolStripMenuItem tsmiSave;
    }
}
