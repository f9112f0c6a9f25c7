/*
 * FormMain's event handlers tie the shared Def settings and the static m_Com ports to the screen.
 * A realtime timer moves each received channel value into its plot point list, writes the older
 * CSV row type and redraws the plots. Menu handlers open every configured port before device
 * reading or the mode dialog. Other handlers lay out the picture boxes, print a capture of the
 * form and replay a dropped CSV file into the same point lists. Printing must capture into
 * screenBmp before Print runs, because PrintPage draws that bitmap; device reading starts GetInfo
 * and then polls its state with GetDeviceInfoTimer.
 */
using System;

using Microsoft.Win32;
using FenmeLia.Common;

using System.Text;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using Drawing = System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO.Ports;

using System.IO;
using System.Threading;
using static System.Windows.Forms.VisualStyles.VisualStyleElement.TrackBar;
using ScottPlot.Plottable;
using System.Drawing.Printing;       // 印刷用

namespace FenmeLia
{
    public partial class FormMain : Form
    {
        #region menu event
        /// <summary>
        /// One pass per tick. The inclusive bound on g_maxChannel covers all channels, since that
        /// field holds the channel count minus one: 3 gives channels 0 to 3.
        /// </summary>
        private void realtimeTimer_Tick(object sender, EventArgs e)
        {
            // Only the older CSV layout (type 0) is written from here, once per tick; the
            // full-data layout is not written by this handler.
            if (Def.g_csv_save == 1 && Def.g_Csv_type == 0) CmdProc.AddCsvRow();    // CSVタイプ0(従来方式)書き出し
            for (int i = 0; i <= Def.g_maxChannel; i++)
            {
                // rcv_flg gates the channel as a whole, while rcv_now says whether a value is
                // waiting this tick; a channel with rcv_flg set still runs assign_Now and clears
                // rcv_future below, even when nothing new is plotted.
                if (Def.rcv_flg[i])
                {
                    if (Data.StructMeasData.rcv_now[i])
                    {
                        // DispView2 runs before the point is added because the value comes from
                        // the grid row that it fills: column 2 in moving-average mode, column 1
                        // otherwise.
                        DispView2(i);

                        if (chkDispType.Text == "移動平均値")
                        {
                            pointList[i].Add(Data.StructMeasData.MeasTime[i].ToOADate(), (double)dataGridView1.Rows[i].Cells[2].Value);
                        }
                        else
                        {
                            pointList[i].Add(Data.StructMeasData.MeasTime[i].ToOADate(), (double)dataGridView1.Rows[i].Cells[1].Value);
                        }

                        Data.StructMeasData.idealcount[i]++;
                        // Wraps the counter so it cycles through 0 to 255: after 255 the increment
                        // gives 256, which is reset to 0.
                        if (Data.StructMeasData.idealcount[i] == 256)
                        {
                            Data.StructMeasData.idealcount[i] = 0;
                        }
                    }
                    // Runs for every flagged channel after the plot step, so the next tick sees
                    // the state that assign_Now sets and rcv_future is cleared.
                    Data.StructMeasData.assign_Now(i);
                    Data.StructMeasData.rcv_future[i] = false;
                }
            }
            PlotWrite();
        }

        #endregion

        private void 移動平均AToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormAverage frm = new FormAverage();
            frm.ShowDialog();
            frm.Dispose();

            label11.Text = Def.g_ave_max.ToString();
        }

        /// <summary>
        /// Opens every configured port in list order. If any OpenCom call fails, a warning is shown
        /// and nothing further happens. Reading starts only when ComOpenCheck passes on every port;
        /// when none pass, the handler returns silently.
        /// </summary>
        private void デバイス読み込みToolStripMenuItem_Click(object sender, EventArgs e)
        {
            bool allOpen = true;
            int modeType = 0;

            for (int i = 0; i < Def.ComPortName.Count; i++)
            {
                if (m_Com[i].OpenCom(Def.ComPortName[i]) == false)
                {
                    MessageBox.Show("COMポートの通信に失敗しました。", "警告");
                    return;
                }
                if (m_Com[i].ComOpenCheck() == false)
                {
                    allOpen = false;
                }
                else
                {
                    // modeType only records that at least one port passed the check, so the early
                    // return below happens only when none did.
                    modeType = 1;
                }
            }
            if (modeType == 0)
                return;

            if(allOpen)
            {
                // GetInfo is handed the whole port array and runs in the background; the timer
                // below polls its Stat until it leaves WAIT.
                m_getDeviceInfo.GetInfo(m_Com);
                this.GetDeviceInfoTimer.Enabled = true;

                var menu = (ToolStripMenuItem)sender;
                menu.Checked = true;
            }
        }

        /// <summary>
        /// Keeps returning while the reader is in WAIT. On the first other state the timer stops
        /// for good. Only END copies the read settings into the write buffer and opens the config
        /// dialog; any other state ends polling without a dialog.
        /// </summary>
        private void GetDeviceInfoTimer_Tick(object sender, EventArgs e)
        {
            try
            {
                // タイマー継続或いは止め行う
                if (m_getDeviceInfo.Stat == GetDeviceInfo.STATE.WAIT)
                {
                    return;
                }

                // The timer is disabled before the modal dialog opens so that further ticks cannot
                // reach this code while the dialog is shown.
                this.GetDeviceInfoTimer.Enabled = false;

                if (m_getDeviceInfo.Stat == GetDeviceInfo.STATE.END)
                {
                    // 読み込んだデータの反映
                    Device.DeviceReadToWrite();

                    // 画面起動
                    var  frmDevice = new frmDeviceConfig();
                    frmDevice.SetComInfo(m_Com);
                    frmDevice.ShowDialog();
                    frmDevice.Dispose();
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite);
            }
        }

        private void 画像表示ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            Picture frmPicture = new Picture();
            frmPicture.ShowDialog();
            frmPicture.Dispose();
            // Reapplies the layout after the dialog closes, which may have changed g_maxPicture.
            PictureSize_Change();
        }

        /// <summary>
        /// Uses the same open-all-ports rule as device reading. The mode dialog is shown only when
        /// every port passes ComOpenCheck, and it is disposed on every exit path.
        /// </summary>
        private void kDM30αToolStripMenuItem_Click(object sender, EventArgs e)
        {
            FormMode frmMode = new FormMode();
            frmMode.SetComInfo(m_Com);

            bool allOpen = true;
            int modeType = 0;

            for (int i = 0; i < Def.ComPortName.Count; i++)
            {
                if (m_Com[i].OpenCom(Def.ComPortName[i]) == false)
                {
                    MessageBox.Show("COMポートの通信に失敗しました。", "警告");
                    frmMode.Dispose();
                    return;
                }
                if (m_Com[i].ComOpenCheck() == false)
                {
                    allOpen = false;
                }
                else
                {
                    modeType = 1;
                }
            }
            if (modeType == 0)
            {
                frmMode.Dispose();
                return;
            }

            if (allOpen)
            {
                frmMode.ShowDialog();
            }
            frmMode.Dispose();
        }
        #region 画像表示用メソッド
        /// <summary>
        /// Switching tabs redoes the picture layout and then rebuilds the graphs, so their sizes
        /// follow the newly shown page.
        /// </summary>
        private void tabControl1_SelectedIndexChanged(object sender, EventArgs e)
        {
            //画像サイズを変更
            PictureSize_Change();

            //グラフ初期化
            InitGraphDisp();
            InitGraphLabel();
        }

        private void FormMain_Resize(object sender, EventArgs e)
        {
            //メイン画面がリサイズされたら
            PictureSize_Change(); //画像サイズ変更

            InitGraphDisp();
            InitGraphLabel();
        }

        /// <summary>
        /// Tiles pictureBox1 to pictureBox4 over tabPage2 with a 1-pixel margin. Example: a page
        /// 800 wide in two-picture mode gives two boxes 398 wide at x = 1 and x = 401. A value of 3
        /// or 4 uses a 2×2 grid, and with 3 the bottom-right cell stays empty. Any value other than
        /// 1 to 4 leaves the layout unchanged. All drag labels are hidden in every mode.
        /// </summary>
        private void PictureSize_Change()
        {
            switch (Def.g_maxPicture)
            {
                case 1:
                    {
                        //単画面表示
                        pictureBox2.Visible = false;
                        pictureBox3.Visible = false;
                        pictureBox4.Visible = false;

                        lblDrag1.Visible = false;
                        lblDrag2.Visible = false;
                        lblDrag3.Visible = false;
                        lblDrag4.Visible = false;

                        pictureBox1.Width = tabPage2.Width - 2;
                        pictureBox1.Height = tabPage2.Height - 2;
                        pictureBox1.Location = new Point(1, 1);

                        break;
                    }
                case 2:
                    {
                        pictureBox2.Visible = true;
                        pictureBox3.Visible = false;
                        pictureBox4.Visible = false;

                        lblDrag1.Visible = false;
                        lblDrag2.Visible = false;
                        lblDrag3.Visible = false;
                        lblDrag4.Visible = false;

                        pictureBox1.Width = (tabPage2.Width / 2) - 2;
                        pictureBox1.Height = tabPage2.Height - 2;
                        pictureBox1.Location = new Point(1, 1);

                        pictureBox2.Width = (tabPage2.Width / 2) - 2;
                        pictureBox2.Height = tabPage2.Height - 2;
                        pictureBox2.Location = new Point((tabPage2.Width / 2) + 1, 1);

                        break;
                    }
                case 3:
                    {
                        pictureBox2.Visible = true;
                        pictureBox3.Visible = true;
                        pictureBox4.Visible = false;

                        lblDrag1.Visible = false;
                        lblDrag2.Visible = false;
                        lblDrag3.Visible = false;
                        lblDrag4.Visible = false;

                        pictureBox1.Width = (tabPage2.Width / 2) - 2;
                        pictureBox1.Height = (tabPage2.Height / 2) - 2;
                        pictureBox1.Location = new Point(1, 1);

                        pictureBox2.Width = (tabPage2.Width / 2) - 2;
                        pictureBox2.Height = (tabPage2.Height / 2) - 2;
                        pictureBox2.Location = new Point((tabPage2.Width / 2) + 1, 1);

                        pictureBox3.Width = (tabPage2.Width / 2) - 2;
                        pictureBox3.Height = (tabPage2.Height / 2) - 2;
                        pictureBox3.Location = new Point(1, (tabPage2.Height / 2) + 1);

                        break;
                    }
                case 4:
                    {
                        pictureBox2.Visible = true;
                        pictureBox3.Visible = true;
                        pictureBox4.Visible = true;

                        lblDrag1.Visible = false;
                        lblDrag2.Visible = false;
                        lblDrag3.Visible = false;
                        lblDrag4.Visible = false;

                        pictureBox1.Width = (tabPage2.Width / 2) - 2;
                        pictureBox1.Height = (tabPage2.Height / 2) - 2;
                        pictureBox1.Location = new Point(1, 1);

                        pictureBox2.Width = (tabPage2.Width / 2) - 2;
                        pictureBox2.Height = (tabPage2.Height / 2) - 2;
                        pictureBox2.Location = new Point((tabPage2.Width / 2) + 1, 1);

                        pictureBox3.Width = (tabPage2.Width / 2) - 2;
                        pictureBox3.Height = (tabPage2.Height / 2) - 2;
                        pictureBox3.Location = new Point(1, (tabPage2.Height / 2) + 1);

                        pictureBox4.Width = (tabPage2.Width / 2) - 2;
                        pictureBox4.Height = (tabPage2.Height / 2) - 2;
                        pictureBox4.Location = new Point((tabPage2.Width / 2) + 1, (tabPage2.Height / 2) + 1);
                        break;
                    }
                default:
                    break;
            }
        }

        #endregion

        #region 印刷
        /// <summary>
        /// The capture must happen before the dialog opens; otherwise the dialog itself would be in
        /// the copied image. The bitmap is released in finally whether printing happened, was
        /// cancelled or threw, since PrintPage has already used it by then.
        /// </summary>
        private void BtnPrint_Click(object sender, EventArgs e)
        {
            try
            {
                CaptureScreen();

                PrintDialog1.Document = PrintDocument1;
                if (PrintDialog1.ShowDialog() == DialogResult.OK)
                {
                    PrintDocument1.Print();
                }
            }
            catch (Exception ex)
            {
                string strMsg = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite;
                System.Console.Write(strMsg);
                Common.Log.Write(strMsg);
            }
            finally
            {
                screenBmp?.Dispose();
            }
        }

        /// <summary>
        /// 画面コピー
        /// </summary>
        private void CaptureScreen()
        {
            screenBmp = CaptureControl(this);
        }

        /// <summary>
        /// Copies the on-screen pixels of the control's client area into a new bitmap with GDI
        /// BitBlt, between the control's device context and the bitmap's. Each GetHdc is paired
        /// with a ReleaseHdc before its Graphics is disposed. The caller owns the returned bitmap.
        /// </summary>
        public Bitmap CaptureControl(Control ctrl)
        {
            Graphics graphics = ctrl.CreateGraphics();
            Bitmap bmp = new Bitmap(ctrl.ClientRectangle.Width, ctrl.ClientRectangle.Height, graphics);

            Graphics memoryGraphics = Graphics.FromImage(bmp);
            IntPtr dc1 = graphics.GetHdc();
            IntPtr dc2 = memoryGraphics.GetHdc();

            BitBlt(dc2, 0, 0, bmp.Width, bmp.Height, dc1, 0, 0, SRCCOPY);

            graphics.ReleaseHdc(dc1);
            memoryGraphics.ReleaseHdc(dc2);
            memoryGraphics.Dispose();
            graphics.Dispose();

            return bmp;
        }

        /// <summary>
        /// Scales the capture to fit the printable area, keeping a 20-unit top margin. Width is
        /// checked first, then height including the margin. Example: a 1600×900 capture on an
        /// 800×1100 area gives resize 0.5; then (900+20)×0.5 = 460 fits, so the image is drawn
        /// 800×450 at y = 20.
        /// </summary>
        private void PrintDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            try
            {
                float resize = 1.0f;
                float offsetY = 20;

                if (screenBmp.Width > e.Graphics.VisibleClipBounds.Width)
                    resize = e.Graphics.VisibleClipBounds.Width / screenBmp.Width;
                if ((screenBmp.Height + offsetY) * resize > e.Graphics.VisibleClipBounds.Height)
                    resize = e.Graphics.VisibleClipBounds.Height / (screenBmp.Height + offsetY);

                e.Graphics.DrawImage(screenBmp, 0, offsetY, screenBmp.Width * resize, screenBmp.Height * resize);
            }
            catch (Exception ex)
            {
                string strMsg = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite;
                System.Console.Write(strMsg);
                Common.Log.Write(strMsg);
            }

        }

        #endregion

        #region ドラッグ＆ドロップ
        /// <summary>
        /// ドラッグアンドドロップを有効にする（コントロールの変更）
        /// </summary>
        /// <param name="control"></param>
        private void EnableDragDrop(Control control)
        {
            // ドラッグアンドドロップを有効に
            control.AllowDrop = true;

            // dragEnterイベント（コントロール内にドラッグされたとき実行される）
            control.DragEnter += new DragEventHandler((s, e) =>
            {
                // ドラッグされたデータ形式を調べ、ファイルのときはコピーとする
                e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            });

            // DragDropイベント（コントロール内にドロップされたとき実行される）
            control.DragDrop += new DragEventHandler((s, e) =>
            {
                // コントロール内にドロップされたときの動作
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // ドロップされたすべてのファイル名を取得（フルパス）
                    string[] fileName = (string[])e.Data.GetData(DataFormats.FileDrop);
                    // Only the first dropped file is loaded; any others are ignored.
                    l_readFileName = fileName[0];

                    GraphReadDisp(l_readFileName);
                }
            });
        }
        #endregion

        #region 履歴データ読込
        private void GraphReadDisp(string file_name)
        {
            string read_wave;
            int data_cnt = 0;
            int blank_count = 0;
            int chl_max = 0;
            bool read_start = false;
            bool get_end = false;

            int sample = 0;

            double d_time = 0.0;

            double[] time_array = new double[2];

            if ((chkCsvRead.Checked != true) || (file_name == ""))
            {
                return;
            }

            // Registers the code-page provider so that GetEncoding can supply Shift-JIS for
            // reading the file.
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            using StreamReader sr = new StreamReader(file_name, Encoding.GetEncoding("Shift-JIS"));
            //ストリームから1行ずつ読み込んでいく
            DateTime dt = new DateTime();
            while ((read_wave = sr.ReadLine()) != null)
            {

                if (data_cnt == 1)
                {
                    string[] s_sp = read_wave.Split(',');
                    chl_max = int.Parse(s_sp[1]);

                }
                else if (data_cnt >= 11)
                {
                    string[] s_sp = read_wave.Split(',');


                    if (s_sp[0] != "")
                    {
                        // The header test comes after this block, so the "日時" row itself is never
                        // read as data; only rows after it are.
                        if (read_start == true)
                        {
                            blank_count++;
                            if (get_end == false)
                            {
                                // The first two data rows' times are kept so that their difference
                                // gives the sample interval passed to PlotWrite. Example: rows at
                                // 12:00:00 and 12:00:01 give one second as an OLE date fraction.
                                time_array[sample] = DateTime.Parse(s_sp[1]).ToOADate();
                                sample++;
                                if (sample == 2) get_end = true;
                            }
                            // Channel values start in the third column (index 2). Empty cells are
                            // skipped, so a channel can have gaps without shifting the others.
                            for (int i = 0; i < chl_max; i++)
                            {
                                if (s_sp[i + 2] != "")
                                {
                                    double d_wave = double.Parse(s_sp[i + 2]);
                                    dt = DateTime.Parse(s_sp[1]);

                                    pointList[i].Add(dt.ToOADate(), d_wave);
                                }
                            }
                        }
                    }
                    if (s_sp[1] == "日時")
                    {
                        for (int i = 0; i < Def.CH_MAX; i++)
                        {
                            pointList[i].Clear();
                        }

                        ClearPlotData();
                        ScottPlotAdd();

                        read_start = true;
                    }

                }
                data_cnt++;
            }
            // Called with the row count, the interval from the first two rows and the last parsed
            // time. If fewer than two data rows were read, the unset times are 0 in the
            // subtraction.
            d_time = time_array[1] - time_array[0];
            PlotWrite(blank_count, d_time, dt.ToOADate());

            read_start = false;

            data_cnt = 0;

        }
        #endregion

        /// <summary>
        /// Halves the number of points shown across the X axis. Example: 100 becomes 50, so the
        /// window spans plotX1 to plotX1 + 50 × plotX2. The axes are changed only once plotX1 has
        /// been set; integer division means 1 becomes 0.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            Common.Def.g_Graph_DataCount /= 2;

            if (plotX1 != 0)
            {
                formsPlot1.Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Def.g_Graph_DataCount));
                formsPlot2.Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Def.g_Graph_DataCount));
                formsPlot3.Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Def.g_Graph_DataCount));
                formsPlot4.Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Def.g_Graph_DataCount));

                // For each of the four graphs, scale mode 0 lets the Y axis fit the data; any
                // other value uses the fixed low and high limits from Def.
                if (Def.g_Graph_Scale[0] == 0)
                    formsPlot1.Plot.AxisAutoY();
                else
                    formsPlot1.Plot.SetAxisLimitsY(Def.g_Graph_LowScale[0], Def.g_Graph_HighScale[0]);

                if (Def.g_Graph_Scale[1] == 0)
                    formsPlot2.Plot.AxisAutoY();

                else
                    formsPlot2.Plot.SetAxisLimitsY(Def.g_Graph_LowScale[1], Def.g_Graph_HighScale[1]);

                if (Def.g_Graph_Scale[2] == 0)
                    formsPlot3.Plot.AxisAutoY();
                else
                    formsPlot3.Plot.SetAxisLimitsY(Def.g_Graph_LowScale[2], Def.g_Graph_HighScale[2]);
                if (Def.g_Graph_Scale[3] == 0)
                    formsPlot4.Plot.AxisAutoY();
                else
                    formsPlot4.Plot.SetAxisLimitsY(Def.g_Graph_LowScale[3], Def.g_Graph_HighScale[3]);

                formsPlot1.Render();
                formsPlot2.Render();
                formsPlot3.Render();
                formsPlot4.Render();
            }
        }

        private void LogSaveCB_CheckedChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Doubles the shown point count. Example: 100 becomes 200, widening the X window the same
        /// way as button3_Click. Unlike button3_Click, the Y-axis settings and rendering run even
        /// while plotX1 is still 0.
        /// </summary>
        private void button5_Click(object sender, EventArgs e)
        {
            Common.Def.g_Graph_DataCount *= 2;

            if (plotX1 != 0)
            {
                formsPlot1.Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Def.g_Graph_DataCount));
                formsPlot2.Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Def.g_Graph_DataCount));
                formsPlot3.Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Def.g_Graph_DataCount));
                formsPlot4.Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Def.g_Graph_DataCount));
            }
            if (Def.g_Graph_Scale[0] == 0)
                formsPlot1.Plot.AxisAutoY();
            else
                formsPlot1.Plot.SetAxisLimitsY(Def.g_Graph_LowScale[0], Def.g_Graph_HighScale[0]);

            if (Def.g_Graph_Scale[1] == 0)
                formsPlot2.Plot.AxisAutoY();

            else
                formsPlot2.Plot.SetAxisLimitsY(Def.g_Graph_LowScale[1], Def.g_Graph_HighScale[1]);

            if (Def.g_Graph_Scale[2] == 0)
                formsPlot3.Plot.AxisAutoY();
            else
                formsPlot3.Plot.SetAxisLimitsY(Def.g_Graph_LowScale[2], Def.g_Graph_HighScale[2]);
            if (Def.g_Graph_Scale[3] == 0)
                formsPlot4.Plot.AxisAutoY();
            else
                formsPlot4.Plot.SetAxisLimitsY(Def.g_Graph_LowScale[3], Def.g_Graph_HighScale[3]);

            formsPlot1.Render();
            formsPlot2.Render();
            formsPlot3.Render();
            formsPlot4.Render();
        }

        private void MenuPort_Click(object sender, System.EventArgs e)
        {
            FormCom frmCom = new FormCom();
            frmCom.SetComInfo(m_Com);
            frmCom.ShowDialog();
            frmCom.Dispose();
        }

        /// <summary>
        /// Disposes the designer's components container when disposing is true, then lets the base
        /// Form release its own resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
