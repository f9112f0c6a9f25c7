/*
 * Dialog for the number of pictures shown (1-4): on load it shows Common.Def.g_maxPicture, OK
 * stores the chosen number, and Cancel closes without changing it.
 */
using System;
using System.Windows.Forms;

namespace FenmeLia
{
    public partial class Picture : Form
    {
        public Picture()
        {
            InitializeComponent();
        }

        private void Picture_Load(object sender, EventArgs e)
        {
            this.comboBox1.Text = Common.Def.g_maxPicture.ToString();
        }

        private void button1_Click(object sender, EventArgs e)
        {
            if (this.comboBox1.SelectedIndex >= 0)
            {
                Common.Def.g_maxPicture = this.comboBox1.SelectedIndex + 1;
            }
            Close();
        }

        private void button2_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
