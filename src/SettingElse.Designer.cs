namespace FenmeLia
{
    partial class SettingElse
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
            this.dataGridView1 = new System.Windows.Forms.DataGridView();
            this.CH = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Tani = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.TaniComme = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Keisu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Offset1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Offset2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Scale = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.UpperLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LowerLimit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.LowBattery = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.DispKetaCtrl = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.cmdUpperBkCol = new System.Windows.Forms.Button();
            this.cmdLowerBkCol = new System.Windows.Forms.Button();
            this.cmdLowBattCol = new System.Windows.Forms.Button();
            this.cmdOk = new System.Windows.Forms.Button();
            this.cmdCancel = new System.Windows.Forms.Button();
            this.cmdMiddleBkCol = new System.Windows.Forms.Button();
            this.cmbTani = new System.Windows.Forms.ComboBox();
            this.cmbDispPoint = new System.Windows.Forms.ComboBox();
            this.ColorDialog1 = new System.Windows.Forms.ColorDialog();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView1
            // 
            this.dataGridView1.AllowUserToAddRows = false;
            this.dataGridView1.AllowUserToDeleteRows = false;
            this.dataGridView1.AllowUserToResizeRows = false;
            this.dataGridView1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.dataGridView1.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            this.dataGridView1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.CH,
            this.Tani,
            this.TaniComme,
            this.Keisu,
            this.Offset1,
            this.Offset2,
            this.Scale,
            this.UpperLimit,
            this.LowerLimit,
            this.LowBattery,
            this.DispKetaCtrl});
            this.dataGridView1.Location = new System.Drawing.Point(14, 39);
            this.dataGridView1.Margin = new System.Windows.Forms.Padding(4, 3, 4, 3);
            this.dataGridView1.MultiSelect = false;
            this.dataGridView1.Name = "dataGridView1";
            this.dataGridView1.RowHeadersWidth = 51;
            this.dataGridView1.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dataGridView1.RowTemplate.Height = 29;
            this.dataGridView1.Size = new System.Drawing.Size(1085, 315);
            this.dataGridView1.TabIndex = 0;
            this.dataGridView1.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridView1_CellBeginEdit);
            this.dataGridView1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellClick);
            this.dataGridView1.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellContentClick);
            this.dataGridView1.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEndEdit);
            this.dataGridView1.CellEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView1_CellEnter);
            this.dataGridView1.Scroll += new System.Windows.Forms.ScrollEventHandler(this.dataGridView1_Scroll);
            this.dataGridView1.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.dataGridView1_PreviewKeyDown);
            // 
            // CH
            // 
            this.CH.HeaderText = "ch番号";
            this.CH.MinimumWidth = 6;
            this.CH.Name = "CH";
            this.CH.ReadOnly = true;
            this.CH.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.CH.Width = 75;
            // 
            // Tani
            // 
            this.Tani.HeaderText = "単位";
            this.Tani.MinimumWidth = 6;
            this.Tani.Name = "Tani";
            this.Tani.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Tani.Width = 108;
            // 
            // TaniComme
            // 
            this.TaniComme.HeaderText = "単位コメント";
            this.TaniComme.MinimumWidth = 6;
            this.TaniComme.Name = "TaniComme";
            this.TaniComme.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.TaniComme.Width = 108;
            // 
            // Keisu
            // 
            this.Keisu.HeaderText = "係数";
            this.Keisu.MinimumWidth = 6;
            this.Keisu.Name = "Keisu";
            this.Keisu.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Keisu.Width = 108;
            // 
            // Offset1
            // 
            this.Offset1.HeaderText = "オフセット1";
            this.Offset1.MinimumWidth = 6;
            this.Offset1.Name = "Offset1";
            this.Offset1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Offset1.Width = 108;
            // 
            // Offset2
            // 
            this.Offset2.HeaderText = "オフセット2";
            this.Offset2.MinimumWidth = 6;
            this.Offset2.Name = "Offset2";
            this.Offset2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Offset2.Width = 108;
            // 
            // Scale
            // 
            this.Scale.HeaderText = "スケール設定";
            this.Scale.MinimumWidth = 6;
            this.Scale.Name = "Scale";
            this.Scale.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.Scale.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.Scale.Width = 108;
            // 
            // UpperLimit
            // 
            this.UpperLimit.HeaderText = "上限値";
            this.UpperLimit.MinimumWidth = 6;
            this.UpperLimit.Name = "UpperLimit";
            this.UpperLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.UpperLimit.Width = 108;
            // 
            // LowerLimit
            // 
            this.LowerLimit.HeaderText = "下限値";
            this.LowerLimit.MinimumWidth = 6;
            this.LowerLimit.Name = "LowerLimit";
            this.LowerLimit.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LowerLimit.Width = 108;
            // 
            // LowBattery
            // 
            this.LowBattery.HeaderText = "電圧低下警告";
            this.LowBattery.MinimumWidth = 6;
            this.LowBattery.Name = "LowBattery";
            this.LowBattery.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.LowBattery.Width = 108;
            // 
            // DispKetaCtrl
            // 
            this.DispKetaCtrl.HeaderText = "小数桁制限";
            this.DispKetaCtrl.MinimumWidth = 6;
            this.DispKetaCtrl.Name = "DispKetaCtrl";
            this.DispKetaCtrl.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.DispKetaCtrl.Width = 108;
            // 
            // cmdUpperBkCol
            // 
            this.cmdUpperBkCol.Location = new System.Drawing.Point(697, 11);
            this.cmdUpperBkCol.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdUpperBkCol.Name = "cmdUpperBkCol";
            this.cmdUpperBkCol.Size = new System.Drawing.Size(88, 22);
            this.cmdUpperBkCol.TabIndex = 1;
            this.cmdUpperBkCol.Text = "上限値色";
            this.cmdUpperBkCol.UseVisualStyleBackColor = true;
            this.cmdUpperBkCol.Click += new System.EventHandler(this.cmdUpperBkCol_Click);
            // 
            // cmdLowerBkCol
            // 
            this.cmdLowerBkCol.Location = new System.Drawing.Point(787, 11);
            this.cmdLowerBkCol.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdLowerBkCol.Name = "cmdLowerBkCol";
            this.cmdLowerBkCol.Size = new System.Drawing.Size(94, 22);
            this.cmdLowerBkCol.TabIndex = 2;
            this.cmdLowerBkCol.Text = "下限値色";
            this.cmdLowerBkCol.UseVisualStyleBackColor = true;
            this.cmdLowerBkCol.Click += new System.EventHandler(this.cmdLowerBkCol_Click);
            // 
            // cmdLowBattCol
            // 
            this.cmdLowBattCol.Location = new System.Drawing.Point(879, 11);
            this.cmdLowBattCol.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdLowBattCol.Name = "cmdLowBattCol";
            this.cmdLowBattCol.Size = new System.Drawing.Size(106, 22);
            this.cmdLowBattCol.TabIndex = 3;
            this.cmdLowBattCol.Text = "電圧低下警告色";
            this.cmdLowBattCol.UseVisualStyleBackColor = true;
            this.cmdLowBattCol.Click += new System.EventHandler(this.cmdLowBattCol_Click);
            // 
            // cmdOk
            // 
            this.cmdOk.Location = new System.Drawing.Point(445, 380);
            this.cmdOk.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdOk.Name = "cmdOk";
            this.cmdOk.Size = new System.Drawing.Size(94, 34);
            this.cmdOk.TabIndex = 4;
            this.cmdOk.Text = "&OK";
            this.cmdOk.UseVisualStyleBackColor = true;
            this.cmdOk.Click += new System.EventHandler(this.cmdOk_Click);
            // 
            // cmdCancel
            // 
            this.cmdCancel.Location = new System.Drawing.Point(571, 380);
            this.cmdCancel.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdCancel.Name = "cmdCancel";
            this.cmdCancel.Size = new System.Drawing.Size(88, 34);
            this.cmdCancel.TabIndex = 5;
            this.cmdCancel.Text = "&Cancel";
            this.cmdCancel.UseVisualStyleBackColor = true;
            this.cmdCancel.Click += new System.EventHandler(this.cmdCancel_Click);
            // 
            // cmdMiddleBkCol
            // 
            this.cmdMiddleBkCol.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point);
            this.cmdMiddleBkCol.Location = new System.Drawing.Point(787, 382);
            this.cmdMiddleBkCol.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmdMiddleBkCol.Name = "cmdMiddleBkCol";
            this.cmdMiddleBkCol.Size = new System.Drawing.Size(148, 30);
            this.cmdMiddleBkCol.TabIndex = 6;
            this.cmdMiddleBkCol.Text = "中間色設定...";
            this.cmdMiddleBkCol.UseVisualStyleBackColor = true;
            this.cmdMiddleBkCol.Visible = false;
            // 
            // cmbTani
            // 
            this.cmbTani.FormattingEnabled = true;
            this.cmbTani.Location = new System.Drawing.Point(65, 375);
            this.cmbTani.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbTani.Name = "cmbTani";
            this.cmbTani.Size = new System.Drawing.Size(133, 23);
            this.cmbTani.TabIndex = 7;
            this.cmbTani.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbTani_KeyDown);
            this.cmbTani.Leave += new System.EventHandler(this.cmbTani_Leave);
            // 
            // cmbDispPoint
            // 
            this.cmbDispPoint.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbDispPoint.FormattingEnabled = true;
            this.cmbDispPoint.Location = new System.Drawing.Point(202, 376);
            this.cmbDispPoint.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.cmbDispPoint.Name = "cmbDispPoint";
            this.cmbDispPoint.Size = new System.Drawing.Size(133, 23);
            this.cmbDispPoint.TabIndex = 8;
            this.cmbDispPoint.KeyDown += new System.Windows.Forms.KeyEventHandler(this.cmbDispPoint_KeyDown);
            this.cmbDispPoint.Leave += new System.EventHandler(this.cmbDispPoint_Leave);
            // 
            // SettingElse
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1110, 423);
            this.Controls.Add(this.cmbDispPoint);
            this.Controls.Add(this.cmbTani);
            this.Controls.Add(this.cmdMiddleBkCol);
            this.Controls.Add(this.cmdCancel);
            this.Controls.Add(this.cmdOk);
            this.Controls.Add(this.cmdLowBattCol);
            this.Controls.Add(this.cmdLowerBkCol);
            this.Controls.Add(this.cmdUpperBkCol);
            this.Controls.Add(this.dataGridView1);
            this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(1126, 462);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(1126, 462);
            this.Name = "SettingElse";
            this.Text = "単位・上限・下限設定";
            this.Load += new System.EventHandler(this.SettingElse_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView1)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Button cmdUpperBkCol;
        private System.Windows.Forms.Button cmdLowerBkCol;
        private System.Windows.Forms.Button cmdLowBattCol;
        private System.Windows.Forms.Button cmdOk;
        private System.Windows.Forms.Button cmdCancel;
        private System.Windows.Forms.Button cmdMiddleBkCol;
        private System.Windows.Forms.ComboBox cmbTani;
        private System.Windows.Forms.ComboBox cmbDispPoint;
        private System.Windows.Forms.ColorDialog ColorDialog1;
        private System.Windows.Forms.DataGridViewTextBoxColumn CH;
        private System.Windows.Forms.DataGridViewTextBoxColumn Tani;
        private System.Windows.Forms.DataGridViewTextBoxColumn TaniComme;
        private System.Windows.Forms.DataGridViewTextBoxColumn Keisu;
        private System.Windows.Forms.DataGridViewTextBoxColumn Offset1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Offset2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Scale;
        private System.Windows.Forms.DataGridViewTextBoxColumn UpperLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn LowerLimit;
        private System.Windows.Forms.DataGridViewTextBoxColumn LowBattery;
        private System.Windows.Forms.DataGridViewTextBoxColumn DispKetaCtrl;
        public System.Windows.Forms.DataGridView dataGridView1;
    }
}
