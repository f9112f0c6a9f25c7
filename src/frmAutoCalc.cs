/*
 * Scale conversion dialog: from two measured and displayed value pairs it fits a straight line and
 * writes its coefficient and offsets into the owner's grid row at l_cellRow.
 */
using System;
using System.Windows.Forms;

using Microsoft.VisualBasic;

namespace FenmeLia
{
    public partial class frmAutoCalc : Form
    {
        /// <summary>
        /// Column indices in the owner's grid for coefficient, offset 1 and offset 2.
        /// </summary>
        private const int C_KEISU = 3;
        private const int C_OFF1 = 4;
        private const int C_OFF2 = 5;

        private SettingElse l_owner;

        public frmAutoCalc(SettingElse owner)
        {
            InitializeComponent();
            l_owner = owner;
        }

        private void cmdOk_Click(object sender, EventArgs e)
        {
            // Conversion.Val gives 0 for text with no leading number.
            double meas1 = Conversion.Val(txtMeas1.Text);
            double disp1 = Conversion.Val(txtDisp1.Text);
            double meas2 = Conversion.Val(txtMeas2.Text);
            double disp2 = Conversion.Val(txtDisp2.Text);

            // 測定値が同じでは係数が決まらない
            if (meas1 == meas2)
            {
                MessageBox.Show("測定値1と測定値2には異なる値を入力してください。", "警告");
                return;
            }

            // 表示値 = (測定値 + オフセット1) × 係数 + オフセット2 （オフセット1 = 0）
            double keisu = (disp2 - disp1) / (meas2 - meas1);
            DataGridViewRow row = l_owner.dataGridView1.Rows[l_owner.l_cellRow];
            // Example: pairs (1, 10) and (3, 20) give keisu = 10 / 2 = 5 and offset 2 = 10 - 5 × 1
            // = 5, so a measurement of 3 shows (3 + 0) × 5 + 5 = 20.
            row.Cells[C_KEISU].Value = (float)keisu;
            row.Cells[C_OFF1].Value = 0f;
            row.Cells[C_OFF2].Value = (float)(disp1 - keisu * meas1);

            this.Close();
        }

        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
