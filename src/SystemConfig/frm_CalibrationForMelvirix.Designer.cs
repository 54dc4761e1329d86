namespace Melvirix.AutoWeighingSystem.Business.SystemConfig
{
    partial class frm_CalibrationForMelvirix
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.RealTimeControl = new System.Windows.Forms.Integration.ElementHost();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.nudWeight3 = new System.Windows.Forms.NumericUpDown();
            this.label14 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.btnReadZeroValue3 = new System.Windows.Forms.Button();
            this.lblCalibrationValue3 = new System.Windows.Forms.Label();
            this.btnReadCalibrationValue3 = new System.Windows.Forms.Button();
            this.label11 = new System.Windows.Forms.Label();
            this.lblZeroValue3 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.btnZeroSetting3 = new System.Windows.Forms.Button();
            this.btnCalibrate3 = new System.Windows.Forms.Button();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.nudWeight2 = new System.Windows.Forms.NumericUpDown();
            this.label13 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.btnReadZeroValue2 = new System.Windows.Forms.Button();
            this.lblCalibrationValue2 = new System.Windows.Forms.Label();
            this.btnReadCalibrationValue2 = new System.Windows.Forms.Button();
            this.label10 = new System.Windows.Forms.Label();
            this.lblZeroValue2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.btnZeroSetting2 = new System.Windows.Forms.Button();
            this.btnCalibrate2 = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.btnReadZeroValue1 = new System.Windows.Forms.Button();
            this.nudWeight1 = new System.Windows.Forms.NumericUpDown();
            this.btnReadCalibrationValue1 = new System.Windows.Forms.Button();
            this.lblCalibrationValue1 = new System.Windows.Forms.Label();
            this.lblZeroValue1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label12 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnZeroSetting1 = new System.Windows.Forms.Button();
            this.btnCalibrate1 = new System.Windows.Forms.Button();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.groupBox3.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWeight3)).BeginInit();
            this.groupBox2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWeight2)).BeginInit();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudWeight1)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(636, 435);
            this.tabControl1.TabIndex = 3;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.RealTimeControl);
            this.tabPage1.Controls.Add(this.groupBox3);
            this.tabPage1.Controls.Add(this.groupBox2);
            this.tabPage1.Controls.Add(this.groupBox1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Padding = new System.Windows.Forms.Padding(3);
            this.tabPage1.Size = new System.Drawing.Size(628, 409);
            this.tabPage1.TabIndex = 1;
            this.tabPage1.Text = "中间桶校秤";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // RealTimeControl
            // 
            this.RealTimeControl.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.RealTimeControl.Location = new System.Drawing.Point(6, 362);
            this.RealTimeControl.Name = "RealTimeControl";
            this.RealTimeControl.Size = new System.Drawing.Size(611, 41);
            this.RealTimeControl.TabIndex = 4;
            this.RealTimeControl.Text = "elementHost1";
            this.RealTimeControl.Child = null;
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.nudWeight3);
            this.groupBox3.Controls.Add(this.label14);
            this.groupBox3.Controls.Add(this.label7);
            this.groupBox3.Controls.Add(this.btnReadZeroValue3);
            this.groupBox3.Controls.Add(this.lblCalibrationValue3);
            this.groupBox3.Controls.Add(this.btnReadCalibrationValue3);
            this.groupBox3.Controls.Add(this.label11);
            this.groupBox3.Controls.Add(this.lblZeroValue3);
            this.groupBox3.Controls.Add(this.label3);
            this.groupBox3.Controls.Add(this.btnZeroSetting3);
            this.groupBox3.Controls.Add(this.btnCalibrate3);
            this.groupBox3.Location = new System.Drawing.Point(420, 6);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(200, 350);
            this.groupBox3.TabIndex = 3;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "3";
            // 
            // nudWeight3
            // 
            this.nudWeight3.DecimalPlaces = 2;
            this.nudWeight3.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nudWeight3.Location = new System.Drawing.Point(8, 207);
            this.nudWeight3.Maximum = new decimal(new int[] { 655, 0, 0, 0 });
            this.nudWeight3.Name = "nudWeight3";
            this.nudWeight3.Size = new System.Drawing.Size(186, 21);
            this.nudWeight3.TabIndex = 11;
            this.nudWeight3.TabStop = false;
            // 
            // label14
            // 
            this.label14.Location = new System.Drawing.Point(6, 181);
            this.label14.Name = "label14";
            this.label14.Size = new System.Drawing.Size(188, 23);
            this.label14.TabIndex = 10;
            this.label14.Text = "法码重:";
            this.label14.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label7
            // 
            this.label7.Location = new System.Drawing.Point(6, 43);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(188, 23);
            this.label7.TabIndex = 9;
            this.label7.Text = "零点值:";
            this.label7.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnReadZeroValue3
            // 
            this.btnReadZeroValue3.Location = new System.Drawing.Point(6, 17);
            this.btnReadZeroValue3.Name = "btnReadZeroValue3";
            this.btnReadZeroValue3.Size = new System.Drawing.Size(188, 23);
            this.btnReadZeroValue3.TabIndex = 8;
            this.btnReadZeroValue3.Tag = "LS_ReadZeroValue";
            this.btnReadZeroValue3.Text = "1.读零点值";
            this.btnReadZeroValue3.UseVisualStyleBackColor = true;
            this.btnReadZeroValue3.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // lblCalibrationValue3
            // 
            this.lblCalibrationValue3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCalibrationValue3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblCalibrationValue3.Location = new System.Drawing.Point(6, 158);
            this.lblCalibrationValue3.Name = "lblCalibrationValue3";
            this.lblCalibrationValue3.Size = new System.Drawing.Size(188, 23);
            this.lblCalibrationValue3.TabIndex = 7;
            this.lblCalibrationValue3.Tag = "";
            this.lblCalibrationValue3.Text = "0";
            this.lblCalibrationValue3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnReadCalibrationValue3
            // 
            this.btnReadCalibrationValue3.Location = new System.Drawing.Point(6, 92);
            this.btnReadCalibrationValue3.Name = "btnReadCalibrationValue3";
            this.btnReadCalibrationValue3.Size = new System.Drawing.Size(188, 40);
            this.btnReadCalibrationValue3.TabIndex = 6;
            this.btnReadCalibrationValue3.Tag = "LS_ReadCalibrationValue";
            this.btnReadCalibrationValue3.Text = "2.放法码读校秤值";
            this.btnReadCalibrationValue3.UseVisualStyleBackColor = true;
            this.btnReadCalibrationValue3.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // label11
            // 
            this.label11.Location = new System.Drawing.Point(6, 260);
            this.label11.Name = "label11";
            this.label11.Size = new System.Drawing.Size(188, 50);
            this.label11.TabIndex = 5;
            this.label11.Text = "4.取下法码,如果读数不为0,则点下面的归零按钮";
            this.label11.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblZeroValue3
            // 
            this.lblZeroValue3.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblZeroValue3.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblZeroValue3.Location = new System.Drawing.Point(6, 66);
            this.lblZeroValue3.Name = "lblZeroValue3";
            this.lblZeroValue3.Size = new System.Drawing.Size(188, 23);
            this.lblZeroValue3.TabIndex = 4;
            this.lblZeroValue3.Tag = "";
            this.lblZeroValue3.Text = "0";
            this.lblZeroValue3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(6, 135);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(188, 23);
            this.label3.TabIndex = 0;
            this.label3.Text = "校秤值";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnZeroSetting3
            // 
            this.btnZeroSetting3.Location = new System.Drawing.Point(6, 313);
            this.btnZeroSetting3.Name = "btnZeroSetting3";
            this.btnZeroSetting3.Size = new System.Drawing.Size(188, 23);
            this.btnZeroSetting3.TabIndex = 2;
            this.btnZeroSetting3.TabStop = false;
            this.btnZeroSetting3.Tag = "LS_ZeroSetting";
            this.btnZeroSetting3.Text = "归零";
            this.btnZeroSetting3.UseVisualStyleBackColor = true;
            this.btnZeroSetting3.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // btnCalibrate3
            // 
            this.btnCalibrate3.Location = new System.Drawing.Point(6, 234);
            this.btnCalibrate3.Name = "btnCalibrate3";
            this.btnCalibrate3.Size = new System.Drawing.Size(188, 23);
            this.btnCalibrate3.TabIndex = 2;
            this.btnCalibrate3.TabStop = false;
            this.btnCalibrate3.Tag = "LS_Calibrate";
            this.btnCalibrate3.Text = "3.开始校准";
            this.btnCalibrate3.UseVisualStyleBackColor = true;
            this.btnCalibrate3.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.nudWeight2);
            this.groupBox2.Controls.Add(this.label13);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.btnReadZeroValue2);
            this.groupBox2.Controls.Add(this.lblCalibrationValue2);
            this.groupBox2.Controls.Add(this.btnReadCalibrationValue2);
            this.groupBox2.Controls.Add(this.label10);
            this.groupBox2.Controls.Add(this.lblZeroValue2);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Controls.Add(this.btnZeroSetting2);
            this.groupBox2.Controls.Add(this.btnCalibrate2);
            this.groupBox2.Location = new System.Drawing.Point(214, 6);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(200, 350);
            this.groupBox2.TabIndex = 3;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "2";
            // 
            // nudWeight2
            // 
            this.nudWeight2.DecimalPlaces = 2;
            this.nudWeight2.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nudWeight2.Location = new System.Drawing.Point(6, 207);
            this.nudWeight2.Maximum = new decimal(new int[] { 655, 0, 0, 0 });
            this.nudWeight2.Name = "nudWeight2";
            this.nudWeight2.Size = new System.Drawing.Size(188, 21);
            this.nudWeight2.TabIndex = 11;
            this.nudWeight2.TabStop = false;
            // 
            // label13
            // 
            this.label13.Location = new System.Drawing.Point(6, 181);
            this.label13.Name = "label13";
            this.label13.Size = new System.Drawing.Size(188, 23);
            this.label13.TabIndex = 10;
            this.label13.Text = "法码重:";
            this.label13.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label5
            // 
            this.label5.Location = new System.Drawing.Point(6, 43);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(188, 23);
            this.label5.TabIndex = 9;
            this.label5.Text = "零点值:";
            this.label5.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnReadZeroValue2
            // 
            this.btnReadZeroValue2.Location = new System.Drawing.Point(6, 17);
            this.btnReadZeroValue2.Name = "btnReadZeroValue2";
            this.btnReadZeroValue2.Size = new System.Drawing.Size(188, 23);
            this.btnReadZeroValue2.TabIndex = 8;
            this.btnReadZeroValue2.Tag = "AS_ReadZeroValue";
            this.btnReadZeroValue2.Text = "1.读零点值";
            this.btnReadZeroValue2.UseVisualStyleBackColor = true;
            this.btnReadZeroValue2.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // lblCalibrationValue2
            // 
            this.lblCalibrationValue2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCalibrationValue2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblCalibrationValue2.Location = new System.Drawing.Point(6, 158);
            this.lblCalibrationValue2.Name = "lblCalibrationValue2";
            this.lblCalibrationValue2.Size = new System.Drawing.Size(188, 23);
            this.lblCalibrationValue2.TabIndex = 7;
            this.lblCalibrationValue2.Tag = "";
            this.lblCalibrationValue2.Text = "0";
            this.lblCalibrationValue2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // btnReadCalibrationValue2
            // 
            this.btnReadCalibrationValue2.Location = new System.Drawing.Point(6, 92);
            this.btnReadCalibrationValue2.Name = "btnReadCalibrationValue2";
            this.btnReadCalibrationValue2.Size = new System.Drawing.Size(188, 40);
            this.btnReadCalibrationValue2.TabIndex = 6;
            this.btnReadCalibrationValue2.Tag = "AS_ReadCalibrationValue";
            this.btnReadCalibrationValue2.Text = "2.放法码读校秤值";
            this.btnReadCalibrationValue2.UseVisualStyleBackColor = true;
            this.btnReadCalibrationValue2.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // label10
            // 
            this.label10.Location = new System.Drawing.Point(6, 260);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(188, 50);
            this.label10.TabIndex = 5;
            this.label10.Text = "4.取下法码,如果读数不为0,则点下面的归零按钮";
            this.label10.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblZeroValue2
            // 
            this.lblZeroValue2.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblZeroValue2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblZeroValue2.Location = new System.Drawing.Point(6, 66);
            this.lblZeroValue2.Name = "lblZeroValue2";
            this.lblZeroValue2.Size = new System.Drawing.Size(188, 23);
            this.lblZeroValue2.TabIndex = 4;
            this.lblZeroValue2.Tag = "";
            this.lblZeroValue2.Text = "0";
            this.lblZeroValue2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(6, 135);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(188, 23);
            this.label1.TabIndex = 0;
            this.label1.Text = "校秤值";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnZeroSetting2
            // 
            this.btnZeroSetting2.Location = new System.Drawing.Point(6, 313);
            this.btnZeroSetting2.Name = "btnZeroSetting2";
            this.btnZeroSetting2.Size = new System.Drawing.Size(188, 23);
            this.btnZeroSetting2.TabIndex = 2;
            this.btnZeroSetting2.TabStop = false;
            this.btnZeroSetting2.Tag = "AS_ZeroSetting";
            this.btnZeroSetting2.Text = "归零";
            this.btnZeroSetting2.UseVisualStyleBackColor = true;
            this.btnZeroSetting2.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // btnCalibrate2
            // 
            this.btnCalibrate2.Location = new System.Drawing.Point(6, 234);
            this.btnCalibrate2.Name = "btnCalibrate2";
            this.btnCalibrate2.Size = new System.Drawing.Size(188, 23);
            this.btnCalibrate2.TabIndex = 2;
            this.btnCalibrate2.TabStop = false;
            this.btnCalibrate2.Tag = "AS_Calibrate";
            this.btnCalibrate2.Text = "3.开始校准";
            this.btnCalibrate2.UseVisualStyleBackColor = true;
            this.btnCalibrate2.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.btnReadZeroValue1);
            this.groupBox1.Controls.Add(this.nudWeight1);
            this.groupBox1.Controls.Add(this.btnReadCalibrationValue1);
            this.groupBox1.Controls.Add(this.lblCalibrationValue1);
            this.groupBox1.Controls.Add(this.lblZeroValue1);
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.label12);
            this.groupBox1.Controls.Add(this.label6);
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.btnZeroSetting1);
            this.groupBox1.Controls.Add(this.btnCalibrate1);
            this.groupBox1.Location = new System.Drawing.Point(8, 6);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(200, 350);
            this.groupBox1.TabIndex = 3;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "1";
            // 
            // btnReadZeroValue1
            // 
            this.btnReadZeroValue1.Location = new System.Drawing.Point(6, 17);
            this.btnReadZeroValue1.Name = "btnReadZeroValue1";
            this.btnReadZeroValue1.Size = new System.Drawing.Size(188, 23);
            this.btnReadZeroValue1.TabIndex = 0;
            this.btnReadZeroValue1.Tag = "MS_ReadZeroValue";
            this.btnReadZeroValue1.Text = "1.读零点值";
            this.btnReadZeroValue1.UseVisualStyleBackColor = true;
            this.btnReadZeroValue1.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // nudWeight1
            // 
            this.nudWeight1.DecimalPlaces = 2;
            this.nudWeight1.Increment = new decimal(new int[] { 1, 0, 0, 131072 });
            this.nudWeight1.Location = new System.Drawing.Point(8, 207);
            this.nudWeight1.Maximum = new decimal(new int[] { 655, 0, 0, 0 });
            this.nudWeight1.Name = "nudWeight1";
            this.nudWeight1.Size = new System.Drawing.Size(186, 21);
            this.nudWeight1.TabIndex = 5;
            this.nudWeight1.TabStop = false;
            // 
            // btnReadCalibrationValue1
            // 
            this.btnReadCalibrationValue1.Location = new System.Drawing.Point(6, 92);
            this.btnReadCalibrationValue1.Name = "btnReadCalibrationValue1";
            this.btnReadCalibrationValue1.Size = new System.Drawing.Size(188, 40);
            this.btnReadCalibrationValue1.TabIndex = 1;
            this.btnReadCalibrationValue1.Tag = "MS_ReadCalibrationValue";
            this.btnReadCalibrationValue1.Text = "2.放法码读校秤值";
            this.btnReadCalibrationValue1.UseVisualStyleBackColor = true;
            this.btnReadCalibrationValue1.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // lblCalibrationValue1
            // 
            this.lblCalibrationValue1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblCalibrationValue1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblCalibrationValue1.Location = new System.Drawing.Point(6, 158);
            this.lblCalibrationValue1.Name = "lblCalibrationValue1";
            this.lblCalibrationValue1.Size = new System.Drawing.Size(188, 23);
            this.lblCalibrationValue1.TabIndex = 4;
            this.lblCalibrationValue1.Tag = "";
            this.lblCalibrationValue1.Text = "0";
            this.lblCalibrationValue1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblZeroValue1
            // 
            this.lblZeroValue1.Font = new System.Drawing.Font("宋体", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(134)));
            this.lblZeroValue1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(0)))), ((int)(((byte)(192)))));
            this.lblZeroValue1.Location = new System.Drawing.Point(6, 66);
            this.lblZeroValue1.Name = "lblZeroValue1";
            this.lblZeroValue1.Size = new System.Drawing.Size(188, 23);
            this.lblZeroValue1.TabIndex = 4;
            this.lblZeroValue1.Tag = "";
            this.lblZeroValue1.Text = "0";
            this.lblZeroValue1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(6, 260);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(188, 50);
            this.label2.TabIndex = 0;
            this.label2.Text = "4.取下法码,如果读数不为0,则点下面的归零按钮";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label12
            // 
            this.label12.Location = new System.Drawing.Point(6, 181);
            this.label12.Name = "label12";
            this.label12.Size = new System.Drawing.Size(188, 23);
            this.label12.TabIndex = 0;
            this.label12.Text = "法码重:";
            this.label12.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label6
            // 
            this.label6.Location = new System.Drawing.Point(6, 135);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(188, 23);
            this.label6.TabIndex = 0;
            this.label6.Text = "校秤值:";
            this.label6.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(6, 43);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(188, 23);
            this.label4.TabIndex = 0;
            this.label4.Text = "零点值:";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnZeroSetting1
            // 
            this.btnZeroSetting1.Location = new System.Drawing.Point(6, 313);
            this.btnZeroSetting1.Name = "btnZeroSetting1";
            this.btnZeroSetting1.Size = new System.Drawing.Size(188, 23);
            this.btnZeroSetting1.TabIndex = 3;
            this.btnZeroSetting1.TabStop = false;
            this.btnZeroSetting1.Tag = "MS_ZeroSetting";
            this.btnZeroSetting1.Text = "归零";
            this.btnZeroSetting1.UseVisualStyleBackColor = true;
            this.btnZeroSetting1.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // btnCalibrate1
            // 
            this.btnCalibrate1.Location = new System.Drawing.Point(6, 234);
            this.btnCalibrate1.Name = "btnCalibrate1";
            this.btnCalibrate1.Size = new System.Drawing.Size(188, 23);
            this.btnCalibrate1.TabIndex = 2;
            this.btnCalibrate1.TabStop = false;
            this.btnCalibrate1.Tag = "MS_Calibrate";
            this.btnCalibrate1.Text = "3.开始校准";
            this.btnCalibrate1.UseVisualStyleBackColor = true;
            this.btnCalibrate1.Click += new System.EventHandler(this.btnReadZeroValue_Click);
            // 
            // frm_CalibrationForMelvirix
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(636, 435);
            this.Controls.Add(this.tabControl1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frm_CalibrationForMelvirix";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "磅秤校准";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.frm_CalibrationForMelvirix_FormClosing);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frm_CalibrationForMelvirix_FormClosed);
            this.Load += new System.EventHandler(this.frm_CalibrationForMelvirix_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudWeight3)).EndInit();
            this.groupBox2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudWeight2)).EndInit();
            this.groupBox1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.nudWeight1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.NumericUpDown nudWeight3;
        private System.Windows.Forms.Label label14;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Button btnReadZeroValue3;
        private System.Windows.Forms.Label lblCalibrationValue3;
        private System.Windows.Forms.Button btnReadCalibrationValue3;
        private System.Windows.Forms.Label label11;
        private System.Windows.Forms.Label lblZeroValue3;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnZeroSetting3;
        private System.Windows.Forms.Button btnCalibrate3;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.NumericUpDown nudWeight2;
        private System.Windows.Forms.Label label13;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Button btnReadZeroValue2;
        private System.Windows.Forms.Label lblCalibrationValue2;
        private System.Windows.Forms.Button btnReadCalibrationValue2;
        private System.Windows.Forms.Label label10;
        private System.Windows.Forms.Label lblZeroValue2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button btnZeroSetting2;
        private System.Windows.Forms.Button btnCalibrate2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.NumericUpDown nudWeight1;
        private System.Windows.Forms.Button btnReadCalibrationValue1;
        private System.Windows.Forms.Button btnReadZeroValue1;
        private System.Windows.Forms.Label lblCalibrationValue1;
        private System.Windows.Forms.Label lblZeroValue1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label12;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnZeroSetting1;
        private System.Windows.Forms.Button btnCalibrate1;
        private System.Windows.Forms.Integration.ElementHost RealTimeControl;
    }
}
