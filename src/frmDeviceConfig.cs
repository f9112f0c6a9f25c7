/*
 * Receiver settings window: a row per configured port and a column per item of
 * Common.Device.DeviceWriteData (the device code is read-only). The write button takes the edited
 * values (hex) into DeviceWriteData, sends the ten items to each port one at a time, waiting for
 * each answer, and says whether all were answered.
 */
using System;
using System.Windows.Forms;
using FenmeLia.Common;

namespace FenmeLia
{
    public partial class frmDeviceConfig : Form
    {
        /// <summary>
        /// Header order fixes each item's cell index: btnWrite_Click reads cells 2 to 11 by
        /// position, so moving a header breaks the mapping. Columns 0 and 1 (port and device code)
        /// are made read-only below and are never written back.
        /// </summary>
        private static readonly string[] ColName = { "ポート", "呼出コード", "AC24", "CM24", "ID24", "SGP92", "GP92", "ID92", "SMP", "PORT", "UN24", "UN92" };

        private Com[] m_Com;
        /// <summary>
        /// When false, it also ends both write loops early, so no later item or port is sent.
        /// </summary>
        private bool m_WriteEnd;        // 最後の書き込みで全項目の応答があったか

        public frmDeviceConfig()
        {
            InitializeComponent();

            foreach (string name in ColName)
            {
                dataGridView1.Columns.Add(name, name);
            }
            dataGridView1.Columns[0].ReadOnly = true;
            dataGridView1.Columns[1].ReadOnly = true;
        }

        internal void SetComInfo(Com[] com)
        {
            m_Com = com;

            // btnWrite_Click indexes Device.DeviceWriteData and m_Com with the same row index, so
            // rows must stay in the order of Def.ComPortName.
            for (int i = 0; i < Def.ComPortName.Count; i++)
            {
                Device.DeviceInfo d = Device.DeviceWriteData[i];
                // Numeric items are shown as upper-case hex, two digits with "X2" (10 gives "0A")
                // and four for PortNo with "X4" (1 gives "0001"). ApplicationID, chMask and
                // SamplingRate are shown as stored.
                dataGridView1.Rows.Add(Def.ComPortName[i], d.Device_Code, d.ApplicationID, d.chMask,
                    d.DeviceID.ToString("X2"), d.sendGroupNo.ToString("X2"), d.GroupNo.ToString("X2"), d.DeviceID_920.ToString("X2"),
                    d.SamplingRate, d.PortNo.ToString("X4"), d.UnitID.ToString("X2"), d.UnitID_920.ToString("X2"));
            }
        }

        // 書き込み
        private void btnWrite_Click(object sender, EventArgs e)
        {
            // Starts true so that the loops run at all. An unanswered item or an exception turns
            // it false, which stops all later items and rows.
            m_WriteEnd = true;
            try
            {
                for (int i = 0; i < dataGridView1.Rows.Count && m_WriteEnd; i++)
                {
                    DataGridViewCellCollection c = dataGridView1.Rows[i].Cells;
                    // Parses a cell as hex, so "0A" gives 10. Text that is not hex throws
                    // FormatException, which the catch below turns into the failure message.
                    int Hex(int n) => Convert.ToInt32((string)c[n].Value, 16);
                    // A row's values are stored before anything is sent, so if a send fails,
                    // DeviceWriteData still holds the edited values for that row.
                    Device.DeviceWriteData[i].ApplicationID = (string)c[2].Value;
                    Device.DeviceWriteData[i].chMask = (string)c[3].Value;
                    Device.DeviceWriteData[i].DeviceID = Hex(4);
                    Device.DeviceWriteData[i].sendGroupNo = Hex(5);
                    Device.DeviceWriteData[i].GroupNo = Hex(6);
                    Device.DeviceWriteData[i].DeviceID_920 = Hex(7);
                    Device.DeviceWriteData[i].SamplingRate = (string)c[8].Value;
                    Device.DeviceWriteData[i].PortNo = Hex(9);
                    Device.DeviceWriteData[i].UnitID = Hex(10);
                    Device.DeviceWriteData[i].UnitID_920 = Hex(11);

                    // Sends items 0 to 9 of this port one at a time, waiting for each answer
                    // before the next. A false answer ends this row and, through the outer loop's
                    // condition, every later row.
                    for (int j = 0; j < 10 && m_WriteEnd; j++)
                    {
                        m_WriteEnd = GetDeviceInfo.WaitAnswer(m_Com[i], m_Com[i].Send_DeviceWrite(j));
                    }
                }
            }
            catch (Exception ex)
            {
                // The exception text goes only to the console; the user sees just the generic
                // failure message.
                m_WriteEnd = false;
                Console.WriteLine("ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite);
            }

            if (m_WriteEnd)
            {
                MessageBox.Show("書き込みが完了しました。");
            }
            else
            {
                MessageBox.Show("書き込みに失敗しました。", "警告");
            }
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }
    }
}
