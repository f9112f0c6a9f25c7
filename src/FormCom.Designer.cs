namespace FenmeLia
{
    partial class FormCom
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
            this.GrpSetting = new System.Windows.Forms.GroupBox();
            this.GrpSend = new System.Windows.Forms.GroupBox();
            this.GrpRecv = new System.Windows.Forms.GroupBox();
            this.CmbPortName = new System.Windows.Forms.ComboBox();
            this.CmbBaudRate = new System.Windows.Forms.ComboBox();
            this.CmbHandShake = new System.Windows.Forms.ComboBox();
            this.BtnConnect = new System.Windows.Forms.Button();
            this.BtnEnable = new System.Windows.Forms.Button();
            this.BtnDisable = new System.Windows.Forms.Button();
            this.SndTextBox = new System.Windows.Forms.TextBox();
            this.RcvTextBox = new System.Windows.Forms.TextBox();
            this.BtnSend = new System.Windows.Forms.Button();
            this.BtnExit = new System.Windows.Forms.Button();
            this.GrpSetting.SuspendLayout();
            this.GrpSend.SuspendLayout();
            this.GrpRecv.SuspendLayout();
            this.SuspendLayout();
            // 
            // GrpSetting
            // 
            this.GrpSetting.Controls.Add(this.CmbHandShake);
            this.GrpSetting.Controls.Add(this.CmbBaudRate);
            this.GrpSetting.Controls.Add(this.CmbPortName);
            this.GrpSetting.Location = new System.Drawing.Point(12, 12);
            this.GrpSetting.Name = "GrpSetting";
            this.GrpSetting.Size = new System.Drawing.Size(586, 69);
            this.GrpSetting.TabIndex = 0;
            this.GrpSetting.TabStop = false;
            this.GrpSetting.Text = "シリアルポート設定";
            // 
            // GrpSend
            // 
            this.GrpSend.Controls.Add(this.BtnSend);
            this.GrpSend.Controls.Add(this.SndTextBox);
            this.GrpSend.Location = new System.Drawing.Point(12, 108);
            this.GrpSend.Name = "GrpSend";
            this.GrpSend.Size = new System.Drawing.Size(764, 268);
            this.GrpSend.TabIndex = 1;
            this.GrpSend.TabStop = false;
            this.GrpSend.Text = "送信データ";
            // 
            // GrpRecv
            // 
            this.GrpRecv.Controls.Add(this.RcvTextBox);
            this.GrpRecv.Location = new System.Drawing.Point(12, 405);
            this.GrpRecv.Name = "GrpRecv";
            this.GrpRecv.Size = new System.Drawing.Size(764, 259);
            this.GrpRecv.TabIndex = 2;
            this.GrpRecv.TabStop = false;
            this.GrpRecv.Text = "受信データ";
            // 
            // CmbPortName
            // 
            this.CmbPortName.FormattingEnabled = true;
            this.CmbPortName.Location = new System.Drawing.Point(6, 26);
            this.CmbPortName.Name = "CmbPortName";
            this.CmbPortName.Size = new System.Drawing.Size(113, 28);
            this.CmbPortName.TabIndex = 0;
            this.CmbPortName.SelectedIndexChanged += new System.EventHandler(this.CmbPortName_SelectedIndexChanged);
            // 
            // CmbBaudRate
            // 
            this.CmbBaudRate.FormattingEnabled = true;
            this.CmbBaudRate.Location = new System.Drawing.Point(149, 26);
            this.CmbBaudRate.Name = "CmbBaudRate";
            this.CmbBaudRate.Size = new System.Drawing.Size(151, 28);
            this.CmbBaudRate.TabIndex = 1;
            // 
            // CmbHandShake
            // 
            this.CmbHandShake.FormattingEnabled = true;
            this.CmbHandShake.Location = new System.Drawing.Point(332, 26);
            this.CmbHandShake.Name = "CmbHandShake";
            this.CmbHandShake.Size = new System.Drawing.Size(239, 28);
            this.CmbHandShake.TabIndex = 2;
            // 
            // BtnConnect
            // 
            this.BtnConnect.Location = new System.Drawing.Point(627, 12);
            this.BtnConnect.Name = "BtnConnect";
            this.BtnConnect.Size = new System.Drawing.Size(149, 29);
            this.BtnConnect.TabIndex = 3;
            this.BtnConnect.Text = "接続";
            this.BtnConnect.UseVisualStyleBackColor = true;
            this.BtnConnect.Click += new System.EventHandler(this.BtnConnect_Click);
            // 
            // BtnEnable
            // 
            this.BtnEnable.Enabled = false;
            this.BtnEnable.Location = new System.Drawing.Point(627, 52);
            this.BtnEnable.Name = "BtnEnable";
            this.BtnEnable.Size = new System.Drawing.Size(61, 29);
            this.BtnEnable.TabIndex = 4;
            this.BtnEnable.Text = "開始";
            this.BtnEnable.UseVisualStyleBackColor = true;
            this.BtnEnable.Click += new System.EventHandler(this.BtnEnable_Click);
            // 
            // BtnDisable
            // 
            this.BtnDisable.Enabled = false;
            this.BtnDisable.Location = new System.Drawing.Point(715, 52);
            this.BtnDisable.Name = "BtnDisable";
            this.BtnDisable.Size = new System.Drawing.Size(61, 29);
            this.BtnDisable.TabIndex = 5;
            this.BtnDisable.Text = "停止";
            this.BtnDisable.UseVisualStyleBackColor = true;
            this.BtnDisable.Click += new System.EventHandler(this.BtnDisable_Click);
            // 
            // SndTextBox
            // 
            this.SndTextBox.Location = new System.Drawing.Point(6, 26);
            this.SndTextBox.Multiline = true;
            this.SndTextBox.Name = "SndTextBox";
            this.SndTextBox.Size = new System.Drawing.Size(752, 194);
            this.SndTextBox.TabIndex = 0;
            // 
            // RcvTextBox
            // 
            this.RcvTextBox.Location = new System.Drawing.Point(6, 26);
            this.RcvTextBox.Multiline = true;
            this.RcvTextBox.Name = "RcvTextBox";
            this.RcvTextBox.Size = new System.Drawing.Size(752, 194);
            this.RcvTextBox.TabIndex = 1;
            // 
            // BtnSend
            // 
            this.BtnSend.Location = new System.Drawing.Point(609, 226);
            this.BtnSend.Name = "BtnSend";
            this.BtnSend.Size = new System.Drawing.Size(149, 29);
            this.BtnSend.TabIndex = 4;
            this.BtnSend.Text = "送信";
            this.BtnSend.UseVisualStyleBackColor = true;
            this.BtnSend.Click += new System.EventHandler(this.BtnSend_Click);
            // 
            // BtnExit
            // 
            this.BtnExit.Location = new System.Drawing.Point(639, 679);
            this.BtnExit.Name = "BtnExit";
            this.BtnExit.Size = new System.Drawing.Size(149, 29);
            this.BtnExit.TabIndex = 4;
            this.BtnExit.Text = "終了";
            this.BtnExit.UseVisualStyleBackColor = true;
            this.BtnExit.Click += new System.EventHandler(this.BtnExit_Click);
            // 
            // FormCom
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 20F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(800, 720);
            this.Controls.Add(this.BtnExit);
            this.Controls.Add(this.BtnDisable);
            this.Controls.Add(this.BtnEnable);
            this.Controls.Add(this.BtnConnect);
            this.Controls.Add(this.GrpRecv);
            this.Controls.Add(this.GrpSend);
            this.Controls.Add(this.GrpSetting);
            this.Name = "FormCom";
            this.Text = "FormCom";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form1_FormClosed);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.GrpSetting.ResumeLayout(false);
            this.GrpSend.ResumeLayout(false);
            this.GrpSend.PerformLayout();
            this.GrpRecv.ResumeLayout(false);
            this.GrpRecv.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox GrpSetting;
        private System.Windows.Forms.ComboBox CmbHandShake;
        private System.Windows.Forms.ComboBox CmbBaudRate;
        private System.Windows.Forms.ComboBox CmbPortName;
        private System.Windows.Forms.GroupBox GrpSend;
        private System.Windows.Forms.Button BtnSend;
        private System.Windows.Forms.TextBox SndTextBox;
        private System.Windows.Forms.GroupBox GrpRecv;
        private System.Windows.Forms.TextBox RcvTextBox;
        private System.Windows.Forms.Button BtnConnect;
        private System.Windows.Forms.Button BtnEnable;
        private System.Windows.Forms.Button BtnDisable;
        private System.Windows.Forms.Button BtnExit;
    }
}
