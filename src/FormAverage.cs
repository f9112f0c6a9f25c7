/*
 * Dialog for the moving-average count: on load it shows Common.Def.g_ave_max, OK writes the typed
 * value back with a floor of 1, and Cancel closes without changing it.
 */
using System;
using System.Windows.Forms;

namespace FenmeLia
{
    public partial class FormAverage : Form
    {
        public FormAverage()
        {
            InitializeComponent();
        }

        private void FormAverage_Load(object sender, System.EventArgs e)
        {
            this.textBox1.Text = Common.Def.g_ave_max.ToString();
        }

        private void button1_Click(object sender, System.EventArgs e)
        {
            byte i = 0;

            // Text that does not parse as a byte (0–255) leaves the stored value unchanged.
            if (Byte.TryParse(this.textBox1.Text, out i) == true)
            {
                Common.Def.g_ave_max = Byte.Parse(this.textBox1.Text);
            }

            // A typed 0 is raised to 1 here.
            if (Common.Def.g_ave_max < 1)
            {
                Common.Def.g_ave_max = 1;
            }

            if (Common.Def.g_ave_max > 255)
            {
                Common.Def.g_ave_max = 255;
            }

            Close();
        }

        private void button2_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void textBox1_Leave(object sender, System.EventArgs e)
        {
        }
    }
}
