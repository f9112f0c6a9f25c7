namespace FenmeLia
{
    partial class frmAutoCalc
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
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.txtMeas1 = new FenmeLia.CustomControlLibrary.CustomTextBox();
            this.txtDisp1 = new FenmeLia.CustomControlLibrary.CustomTextBox();
            this.txtMeas2 = new FenmeLia.CustomControlLibrary.CustomTextBox();
            this.txtDisp2 = new FenmeLia.CustomControlLibrary.CustomTextBox();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(20, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(59, 15);
            this.label1.Text = "測定値1";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(220, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(59, 15);
            this.label2.Text = "表示値1";
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(20, 60);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(59, 15);
            this.label3.Text = "測定値2";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(220, 60);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(59, 15);
            this.label4.Text = "表示値2";
            // 
            // txtMeas1
            // 
            this.txtMeas1.AllowMinus = true;
            this.txtMeas1.CheckedKind = FenmeLia.CustomControlLibrary.InputCheckedKind.Decimal;
            this.txtMeas1.CheckedTiming = FenmeLia.CustomControlLibrary.InputCheckedTiming.Validating;
            this.txtMeas1.DecimalPlace = 4;
            this.txtMeas1.Location = new System.Drawing.Point(90, 17);
            this.txtMeas1.Name = "txtMeas1";
            this.txtMeas1.Size = new System.Drawing.Size(100, 22);
            this.txtMeas1.TabIndex = 0;
            // 
            // txtDisp1
            // 
            this.txtDisp1.AllowMinus = true;
            this.txtDisp1.CheckedKind = FenmeLia.CustomControlLibrary.InputCheckedKind.Decimal;
            this.txtDisp1.CheckedTiming = FenmeLia.CustomControlLibrary.InputCheckedTiming.Validating;
            this.txtDisp1.DecimalPlace = 4;
            this.txtDisp1.Location = new System.Drawing.Point(290, 17);
            this.txtDisp1.Name = "txtDisp1";
            this.txtDisp1.Size = new System.Drawing.Size(100, 22);
            this.txtDisp1.TabIndex = 1;
            // 
            // txtMeas2
            // 
            this.txtMeas2.AllowMinus = true;
            this.txtMeas2.CheckedKind = FenmeLia.CustomControlLibrary.InputCheckedKind.Decimal;
            this.txtMeas2.CheckedTiming = FenmeLia.CustomControlLibrary.InputCheckedTiming.Validating;
            this.txtMeas2.DecimalPlace = 4;
            this.txtMeas2.Location = new System.Drawing.Point(90, 57);
            this.txtMeas2.Name = "txtMeas2";
            this.txtMeas2.Size = new System.Drawing.Size(100, 22);
            this.txtMeas2.TabIndex = 2;
            // 
            // txtDisp2
            // 
            this.txtDisp2.AllowMinus = true;
            this.txtDisp2.CheckedKind = FenmeLia.CustomControlLibrary.InputCheckedKind.Decimal;
            this.txtDisp2.CheckedTiming = FenmeLia.CustomControlLibrary.InputCheckedTiming.Validating;
            this.txtDisp2.DecimalPlace = 4;
            this.txtDisp2.Location = new System.Drawing.Point(290, 57);
            this.txtDisp2.Name = "txtDisp2";
            this.txtDisp2.Size = new System.Drawing.Size(100, 22);
            this.txtDisp2.TabIndex = 3;
            // 
            // cmdOk
            // 
            this.cmdOk.Location = new System.Drawing.Point(110, 100);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(88, 30);
            this.cmdOk.TabIndex = 4;
            this.cmdOk.Text = "&OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.CausesValidation = false;
            this.cmdCancel.Location = new System.Drawing.Point(220, 100);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(88, 30);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // frmAutoCalc
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(420, 150);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.txtDisp2);
            this.Controls.Add(this.txtMeas2);
            this.Controls.Add(this.txtDisp1);
            this.Controls.Add(this.txtMeas1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmAutoCalc";
            this.Text = "スケール変換";
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private FenmeLia.CustomControlLibrary.CustomTextBox txtMeas1;
        private FenmeLia.CustomControlLibrary.CustomTextBox txtDisp1;
        private FenmeLia.CustomControlLibrary.CustomTextBox txtMeas2;
        private FenmeLia.CustomControlLibrary.CustomTextBox txtDisp2;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
    }
}
