namespace ble_hub
{
    partial class FormMain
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
            this.textBoxOutput = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxTSDevName = new System.Windows.Forms.TextBox();
            this.textBoxHRDevName = new System.Windows.Forms.TextBox();
            this.textBoxTSServiceId = new System.Windows.Forms.TextBox();
            this.textBoxHRServiceId = new System.Windows.Forms.TextBox();
            this.textBoxTSCharId = new System.Windows.Forms.TextBox();
            this.textBoxHRCharId = new System.Windows.Forms.TextBox();
            this.textBoxTSValue = new System.Windows.Forms.TextBox();
            this.textBoxHRValue = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label5 = new System.Windows.Forms.Label();
            this.label6 = new System.Windows.Forms.Label();
            this.label7 = new System.Windows.Forms.Label();
            this.label8 = new System.Windows.Forms.Label();
            this.buttonConnect = new System.Windows.Forms.Button();
            this.buttonSimulate = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxFilePath = new System.Windows.Forms.TextBox();
            this.buttonLoad = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.textBoxSpeedMin = new System.Windows.Forms.TextBox();
            this.textBoxSpeedMax = new System.Windows.Forms.TextBox();
            this.textBoxHRMin = new System.Windows.Forms.TextBox();
            this.textBoxHRMax = new System.Windows.Forms.TextBox();
            this.label9 = new System.Windows.Forms.Label();
            this.label10 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // textBoxOutput
            // 
            this.textBoxOutput.Location = new System.Drawing.Point(35, 212);
            this.textBoxOutput.Multiline = true;
            this.textBoxOutput.Name = "textBoxOutput";
            this.textBoxOutput.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.textBoxOutput.Size = new System.Drawing.Size(935, 180);
            this.textBoxOutput.TabIndex = 1;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(36, 108);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Trainer Speed:";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(37, 144);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(62, 13);
            this.label3.TabIndex = 1;
            this.label3.Text = "Heart Rate:";
            // 
            // textBoxTSDevName
            // 
            this.textBoxTSDevName.Location = new System.Drawing.Point(118, 105);
            this.textBoxTSDevName.Name = "textBoxTSDevName";
            this.textBoxTSDevName.Size = new System.Drawing.Size(180, 20);
            this.textBoxTSDevName.TabIndex = 2;
            this.textBoxTSDevName.TextChanged += new System.EventHandler(this.textBoxTSDevName_TextChanged);
            // 
            // textBoxHRDevName
            // 
            this.textBoxHRDevName.Location = new System.Drawing.Point(118, 140);
            this.textBoxHRDevName.Name = "textBoxHRDevName";
            this.textBoxHRDevName.Size = new System.Drawing.Size(180, 20);
            this.textBoxHRDevName.TabIndex = 2;
            this.textBoxHRDevName.TextChanged += new System.EventHandler(this.textBoxHRDevName_TextChanged);
            // 
            // textBoxTSServiceId
            // 
            this.textBoxTSServiceId.Location = new System.Drawing.Point(317, 105);
            this.textBoxTSServiceId.Name = "textBoxTSServiceId";
            this.textBoxTSServiceId.Size = new System.Drawing.Size(167, 20);
            this.textBoxTSServiceId.TabIndex = 2;
            this.textBoxTSServiceId.TextChanged += new System.EventHandler(this.textBoxTSServiceId_TextChanged);
            // 
            // textBoxHRServiceId
            // 
            this.textBoxHRServiceId.Location = new System.Drawing.Point(317, 140);
            this.textBoxHRServiceId.Name = "textBoxHRServiceId";
            this.textBoxHRServiceId.Size = new System.Drawing.Size(167, 20);
            this.textBoxHRServiceId.TabIndex = 2;
            this.textBoxHRServiceId.TextChanged += new System.EventHandler(this.textBoxHRServiceId_TextChanged);
            // 
            // textBoxTSCharId
            // 
            this.textBoxTSCharId.Location = new System.Drawing.Point(499, 105);
            this.textBoxTSCharId.Name = "textBoxTSCharId";
            this.textBoxTSCharId.Size = new System.Drawing.Size(147, 20);
            this.textBoxTSCharId.TabIndex = 2;
            this.textBoxTSCharId.TextChanged += new System.EventHandler(this.textBoxTSCharId_TextChanged);
            // 
            // textBoxHRCharId
            // 
            this.textBoxHRCharId.Location = new System.Drawing.Point(499, 140);
            this.textBoxHRCharId.Name = "textBoxHRCharId";
            this.textBoxHRCharId.Size = new System.Drawing.Size(147, 20);
            this.textBoxHRCharId.TabIndex = 2;
            this.textBoxHRCharId.TextChanged += new System.EventHandler(this.textBoxHRCharId_TextChanged);
            // 
            // textBoxTSValue
            // 
            this.textBoxTSValue.Location = new System.Drawing.Point(662, 105);
            this.textBoxTSValue.Name = "textBoxTSValue";
            this.textBoxTSValue.Size = new System.Drawing.Size(102, 20);
            this.textBoxTSValue.TabIndex = 2;
            // 
            // textBoxHRValue
            // 
            this.textBoxHRValue.Location = new System.Drawing.Point(662, 140);
            this.textBoxHRValue.Name = "textBoxHRValue";
            this.textBoxHRValue.Size = new System.Drawing.Size(102, 20);
            this.textBoxHRValue.TabIndex = 2;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(39, 80);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(73, 13);
            this.label4.TabIndex = 3;
            this.label4.Text = "=== Type ===";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(156, 80);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(83, 13);
            this.label5.TabIndex = 3;
            this.label5.Text = "=== Device ===";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Location = new System.Drawing.Point(341, 80);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(85, 13);
            this.label6.TabIndex = 3;
            this.label6.Text = "=== Service ===";
            // 
            // label7
            // 
            this.label7.AutoSize = true;
            this.label7.Location = new System.Drawing.Point(515, 80);
            this.label7.Name = "label7";
            this.label7.Size = new System.Drawing.Size(113, 13);
            this.label7.TabIndex = 3;
            this.label7.Text = "=== Characteristic ===";
            // 
            // label8
            // 
            this.label8.AutoSize = true;
            this.label8.Location = new System.Drawing.Point(673, 80);
            this.label8.Name = "label8";
            this.label8.Size = new System.Drawing.Size(76, 13);
            this.label8.TabIndex = 3;
            this.label8.Text = "=== Value ===";
            // 
            // buttonConnect
            // 
            this.buttonConnect.Location = new System.Drawing.Point(451, 168);
            this.buttonConnect.Name = "buttonConnect";
            this.buttonConnect.Size = new System.Drawing.Size(75, 23);
            this.buttonConnect.TabIndex = 4;
            this.buttonConnect.Text = "Connect";
            this.buttonConnect.UseVisualStyleBackColor = true;
            this.buttonConnect.Click += new System.EventHandler(this.buttonConnect_Click);
            // 
            // buttonSimulate
            // 
            this.buttonSimulate.Location = new System.Drawing.Point(846, 168);
            this.buttonSimulate.Name = "buttonSimulate";
            this.buttonSimulate.Size = new System.Drawing.Size(75, 23);
            this.buttonSimulate.TabIndex = 4;
            this.buttonSimulate.Text = "Simulate";
            this.buttonSimulate.UseVisualStyleBackColor = true;
            this.buttonSimulate.Click += new System.EventHandler(this.buttonSimulate_Click);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(36, 34);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(51, 13);
            this.label1.TabIndex = 5;
            this.label1.Text = "File Path:";
            // 
            // textBoxFilePath
            // 
            this.textBoxFilePath.Location = new System.Drawing.Point(118, 31);
            this.textBoxFilePath.Name = "textBoxFilePath";
            this.textBoxFilePath.Size = new System.Drawing.Size(690, 20);
            this.textBoxFilePath.TabIndex = 2;
            this.textBoxFilePath.TextChanged += new System.EventHandler(this.textBoxFilePath_TextChanged);
            // 
            // buttonLoad
            // 
            this.buttonLoad.Location = new System.Drawing.Point(814, 29);
            this.buttonLoad.Name = "buttonLoad";
            this.buttonLoad.Size = new System.Drawing.Size(75, 23);
            this.buttonLoad.TabIndex = 6;
            this.buttonLoad.Text = "Load";
            this.buttonLoad.UseVisualStyleBackColor = true;
            this.buttonLoad.Click += new System.EventHandler(this.buttonLoad_Click);
            // 
            // buttonSave
            // 
            this.buttonSave.Location = new System.Drawing.Point(895, 29);
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.Size = new System.Drawing.Size(75, 23);
            this.buttonSave.TabIndex = 7;
            this.buttonSave.Text = "Save";
            this.buttonSave.UseVisualStyleBackColor = true;
            this.buttonSave.Click += new System.EventHandler(this.buttonSave_Click);
            // 
            // textBoxSpeedMin
            // 
            this.textBoxSpeedMin.Location = new System.Drawing.Point(814, 105);
            this.textBoxSpeedMin.Name = "textBoxSpeedMin";
            this.textBoxSpeedMin.Size = new System.Drawing.Size(72, 20);
            this.textBoxSpeedMin.TabIndex = 8;
            this.textBoxSpeedMin.TextChanged += new System.EventHandler(this.textBoxSpeedMin_TextChanged);
            // 
            // textBoxSpeedMax
            // 
            this.textBoxSpeedMax.Location = new System.Drawing.Point(895, 105);
            this.textBoxSpeedMax.Name = "textBoxSpeedMax";
            this.textBoxSpeedMax.Size = new System.Drawing.Size(72, 20);
            this.textBoxSpeedMax.TabIndex = 8;
            this.textBoxSpeedMax.TextChanged += new System.EventHandler(this.textBoxSpeedMax_TextChanged);
            // 
            // textBoxHRMin
            // 
            this.textBoxHRMin.Location = new System.Drawing.Point(814, 141);
            this.textBoxHRMin.Name = "textBoxHRMin";
            this.textBoxHRMin.Size = new System.Drawing.Size(72, 20);
            this.textBoxHRMin.TabIndex = 8;
            this.textBoxHRMin.TextChanged += new System.EventHandler(this.textBoxHRMin_TextChanged);
            // 
            // textBoxHRMax
            // 
            this.textBoxHRMax.Location = new System.Drawing.Point(895, 141);
            this.textBoxHRMax.Name = "textBoxHRMax";
            this.textBoxHRMax.Size = new System.Drawing.Size(72, 20);
            this.textBoxHRMax.TabIndex = 8;
            this.textBoxHRMax.TextChanged += new System.EventHandler(this.textBoxHRMax_TextChanged);
            // 
            // label9
            // 
            this.label9.AutoSize = true;
            this.label9.Location = new System.Drawing.Point(816, 80);
            this.label9.Name = "label9";
            this.label9.Size = new System.Drawing.Size(66, 13);
            this.label9.TabIndex = 3;
            this.label9.Text = "=== Min ===";
            // 
            // label10
            // 
            this.label10.AutoSize = true;
            this.label10.Location = new System.Drawing.Point(898, 80);
            this.label10.Name = "label10";
            this.label10.Size = new System.Drawing.Size(69, 13);
            this.label10.TabIndex = 3;
            this.label10.Text = "=== Max ===";
            // 
            // FormMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1010, 404);
            this.Controls.Add(this.textBoxHRMax);
            this.Controls.Add(this.textBoxSpeedMax);
            this.Controls.Add(this.textBoxHRMin);
            this.Controls.Add(this.textBoxSpeedMin);
            this.Controls.Add(this.buttonSave);
            this.Controls.Add(this.buttonLoad);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.buttonSimulate);
            this.Controls.Add(this.buttonConnect);
            this.Controls.Add(this.textBoxOutput);
            this.Controls.Add(this.label10);
            this.Controls.Add(this.label9);
            this.Controls.Add(this.label8);
            this.Controls.Add(this.textBoxTSServiceId);
            this.Controls.Add(this.label7);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label6);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label5);
            this.Controls.Add(this.textBoxFilePath);
            this.Controls.Add(this.textBoxTSDevName);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.textBoxHRDevName);
            this.Controls.Add(this.textBoxHRValue);
            this.Controls.Add(this.textBoxHRServiceId);
            this.Controls.Add(this.textBoxTSValue);
            this.Controls.Add(this.textBoxTSCharId);
            this.Controls.Add(this.textBoxHRCharId);
            this.Name = "FormMain";
            this.Text = "Sensor Hub";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormMain_FormClosing);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.TextBox textBoxOutput;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox textBoxTSDevName;
        private System.Windows.Forms.TextBox textBoxHRDevName;
        private System.Windows.Forms.TextBox textBoxTSServiceId;
        private System.Windows.Forms.TextBox textBoxHRServiceId;
        private System.Windows.Forms.TextBox textBoxTSCharId;
        private System.Windows.Forms.TextBox textBoxHRCharId;
        private System.Windows.Forms.TextBox textBoxTSValue;
        private System.Windows.Forms.TextBox textBoxHRValue;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.Label label7;
        private System.Windows.Forms.Label label8;
        private System.Windows.Forms.Button buttonConnect;
        private System.Windows.Forms.Button buttonSimulate;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox textBoxFilePath;
        private System.Windows.Forms.Button buttonLoad;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.TextBox textBoxSpeedMin;
        private System.Windows.Forms.TextBox textBoxSpeedMax;
        private System.Windows.Forms.TextBox textBoxHRMin;
        private System.Windows.Forms.TextBox textBoxHRMax;
        private System.Windows.Forms.Label label9;
        private System.Windows.Forms.Label label10;
    }
}
