/*
 * Runs the main monitoring window. At load it reads saved settings from an INI file, builds one
 * grid row per channel, and builds one scatter series per channel on one of four graphs, all
 * shared through the static Common.Def and Common.Data fields. The start and stop menu items open
 * and close the configured serial ports, and realtimeTimer runs only between those two calls.
 * DispView2 and PlotWrite read the shared measurement data and the per-channel point lists to
 * refresh a grid row and the graphs' axis windows. Closing the form stops measurement first and
 * then writes the settings back to the same INI file.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenmeLia
{
    public partial class FormMain : Form
    {
        /// <summary>
        /// Raster-operation code in the integer form that BitBlt takes as its last argument.
        /// </summary>
        private const int SRCCOPY = 0xCC0020;

        /// <summary>
        /// P/Invoke into GDI BitBlt, which copies a rectangle of pixels from the source device
        /// context at (nXSrc, nYSrc) to the destination at (nXDest, nYDest), combining them with
        /// dwRop; it returns false on failure.
        /// </summary>
        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        private Bitmap screenBmp;
        private string l_readFileName = "";
        /// <summary>
        /// Written only by PlotWrite(int, double, double), which sets the visible X window to start
        /// here.
        /// </summary>
        private double plotX1;      // グラフ左端(OLE日付)
        /// <summary>
        /// The visible X range of each graph is plotX2 * g_Graph_DataCount wide, starting at
        /// plotX1.
        /// </summary>
        private double plotX2;      // 1サンプルの幅(日)
        /// <summary>
        /// Created and initialised in InitGraphDisp.
        /// </summary>
        private CSV m_csv;
        private GetDeviceInfo m_getDeviceInfo = new GetDeviceInfo();
        /// <summary>
        /// Holds one series per possible channel (CH_MAX of them), indexed by channel number.
        /// ScottPlotAdd puts these same instances on the graphs, so clearing or filling a list here
        /// changes what its graph draws without adding it again.
        /// </summary>
        private ScottPlot.Plottable.ScatterPlotList<double>[] pointList = Enumerable.Range(0, Common.Def.CH_MAX).Select(_ => new ScottPlot.Plottable.ScatterPlotList<double>()).ToArray();

        public FormMain()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Order matters: settings must be loaded before the grid, graph labels and graph
        /// assignment are built, because those read g_maxChannel, g_chan_id_list and graph_list.
        /// </summary>
        private void FormMain_Load(object sender, EventArgs e)
        {
            Util.SetupIniFile();
            IniFileRead();

            // Resets the shared measurement and moving-average structures before anything displays
            // them.
            Common.Data.InitStructData();
            Common.Data.InitStructAve();

            // Each serial-port slot gets its own Com object, initialised with its slot index, so
            // m_Com[i] later pairs with ComPortName[i].
            for (int i = 0; i < m_Com.Length; i++)
            {
                m_Com[i] = new Common.Com();
                m_Com[i].Init(i);
            }

            // The grid is sized from g_maxChannel + 1 rows. The series then get labels and colours
            // and are attached to their graphs.
            InitDataGrideView();
            InitGraphDisp();
            InitGraphLabel();
            ScottPlotAdd();
            PictureSize_Change();

            // グラフ領域へのCSVドロップ、画像へのドロップ
            foreach (Control control in new Control[] { panel2, formsPlot1, formsPlot2, formsPlot3, formsPlot4 })
            {
                EnableDragDrop(control);
            }
            foreach (PictureBox pictureBox in new PictureBox[] { pictureBox1, pictureBox2, pictureBox3, pictureBox4 })
            {
                EnablePictureDrop(pictureBox);
            }

            // Shows the moving-average count loaded from the settings.
            label11.Text = Common.Def.g_ave_max.ToString();
        }

        /// <summary>
        /// Runs the same stop path as the menu whatever the current state is, then saves the
        /// settings. IniFileWrite catches its own FormatException, and its return value is not
        /// checked here.
        /// </summary>
        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
            計測停止ToolStripMenuItem_Click(sender, e);
            IniFileWrite();
        }

        /// <summary>
        /// Starts a run. It stamps the start time, clears all received data and plot points, then
        /// opens and starts each configured port in turn before starting the timer.
        /// </summary>
        private void 計測開始ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // A single timestamp is used for both fields, so the run start and the current time
            // begin equal.
            Common.Def.startTime = DateTime.Now;
            Common.Def.DateNow = Common.Def.startTime;
            Common.Def.m_flg = true;
            // g_csv_save is 1 when the log-save checkbox is ticked and 0 otherwise.
            Common.Def.g_csv_save = LogSaveCB.Checked ? 1 : 0;

            // 計測データの初期化
            Array.Clear(Common.Def.rcv_flg, 0, Common.Def.rcv_flg.Length);
            // Clearing rcv_flg, the shared structures and every point list makes the new run's
            // grid and graphs start empty instead of continuing the previous run.
            Common.Data.InitStructData();
            Common.Data.InitStructAve();
            foreach (var list in pointList)
            {
                list.Clear();
            }

            // One port per configured name, paired with m_Com[i], so the name list may not be
            // longer than m_Com.
            for (int i = 0; i < Common.Def.ComPortName.Count; i++)
            {
                // On the first port that fails to open, a warning is shown and the method returns.
                // Ports opened and started before it stay that way, the timer is not started and
                // the menu items keep their state, until the stop path runs (for example on
                // closing).
                if (m_Com[i].OpenCom(Common.Def.ComPortName[i]) == false)
                {
                    MessageBox.Show("COMポートの通信に失敗しました。", "警告");
                    return;
                }
                m_Com[i].MeasermentStart();
            }

            // The timer starts only after every port has opened and started. The menu toggle stops
            // a second start while a run is active.
            realtimeTimer.Start();
            計測開始ToolStripMenuItem.Enabled = false;
            計測停止ToolStripMenuItem.Enabled = true;
        }

        private void 計測停止ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The timer is stopped before the ports are closed, so no further tick runs while they
            // shut down.
            realtimeTimer.Stop();
            // Every slot is ended and closed, including slots that had no configured port in this
            // run.
            foreach (Common.Com com in m_Com)
            {
                com.MeasermentEnd();
                com.CloseCom();
            }
            計測開始ToolStripMenuItem.Enabled = true;
            計測停止ToolStripMenuItem.Enabled = false;
        }

        /// <summary>
        /// Shows the unit settings dialog modally and disposes it once it closes.
        /// </summary>
        private void 単位設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            SettingElse frm = new SettingElse();
            frm.ShowDialog();
            frm.Dispose();

            // 変更後の単位を表示（換算・リミット色は次の受信データから）
            for (int i = 0; i <= Common.Def.g_maxChannel; i++)
            {
                dataGridView1.Rows[i].Cells[3].Value = Common.Def.g_strMenuTani[i];
            }
        }

        /// <summary>
        /// DispView2 reads g_ave_disp to decide which of the two values still needs converting.
        /// </summary>
        private void chkDispType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // 0:計測値 1:移動平均値
            Common.Def.g_ave_disp = chkDispType.SelectedIndex;
        }

        /// <summary>
        /// 画像ファイルのドロップで画像を表示する
        /// </summary>
        private void EnablePictureDrop(PictureBox pictureBox)
        {
            // DragEnter offers Copy only for file lists, so other dragged data shows the no-drop
            // cursor and DragDrop is not raised for it.
            pictureBox.AllowDrop = true;
            pictureBox.DragEnter += new DragEventHandler((s, e) =>
            {
                e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
            });
            pictureBox.DragDrop += new DragEventHandler((s, e) =>
            {
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    // Only the first dropped file is loaded. Image.FromFile throws if the file is
                    // not a readable image, and it keeps the file open while the image is in use.
                    pictureBox.Image = Image.FromFile(((string[])e.Data.GetData(DataFormats.FileDrop))[0]);
                }
            });
        }

        /// <summary>
        /// 1チャンネル分の表示（ID、計測値、移動平均値、単位、最大値、最小値、電池、電波）
        /// </summary>
        private void DispView2(int i)
        {
            // Raw values from the shared structure. They are converted below according to the CSV
            // type and the display mode.
            double meas = Common.Data.StructMeasData.MeasData[i];
            double ave = Common.Data.StructMeasData.Ave[i];

            // 係数・オフセット・小数制限による換算（CSVタイプ1では表示中の方をSetValueが換算済み）
            if (Common.Def.g_Csv_type == 0 || Common.Def.g_ave_disp != 0)
            {
                meas = CmdProc.ConvertValue(i, meas);
            }
            if (Common.Def.g_Csv_type == 0 || Common.Def.g_ave_disp == 0)
            {
                ave = CmdProc.ConvertValue(i, ave);
            }

            // Row i must exist, so i must be within 0..g_maxChannel. The rows are unsorted, so row
            // index equals channel index.
            DataGridViewCellCollection cells = dataGridView1.Rows[i].Cells;
            cells[0].Value = "ID" + Common.Def.g_chan_id_list[i].ToString();
            cells[1].Value = meas;
            cells[2].Value = ave;
            cells[3].Value = Common.Data.StructMeasData.Unit[i];
            // Maximum and minimum are converted here for every CSV type, unlike the two values
            // above.
            cells[4].Value = CmdProc.ConvertValue(i, Common.Data.StructMeasData.MaxVal[i]);
            cells[5].Value = CmdProc.ConvertValue(i, Common.Data.StructMeasData.MinVal[i]);
            cells[6].Value = Common.Data.StructMeasData.Battery[i];
            cells[7].Value = Common.Data.StructMeasData.rfLevel[i];

            // 上下限を超えた計測値、警告値より低い電池電圧の背景色
            if (Common.Def.g_chkUpperLimit[i] == 1 && Common.Def.g_sglUpperLimit[i] < meas)
            {
                cells[1].Style.BackColor = Common.Def.g_col_UpperLimitBkCol;
            }
            else if (Common.Def.g_chkLowerLimit[i] == 1 && meas < Common.Def.g_sglLowerLimit[i])
            {
                cells[1].Style.BackColor = Common.Def.g_col_LowerLimitBkCol;
            }
            else
            {
                // Color.Empty falls back to the grid's default style, so the highlight clears once
                // the value is back in range.
                cells[1].Style.BackColor = Color.Empty;
            }
            // "--" skips the parse. Any other text goes through float.Parse with the current
            // culture, which throws FormatException for non-numeric text. A reading below the
            // channel's limit gets the battery warning colour.
            cells[6].Style.BackColor = Common.Data.StructMeasData.Battery[i] != "--" && float.Parse(Common.Data.StructMeasData.Battery[i]) < Common.Def.g_sglBattLevelLimit[i] ? Common.Def.g_col_BattBkCol : Color.Empty;
        }

        /// <summary>
        /// 受信数の最も多いチャンネルの間隔で、最新の g_Graph_DataCount 個を表示する
        /// </summary>
        private void PlotWrite()
        {
            // Among channels 0..g_maxChannel, the list with the most points sets the time axis.
            // OrderByDescending is stable, so on a tie the lowest channel is used.
            double[] xs = pointList.Take(Common.Def.g_maxChannel + 1).OrderByDescending(p => p.Count).First().Xs;
            int n = xs.Length;
            // At least two points are needed to derive a spacing, so with zero or one point the
            // axes are left as they are.
            if (n > 1)
            {
                // Step is the average spacing (last − first)/(n − 1), and count is capped at
                // g_Graph_DataCount + 1. Example: 11 points from 0 to 10 with g_Graph_DataCount 5
                // give step 1, count 6 and last 10.
                PlotWrite(Math.Min(n, Common.Def.g_Graph_DataCount + 1), (xs[n - 1] - xs[0]) / (n - 1), xs[n - 1]);
            }
        }

        /// <summary>
        /// count 個目が last のデータの先頭から、間隔 step で g_Graph_DataCount 個分を表示する
        /// </summary>
        private void PlotWrite(int count, double step, double last)
        {
            // The newest point is the count-th one, so the left edge lies count − 1 steps before
            // it. Continuing the example: 10 − 1×5 = 5, giving a window of 5..10 with the newest
            // point on the right edge. With 3 points at 0, 1 and 2 the left edge is 0 and the
            // window is 0..5, leaving room to the right.
            plotX1 = last - step * (count - 1);
            plotX2 = step;

            ScottPlot.FormsPlot[] plots = { formsPlot1, formsPlot2, formsPlot3, formsPlot4 };
            // All four graphs get the same X window, including any hidden by the current layout.
            for (int i = 0; i < plots.Length; i++)
            {
                plots[i].Plot.SetAxisLimitsX(plotX1, plotX1 + (plotX2 * Common.Def.g_Graph_DataCount));
                // A scale setting of 0 autoscales Y. Any other value fixes Y to the saved low/high
                // pair.
                if (Common.Def.g_Graph_Scale[i] == 0)
                    plots[i].Plot.AxisAutoY();
                else
                    plots[i].Plot.SetAxisLimitsY(Common.Def.g_Graph_LowScale[i], Common.Def.g_Graph_HighScale[i]);
                // Render redraws the graph immediately with the new limits.
                plots[i].Render();
            }
        }

        /// <summary>
        /// 各チャンネルのデータをグラフから外す
        /// </summary>
        private void ClearPlotData()
        {
            // Each list is removed from all four graphs because the graph it was attached to may
            // have changed. The points themselves stay in the lists, so ScottPlotAdd can attach
            // them again.
            foreach (var list in pointList)
            {
                formsPlot1.Plot.Remove(list);
                formsPlot2.Plot.Remove(list);
                formsPlot3.Plot.Remove(list);
                formsPlot4.Plot.Remove(list);
            }
        }

        /// <summary>
        /// 各チャンネルのデータを graph_list (1～4) のグラフに載せる
        /// </summary>
        private void ScottPlotAdd()
        {
            ScottPlot.FormsPlot[] plots = { formsPlot1, formsPlot2, formsPlot3, formsPlot4 };
            for (int i = 0; i <= Common.Def.g_maxChannel; i++)
            {
                // graph_list holds 1-based graph numbers, so a value outside 1..4 throws
                // IndexOutOfRangeException. Only channels 0..g_maxChannel are attached.
                plots[Common.Def.graph_list[i] - 1].Plot.Add(pointList[i]);
            }
        }

        /// <summary>
        /// 設定ファイルの読み込み（IniFileWriteの書いた値、キーがなければ今の値のまま）
        /// </summary>
        private void IniFileRead()
        {
            try
            {
                int i;
                // The relative path resolves against the process's current working directory.
                // IniFileWrite uses the same path.
                FenmeLia.Common.IniFile inif = new FenmeLia.Common.IniFile(".\\TORVOVAN-Monitor MW.ini");
                // Each helper passes the current value, as text, as the default, so a missing key
                // keeps the current value. Parsing uses the current culture, and text that does
                // not parse throws FormatException.
                double GetDouble(string section, string key, double value) => double.Parse(inif.GetString(section, key, value.ToString()));
                float GetFloat(string section, string key, float value) => float.Parse(inif.GetString(section, key, value.ToString()));
                bool GetBool(string section, string key, bool value) => bool.Parse(inif.GetString(section, key, value.ToString()));
                // Colours are stored as OLE colour integers, the same form IniFileWrite produces
                // with ToOle.
                Color GetColor(string section, string key, Color value) => System.Drawing.ColorTranslator.FromOle(inif.GetInt(section, key, System.Drawing.ColorTranslator.ToOle(value)));

                Common.Def.g_strSaveDirPath = inif.GetString("CSVファイルパス", "g_strSaveDirPath", Common.Def.g_strSaveDirPath);
                Common.Def.LogDirPath = inif.GetString("CSVファイルパス", "LogDirPath", Common.Def.LogDirPath);
                Common.Def.g_maxChannel = inif.GetInt("最大チャンネル数", "g_maxChannel", Common.Def.g_maxChannel);
                Common.Def.g_Graph_Count = inif.GetInt("グラフ表示数", "g_Graph_Count", Common.Def.g_Graph_Count);
                Common.Def.g_Graph_DataCount = inif.GetInt("グラフ表示数", "g_Graph_DataCount", Common.Def.g_Graph_DataCount);
                // Scale, limit-line and Y-label settings exist for each of the four graphs.
                for (i = 0; i < 4; i++)
                {
                    string n = "[" + i.ToString() + "]";
                    Common.Def.g_Graph_Scale[i] = inif.GetInt("グラフスケール設定", "g_Graph_Scale" + n, Common.Def.g_Graph_Scale[i]);
                    Common.Def.g_Graph_HighScale[i] = GetDouble("グラフスケール設定", "g_Graph_HighScale" + n, Common.Def.g_Graph_HighScale[i]);
                    Common.Def.g_Graph_LowScale[i] = GetDouble("グラフスケール設定", "g_Graph_LowScale" + n, Common.Def.g_Graph_LowScale[i]);
                    Common.Def.g_Graph_Limit[i] = inif.GetInt("グラフ上下限ライン", "g_Graph_Limit" + n, Common.Def.g_Graph_Limit[i]);
                    Common.Def.g_Graph_HighLimit[i] = GetDouble("グラフ上下限ライン", "g_Graph_HighLimit" + n, Common.Def.g_Graph_HighLimit[i]);
                    Common.Def.g_Graph_LowLimit[i] = GetDouble("グラフ上下限ライン", "g_Graph_LowLimit" + n, Common.Def.g_Graph_LowLimit[i]);
                    // The key, including its "Def." prefix, must match the one IniFileWrite uses,
                    // or the saved label is never found.
                    Common.Def.g_Graph_Ytext[i] = inif.GetString("グラフY軸設定", "Def.g_Graph_Ytext" + n, Common.Def.g_Graph_Ytext[i]);
                }
                Common.Def.g_maxPicture = inif.GetInt("画像表示数", "g_maxPicture", Common.Def.g_maxPicture);
                Common.Def.g_sglRFlevelLimit = GetFloat("電波強度低下警告", "g_sglRFlevelLimit", Common.Def.g_sglRFlevelLimit);
                Common.Def.g_chk_HoldDropVal = GetBool("欠落データ表示保持", "g_chk_HoldDropVal", Common.Def.g_chk_HoldDropVal);
                Common.Def.g_intDropCnt = inif.GetInt("欠落検出回数", "g_intDropCnt", Common.Def.g_intDropCnt);
                Common.Def.g_chk_ManuSamp = GetBool("手動サンプリング", "g_chk_ManuSamp", Common.Def.g_chk_ManuSamp);
                Common.Def.g_Csv_type = inif.GetInt("CSV保存形式", "g_Csv_type", Common.Def.g_Csv_type);
                Common.Def.g_RecordMax = inif.GetInt("最大データ保持数", "g_RecordMax", Common.Def.g_RecordMax);
                // Every channel slot up to CH_MAX is read, not only the g_maxChannel + 1 in use.
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    string n = "[" + i.ToString() + "]";
                    Common.Def.g_chan_id_list[i] = inif.GetInt("チャンネルID設定", "g_chan_id_list" + n, Common.Def.g_chan_id_list[i]);
                    Common.Def.graph_list[i] = inif.GetInt("グラフ表示チャンネル設定", "graph_list" + n, Common.Def.graph_list[i]);
                    Common.Def.g_AutoTaniChecked[i] = GetBool("単位自動", "g_AutoTaniChecked" + n, Common.Def.g_AutoTaniChecked[i]);
                    Common.Def.g_sglUpperLimit[i] = GetFloat("上限値", "g_sglUpperLimit" + n, Common.Def.g_sglUpperLimit[i]);
                    Common.Def.g_sglLowerLimit[i] = GetFloat("下限値", "g_sglLowerLimit" + n, Common.Def.g_sglLowerLimit[i]);
                    Common.Def.g_chkUpperLimit[i] = inif.GetInt("上限値オン", "g_chkUpperLimit" + n, Common.Def.g_chkUpperLimit[i]);
                    Common.Def.g_chkLowerLimit[i] = inif.GetInt("下限値オン", "g_chkLowerLimit" + n, Common.Def.g_chkLowerLimit[i]);
                    Common.Def.g_sglOff1Val[i] = GetFloat("オフセット1", "g_sglOff1Val" + n, Common.Def.g_sglOff1Val[i]);
                    Common.Def.g_sglOff2Val[i] = GetFloat("オフセット2", "g_sglOff2Val" + n, Common.Def.g_sglOff2Val[i]);
                    Common.Def.g_intDispPoint[i] = inif.GetInt("小数制限", "g_intDispPoint" + n, Common.Def.g_intDispPoint[i]);
                    Common.Def.g_strMenuTani[i] = inif.GetString("単位", "g_strMenuTani" + n, Common.Def.g_strMenuTani[i]);
                    Common.Def.g_strTaniComment[i] = inif.GetString("単位コメント", "g_strTaniComment" + n, Common.Def.g_strTaniComment[i]);
                    Common.Def.g_sglKeisuVal[i] = GetFloat("係数", "g_sglKeisuVal" + n, Common.Def.g_sglKeisuVal[i]);
                    Common.Def.g_sglBattLevelLimit[i] = GetFloat("電池電圧低下警告", "g_sglBattLevelLimit" + n, Common.Def.g_sglBattLevelLimit[i]);
                }
                Common.Def.g_col_UpperLimitBkCol = GetColor("上限色", "g_col_UpperLimitBkCol", Common.Def.g_col_UpperLimitBkCol);
                Common.Def.g_col_LowerLimitBkCol = GetColor("下限色", "g_col_LowerLimitBkCol", Common.Def.g_col_LowerLimitBkCol);
                Common.Def.g_col_BattBkCol = GetColor("電池上限色", "g_col_BattBkCol", Common.Def.g_col_BattBkCol);
                Common.Def.g_ave_max = inif.GetInt("移動平均値", "g_ave_max", Common.Def.g_ave_max);
            }
            catch (System.FormatException ex)
            {
                // Only FormatException is caught. Settings read before the bad entry keep their
                // new values, later ones keep their previous values, and the message goes to the
                // console. Other exceptions propagate to the caller.
                Console.Write("ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite);
            }
        }

        /// <summary>
        /// 設定ファイルの書き込み
        /// </summary>
        private bool IniFileWrite()
        {
            // Becomes true only if every write completes without a FormatException.
            bool rtn = false;

            try
            {
                int i;
                FenmeLia.Common.IniFile inif = new FenmeLia.Common.IniFile(".\\TORVOVAN-Monitor MW.ini");
                // Null strings are written as empty text.
                inif.WriteString("CSVファイルパス", "g_strSaveDirPath", Common.Def.g_strSaveDirPath ?? "");
                inif.WriteString("CSVファイルパス", "LogDirPath", Common.Def.LogDirPath ?? "");

                inif.WriteString("最大チャンネル数", "g_maxChannel", Common.Def.g_maxChannel.ToString());
                // Per-channel arrays are saved for all CH_MAX slots, matching the indexed keys
                // IniFileRead looks up.
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("チャンネルID設定", "g_chan_id_list[" + i.ToString() + "]", Common.Def.g_chan_id_list[i].ToString());
                }
                inif.WriteString("グラフ表示数", "g_Graph_Count", Common.Def.g_Graph_Count.ToString());
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("グラフ表示チャンネル設定", "graph_list[" + i.ToString() + "]", Common.Def.graph_list[i].ToString());
                }
                inif.WriteString("グラフ表示数", "g_Graph_DataCount", Common.Def.g_Graph_DataCount.ToString());
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフスケール設定", "g_Graph_Scale[" + i.ToString() + "]", Common.Def.g_Graph_Scale[i].ToString());
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフスケール設定", "g_Graph_HighScale[" + i.ToString() + "]", Common.Def.g_Graph_HighScale[i].ToString());
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフスケール設定", "g_Graph_LowScale[" + i.ToString() + "]", Common.Def.g_Graph_LowScale[i].ToString());
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフ上下限ライン", "g_Graph_Limit[" + i.ToString() + "]", Common.Def.g_Graph_Limit[i].ToString());
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフ上下限ライン", "g_Graph_HighLimit[" + i.ToString() + "]", Common.Def.g_Graph_HighLimit[i].ToString());
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフ上下限ライン", "g_Graph_LowLimit[" + i.ToString() + "]", Common.Def.g_Graph_LowLimit[i].ToString());
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフY軸設定", "Def.g_Graph_Ytext[" + i.ToString() + "]", Common.Def.g_Graph_Ytext[i] ?? "");
                }
                inif.WriteString("画像表示数", "g_maxPicture", Common.Def.g_maxPicture.ToString());
                inif.WriteString("電波強度低下警告", "g_sglRFlevelLimit", Common.Def.g_sglRFlevelLimit.ToString());
                inif.WriteString("欠落データ表示保持", "g_chk_HoldDropVal", Common.Def.g_chk_HoldDropVal.ToString());
                inif.WriteString("欠落検出回数", "g_intDropCnt", Common.Def.g_intDropCnt.ToString());
                inif.WriteString("手動サンプリング", "g_chk_ManuSamp", Common.Def.g_chk_ManuSamp.ToString());
                inif.WriteString("CSV保存形式", "g_Csv_type", Common.Def.g_Csv_type.ToString());
                inif.WriteString("最大データ保持数", "g_RecordMax", Common.Def.g_RecordMax.ToString());
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("単位自動", "g_AutoTaniChecked[" + i.ToString() + "]", Common.Def.g_AutoTaniChecked[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("上限値", "g_sglUpperLimit[" + i.ToString() + "]", Common.Def.g_sglUpperLimit[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("下限値", "g_sglLowerLimit[" + i.ToString() + "]", Common.Def.g_sglLowerLimit[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("上限値オン", "g_chkUpperLimit[" + i.ToString() + "]", Common.Def.g_chkUpperLimit[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("下限値オン", "g_chkLowerLimit[" + i.ToString() + "]", Common.Def.g_chkLowerLimit[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("オフセット1", "g_sglOff1Val[" + i.ToString() + "]", Common.Def.g_sglOff1Val[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("オフセット2", "g_sglOff2Val[" + i.ToString() + "]", Common.Def.g_sglOff2Val[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("小数制限", "g_intDispPoint[" + i.ToString() + "]", Common.Def.g_intDispPoint[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("単位", "g_strMenuTani[" + i.ToString() + "]", Common.Def.g_strMenuTani[i] ?? "");
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("単位コメント", "g_strTaniComment[" + i.ToString() + "]", Common.Def.g_strTaniComment[i] ?? "");
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("係数", "g_sglKeisuVal[" + i.ToString() + "]", Common.Def.g_sglKeisuVal[i].ToString());
                }
                for (i = 0; i < Common.Def.CH_MAX; i++)
                {
                    inif.WriteString("電池電圧低下警告", "g_sglBattLevelLimit[" + i.ToString() + "]", Common.Def.g_sglBattLevelLimit[i].ToString());
                }

                // Colours are written as OLE colour integers so that GetColor in IniFileRead can
                // convert them back.
                inif.WriteString("上限色", "g_col_UpperLimitBkCol", System.Drawing.ColorTranslator.ToOle(Common.Def.g_col_UpperLimitBkCol).ToString());
                inif.WriteString("下限色", "g_col_LowerLimitBkCol", System.Drawing.ColorTranslator.ToOle(Common.Def.g_col_LowerLimitBkCol).ToString());
                inif.WriteString("電池上限色", "g_col_BattBkCol", System.Drawing.ColorTranslator.ToOle(Common.Def.g_col_BattBkCol).ToString());

                inif.WriteString("移動平均値", "g_ave_max", Common.Def.g_ave_max.ToString());

                // The File, COM, MEAS and ETC sections are written from Common.Def fields other
                // than the ones IniFileRead loads.
                inif.WriteString("File", "SaveDir", Common.Def.CsvDirPath ?? "");
                inif.WriteString("File", "SaveLogDir", Common.Def.LogDirPath ?? "");
                inif.WriteString("File", "CsvName", Common.Def.CsvFileName ?? "");
                inif.WriteString("File", "LogName", Common.Def.LogFileName ?? "");

                // All COM_MAX slots are written, with empty text past the configured list, so a
                // shorter list overwrites every port entry saved before.
                for (int iLoop = 0; iLoop < Common.Const.COM_MAX; iLoop++)
                {
                    if (iLoop < Common.Def.ComPortName.Count)
                    {
                        inif.WriteString("COM", string.Format("ComPort{0}", (iLoop + 1)), Common.Def.ComPortName[iLoop]);
                    }
                    else
                    {
                        inif.WriteString("COM", string.Format("ComPort{0}", (iLoop + 1)), "");

                    }
                }

                inif.WriteString("COM", "TimeOut", Common.Def.ComTimeOut.ToString());
                inif.WriteString("COM", "RetryCount", Common.Def.ComRetryCount.ToString());

                inif.WriteString("MEAS", "Term", Common.Def.TermName ?? "");
                inif.WriteString("MEAS", "RangeSelect", Common.Def.RangeSelect.ToString());
                // These doubles use the invariant culture, so the decimal separator is '.'
                // whatever the locale. The other numbers in this method use the current culture.
                inif.WriteString("MEAS", "RangeHi", Common.Def.RangeHi.ToString(System.Globalization.CultureInfo.InvariantCulture));
                inif.WriteString("MEAS", "RangeLo", Common.Def.RangeLo.ToString(System.Globalization.CultureInfo.InvariantCulture));
                inif.WriteString("MEAS", "UnitSelect", Common.Def.UnitSelect.ToString());
                inif.WriteString("MEAS", "UnitName", Common.Def.UnitName ?? "");
                inif.WriteString("MEAS", "UnitManualName", Common.Def.UnitManualName ?? "");
                inif.WriteString("MEAS", "SamplingSelect", Common.Def.SamplingSelect.ToString());
                inif.WriteString("MEAS", "Sampling", Common.Def.SamplingRate.ToString(System.Globalization.CultureInfo.InvariantCulture));
                inif.WriteString("MEAS", "AveNum", Common.Def.AverageCount.ToString());
                inif.WriteString("MEAS", "Coefficient", Common.Def.Coefficient.ToString(System.Globalization.CultureInfo.InvariantCulture));
                inif.WriteString("MEAS", "LimitHi", Common.Def.LimitHi.ToString());
                inif.WriteString("MEAS", "LimitLo", Common.Def.LimitLo.ToString());
                inif.WriteString("MEAS", "MAX_", Common.Def.LimitLo.ToString());

                inif.WriteString("ETC", "MaxDatas", Common.Def.MaxData.ToString());
                inif.WriteString("ETC", "EtcConf", Common.Def.EtcConf.ToString());
                rtn = true;
            }
            catch (System.FormatException ex)
            {
                Console.Write("ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite);
            }
            return rtn;
        }
        /// <summary>
        /// Initialize GridView
        /// </summary>
        private void InitDataGrideView()
        {
            //--- DataGridViewの初期化 ---↓↓↓
            dataGridView1.Rows.Clear();
            dataGridView1.DefaultCellStyle.Font = new Font("Yu Gothic UI", 8);
            dataGridView1.RowTemplate.Height = 25;
            // Channels are numbered 0..g_maxChannel inclusive, hence one more row than
            // g_maxChannel.
            dataGridView1.Rows.Add(Common.Def.g_maxChannel + 1);

            for (int gn = 0; gn < Common.Def.g_maxChannel + 1; gn++)
            {
                dataGridView1.Rows[gn].Cells[0].Value = "ID" + Common.Def.g_chan_id_list[gn].ToString();
            }

            // The eight columns DispView2 fills are made non-sortable, because a sort would
            // reorder the rows and break the rule that row i shows channel i.
            for (int ic = 0; ic < 8; ic++)
            {
                dataGridView1.Columns[ic].SortMode = DataGridViewColumnSortMode.NotSortable;
            }
            //--- DataGridViewの初期化 ---↑↑↑
        }

        /// <summary>
        /// Initialize graph display
        /// </summary>
        private void InitGraphDisp()
        {
            //--- pictureBoxPanelの大きさからプロットのサイズを変更する ---↓↓↓

            // pictureBoxPanelの大きさの変更の対応
            int plotw = 0;
            int ploth = 0;

            // The CSV helper is created here, at startup, and its measurement structure is
            // initialised.
            m_csv = new CSV();
            m_csv.InitCsvMeasStructData();      //起動時初期化

            // Graph sizes below are computed from the panel's current size.
            plotw = panel2.Width;
            ploth = panel2.Height;

            //--- グラフの要素表示を消去後に再度表示させる↓↓↓
            // 書式：formsPlot1.Refresh(lowQuality: false, skipIfCurrentlyRendering: false);
            formsPlot1.Refresh(false, false);
            formsPlot2.Refresh(false, false);
            formsPlot3.Refresh(false, false);
            formsPlot4.Refresh(false, false);
            //--- グラフの要素表示を消去後に再度表示させる↑↑↑

            //--- Label設定 ---↓↓↓
            formsPlot1.Plot.YLabel(Common.Def.g_Graph_Ytext[0]);
            formsPlot2.Plot.YLabel(Common.Def.g_Graph_Ytext[1]);
            formsPlot3.Plot.YLabel(Common.Def.g_Graph_Ytext[2]);
            formsPlot4.Plot.YLabel(Common.Def.g_Graph_Ytext[3]);
            //--- Label設定 ---↑↑↑


            // グラフ１つ分大きさ変更
            if (Common.Def.g_Graph_Count == 0)
            {
                formsPlot1.Visible = true;
                formsPlot2.Visible = false;
                formsPlot3.Visible = false;
                formsPlot4.Visible = false;

                formsPlot1.Width = plotw - 70;
                formsPlot1.Height = ploth - 6;

                formsPlot1.Location = new System.Drawing.Point(5, 4);
            }
            // グラフ２つ分大きさ変更
            else if (Common.Def.g_Graph_Count == 1)
            {
                formsPlot1.Visible = true;
                formsPlot2.Visible = true;
                formsPlot3.Visible = false;
                formsPlot4.Visible = false;

                // With two or more graphs each is half the panel height minus 6 and is placed
                // ploth/2 apart. Example: for ploth 600 the graphs start at y 4, 304, 604 and 904,
                // each 294 high, so the third and fourth lie past the panel's height.
                formsPlot1.Width = plotw - 70;
                formsPlot1.Height = ploth / 2 - 6;
                formsPlot2.Width = plotw - 70;
                formsPlot2.Height = ploth / 2 - 6;

                formsPlot1.Location = new System.Drawing.Point(5, 4);
                formsPlot2.Location = new System.Drawing.Point(5, ploth / 2 + 4);
            }
            // グラフ３つ分大きさ変更
            else if (Common.Def.g_Graph_Count == 2)
            {
                formsPlot1.Visible = true;
                formsPlot2.Visible = true;
                formsPlot3.Visible = true;
                formsPlot4.Visible = false;

                formsPlot1.Width = plotw - 70;
                formsPlot1.Height = ploth / 2 - 6;
                formsPlot2.Width = plotw - 70;
                formsPlot2.Height = ploth / 2 - 6;
                formsPlot3.Width = plotw - 70;
                formsPlot3.Height = ploth / 2 - 6;

                formsPlot1.Location = new System.Drawing.Point(5, 4);
                formsPlot2.Location = new System.Drawing.Point(5, ploth / 2 + 4);
                formsPlot3.Location = new System.Drawing.Point(5, ploth / 2 * 2 + 4);
            } // グラフ４つ分大きさ変更
            else if (Common.Def.g_Graph_Count == 3)
            {
                formsPlot1.Visible = true;
                formsPlot2.Visible = true;
                formsPlot3.Visible = true;
                formsPlot4.Visible = true;

                formsPlot1.Width = plotw - 70;
                formsPlot1.Height = ploth / 2 - 6;
                formsPlot2.Width = plotw - 70;
                formsPlot2.Height = ploth / 2 - 6;
                formsPlot3.Width = plotw - 70;
                formsPlot3.Height = ploth / 2 - 6;
                formsPlot4.Width = plotw - 70;
                formsPlot4.Height = ploth / 2 - 6;

                formsPlot1.Location = new System.Drawing.Point(5, 4);
                formsPlot2.Location = new System.Drawing.Point(5, ploth / 2 + 4);
                formsPlot3.Location = new System.Drawing.Point(5, ploth / 2 * 2 + 4);
                formsPlot4.Location = new System.Drawing.Point(5, ploth / 2 * 3 + 4);
            }
            //--- pictureBoxPanelの大きさからプロットのサイズを変更する ---↑↑↑

            // グラフスケール設定あり
            if (Common.Def.g_Graph_Scale[0] == 1)
            {
                formsPlot1.Plot.SetAxisLimitsY(Common.Def.g_Graph_LowScale[0], Common.Def.g_Graph_HighScale[0]);
            }
            if (Common.Def.g_Graph_Scale[1] == 1)
            {
                formsPlot2.Plot.SetAxisLimitsY(Common.Def.g_Graph_LowScale[1], Common.Def.g_Graph_HighScale[1]);
            }
            if (Common.Def.g_Graph_Scale[2] == 1)
            {
                formsPlot3.Plot.SetAxisLimitsY(Common.Def.g_Graph_LowScale[2], Common.Def.g_Graph_HighScale[2]);
            }
            if (Common.Def.g_Graph_Scale[3] == 1)
            {
                formsPlot4.Plot.SetAxisLimitsY(Common.Def.g_Graph_LowScale[3], Common.Def.g_Graph_HighScale[3]);
            }

            // グラフ上下限ライン設定あり
            if (Common.Def.g_Graph_Limit[0] == 1)
            {
                formsPlot1.Plot.AddHorizontalLine(Common.Def.g_Graph_HighLimit[0], Color.Red, 1, ScottPlot.LineStyle.Dot);
                formsPlot1.Plot.AddHorizontalLine(Common.Def.g_Graph_LowLimit[0], Color.Blue, 1, ScottPlot.LineStyle.Dot);
            }
            if (Common.Def.g_Graph_Limit[1] == 1)
            {
                formsPlot2.Plot.AddHorizontalLine(Common.Def.g_Graph_HighLimit[1], Color.Red, 1, ScottPlot.LineStyle.Dot);
                formsPlot2.Plot.AddHorizontalLine(Common.Def.g_Graph_LowLimit[1], Color.Blue, 1, ScottPlot.LineStyle.Dot);
            }
            if (Common.Def.g_Graph_Limit[2] == 1)
            {
                formsPlot3.Plot.AddHorizontalLine(Common.Def.g_Graph_HighLimit[2], Color.Red, 1, ScottPlot.LineStyle.Dot);
                formsPlot3.Plot.AddHorizontalLine(Common.Def.g_Graph_LowLimit[2], Color.Blue, 1, ScottPlot.LineStyle.Dot);
            }
            if (Common.Def.g_Graph_Limit[3] == 1)
            {
                formsPlot4.Plot.AddHorizontalLine(Common.Def.g_Graph_HighLimit[3], Color.Red, 1, ScottPlot.LineStyle.Dot);
                formsPlot4.Plot.AddHorizontalLine(Common.Def.g_Graph_LowLimit[3], Color.Blue, 1, ScottPlot.LineStyle.Dot);
            }
        }

        /// <summary>
        /// Initialize picture display
        /// </summary>
        private void InitPictureDisp()
        {
            // 画像表示１つ
            if (Common.Def.g_maxPicture == 1)
            {
                pictureBox2.Visible = false;
                pictureBox3.Visible = false;
                pictureBox4.Visible = false;
                lblDrag2.Visible = false;
                lblDrag3.Visible = false;
                lblDrag4.Visible = false;
                // A single picture takes the whole area, 989×733.
                pictureBox1.Width = 989;
                pictureBox1.Height = 733;
                lblDrag1.Location = new System.Drawing.Point(391, 357);
            }
            // 画像表示２つ
            else if (Common.Def.g_maxPicture == 2)
            {
                pictureBox2.Visible = true;
                pictureBox3.Visible = false;
                pictureBox4.Visible = false;
                lblDrag2.Visible = true;
                lblDrag3.Visible = false;
                lblDrag4.Visible = false;
                // Two pictures share the width at 494 each and keep the full height.
                pictureBox1.Width = 494;
                pictureBox1.Height = 733;
                pictureBox2.Width = 494;
                pictureBox2.Height = 733;
                lblDrag1.Location = new System.Drawing.Point(139, 357);
                lblDrag2.Location = new System.Drawing.Point(635, 357);

            }
            // 画像表示３つ
            else if (Common.Def.g_maxPicture == 3)
            {
                pictureBox2.Visible = true;
                pictureBox3.Visible = true;
                pictureBox4.Visible = false;
                lblDrag2.Visible = true;
                lblDrag3.Visible = true;
                lblDrag4.Visible = false;
                // Three or four pictures use half-height tiles of 494×366.
                pictureBox1.Width = 494;
                pictureBox1.Height = 366;
                pictureBox2.Width = 494;
                pictureBox2.Height = 366;
                pictureBox3.Width = 494;
                pictureBox3.Height = 366;
                lblDrag1.Location = new System.Drawing.Point(139, 170);
                lblDrag2.Location = new System.Drawing.Point(635, 170);

            }
            // 画像表示４つ
            else if (Common.Def.g_maxPicture == 4)
            {
                pictureBox2.Visible = true;
                pictureBox3.Visible = true;
                pictureBox4.Visible = true;
                lblDrag2.Visible = true;
                lblDrag3.Visible = true;
                lblDrag4.Visible = true;
                pictureBox1.Width = 494;
                pictureBox1.Height = 366;
                pictureBox2.Width = 494;
                pictureBox2.Height = 366;
                pictureBox3.Width = 494;
                pictureBox3.Height = 366;
                pictureBox4.Width = 494;
                pictureBox4.Height = 366;
                lblDrag1.Location = new System.Drawing.Point(139, 170);
                lblDrag2.Location = new System.Drawing.Point(635, 170);
            }
        }

        /// <summary>
        /// Initialize Graph Label
        /// </summary>
        private void InitGraphLabel()
        {
            int loop;
            // One counter per graph, so colours are handed out in order within each graph: the
            // first channel on a graph is black, the second olive, and so on through ten colours.
            int[] graphLabelCnt = new int[4];

            for (loop = 0; loop < Common.Def.g_maxChannel + 1; loop++)
            {
                // The label text is "ID" followed by the channel's configured ID, the same form
                // used in the grid's first column.
                pointList[loop].Label = "ID" + Common.Def.g_chan_id_list[loop].ToString();

                Console.WriteLine("ID" + Common.Def.g_chan_id_list[loop].ToString());

                // Example: graph_list {1, 2, 1} makes channel 0 black on graph 1, channel 1 black
                // on graph 2 and channel 2 olive on graph 1. An eleventh channel on a graph
                // matches no branch and keeps its existing colour, and a graph number outside 1..4
                // gets a label but no colour.
                if (Common.Def.graph_list[loop] == 1)
                {
                    if (graphLabelCnt[0] == 0)                    // 黒
                    {
                        pointList[loop].Color = System.Drawing.Color.Black;
                    }
                    else if (graphLabelCnt[0] == 1)               // オリーブ
                    {
                        pointList[loop].Color = System.Drawing.Color.Olive;
                    }
                    else if (graphLabelCnt[0] == 2)               // フクシャ
                    {
                        pointList[loop].Color = System.Drawing.Color.Fuchsia;
                    }
                    else if (graphLabelCnt[0] == 3)               // シアン
                    {
                        pointList[loop].Color = System.Drawing.Color.Cyan;
                    }
                    else if (graphLabelCnt[0] == 4)               // バイオレット
                    {
                        pointList[loop].Color = System.Drawing.Color.Violet;
                    }
                    else if (graphLabelCnt[0] == 5)               // ネイビー
                    {
                        pointList[loop].Color = System.Drawing.Color.Navy;
                    }
                    else if (graphLabelCnt[0] == 6)               // パープル
                    {
                        pointList[loop].Color = System.Drawing.Color.Purple;
                    }
                    else if (graphLabelCnt[0] == 7)               // ブラウン
                    {
                        pointList[loop].Color = System.Drawing.Color.Brown;
                    }
                    else if (graphLabelCnt[0] == 8)               // ディープピンク
                    {
                        pointList[loop].Color = System.Drawing.Color.DeepPink;
                    }
                    else if (graphLabelCnt[0] == 9)               // シャルトルーズ
                    {
                        pointList[loop].Color = System.Drawing.Color.Chartreuse;
                    }

                    // The counter advances even past the tenth colour, so every later channel on
                    // this graph also keeps its existing colour.
                    graphLabelCnt[0]++;
                }
                else if (Common.Def.graph_list[loop] == 2)
                {
                    if (graphLabelCnt[1] == 0)                    // 黒
                    {
                        pointList[loop].Color = System.Drawing.Color.Black;
                    }
                    else if (graphLabelCnt[1] == 1)               // オリーブ
                    {
                        pointList[loop].Color = System.Drawing.Color.Olive;
                    }
                    else if (graphLabelCnt[1] == 2)               // フクシャ
                    {
                        pointList[loop].Color = System.Drawing.Color.Fuchsia;
                    }
                    else if (graphLabelCnt[1] == 3)               // シアン
                    {
                        pointList[loop].Color = System.Drawing.Color.Cyan;
                    }
                    else if (graphLabelCnt[1] == 4)               // バイオレット
                    {
                        pointList[loop].Color = System.Drawing.Color.Violet;
                    }
                    else if (graphLabelCnt[1] == 5)               // ネイビー
                    {
                        pointList[loop].Color = System.Drawing.Color.Navy;
                    }
                    else if (graphLabelCnt[1] == 6)               // パープル
                    {
                        pointList[loop].Color = System.Drawing.Color.Purple;
                    }
                    else if (graphLabelCnt[1] == 7)               // ブラウン
                    {
                        pointList[loop].Color = System.Drawing.Color.Brown;
                    }
                    else if (graphLabelCnt[1] == 8)               // ディープピンク
                    {
                        pointList[loop].Color = System.Drawing.Color.DeepPink;
                    }
                    else if (graphLabelCnt[1] == 9)               // シャルトルーズ       
                    {
                        pointList[loop].Color = System.Drawing.Color.Chartreuse;
                    }

                    graphLabelCnt[1]++;
                }
                else if (Common.Def.graph_list[loop] == 3)
                {
                    if (graphLabelCnt[2] == 0)                    // 黒
                    {
                        pointList[loop].Color = System.Drawing.Color.Black;
                    }
                    else if (graphLabelCnt[2] == 1)               // オリーブ
                    {
                        pointList[loop].Color = System.Drawing.Color.Olive;
                    }
                    else if (graphLabelCnt[2] == 2)               // フクシャ
                    {
                        pointList[loop].Color = System.Drawing.Color.Fuchsia;
                    }
                    else if (graphLabelCnt[2] == 3)               // シアン
                    {
                        pointList[loop].Color = System.Drawing.Color.Cyan;
                    }
                    else if (graphLabelCnt[2] == 4)               // バイオレット
                    {
                        pointList[loop].Color = System.Drawing.Color.Violet;
                    }
                    else if (graphLabelCnt[2] == 5)               // ネイビー
                    {
                        pointList[loop].Color = System.Drawing.Color.Navy;
                    }
                    else if (graphLabelCnt[2] == 6)               // パープル
                    {
                        pointList[loop].Color = System.Drawing.Color.Purple;
                    }
                    else if (graphLabelCnt[2] == 7)               // ブラウン
                    {
                        pointList[loop].Color = System.Drawing.Color.Brown;
                    }
                    else if (graphLabelCnt[2] == 8)               // ディープピンク
                    {
                        pointList[loop].Color = System.Drawing.Color.DeepPink;
                    }
                    else if (graphLabelCnt[2] == 9)               // シャルトルーズ
                    {
                        pointList[loop].Color = System.Drawing.Color.Chartreuse;
                    }

                    graphLabelCnt[2]++;
                }
                else if (Common.Def.graph_list[loop] == 4)
                {
                    if (graphLabelCnt[3] == 0)                    // 黒
                    {
                        pointList[loop].Color = System.Drawing.Color.Black;
                    }
                    else if (graphLabelCnt[3] == 1)               // オリーブ
                    {
                        pointList[loop].Color = System.Drawing.Color.Olive;
                    }
                    else if (graphLabelCnt[3] == 2)               // フクシャ
                    {
                        pointList[loop].Color = System.Drawing.Color.Fuchsia;
                    }
                    else if (graphLabelCnt[3] == 3)               // シアン
                    {
                        pointList[loop].Color = System.Drawing.Color.Cyan;
                    }
                    else if (graphLabelCnt[3] == 4)               // バイオレット
                    {
                        pointList[loop].Color = System.Drawing.Color.Violet;
                    }
                    else if (graphLabelCnt[3] == 5)               // ネイビー
                    {
                        pointList[loop].Color = System.Drawing.Color.Navy;
                    }
                    else if (graphLabelCnt[3] == 6)               // パープル
                    {
                        pointList[loop].Color = System.Drawing.Color.Purple;
                    }
                    else if (graphLabelCnt[3] == 7)               // ブラウン
                    {
                        pointList[loop].Color = System.Drawing.Color.Brown;
                    }
                    else if (graphLabelCnt[3] == 8)               // ディープピンク
                    {
                        pointList[loop].Color = System.Drawing.Color.DeepPink;
                    }
                    else if (graphLabelCnt[3] == 9)               // シャルトルーズ        
                    {
                        pointList[loop].Color = System.Drawing.Color.Chartreuse;
                    }

                    graphLabelCnt[3]++;
                }
            }
        }
    }
}
