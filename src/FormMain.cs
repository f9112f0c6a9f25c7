using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenmeLia
{
    public partial class FormMain : Form
    {
        private const int SRCCOPY = 0xCC0020;

        [System.Runtime.InteropServices.DllImport("gdi32.dll")]
        private static extern bool BitBlt(IntPtr hdcDest, int nXDest, int nYDest, int nWidth, int nHeight, IntPtr hdcSrc, int nXSrc, int nYSrc, int dwRop);

        private Bitmap screenBmp;
        private string l_readFileName = "";
        private double plotX1;      // グラフ左端(OLE日付)
        private double plotX2;      // 1サンプルの幅(日)
        private CSV m_csv;
        private GetDeviceInfo m_getDeviceInfo = new GetDeviceInfo();
        private ScottPlot.Plottable.ScatterPlotList<double>[] pointList = Enumerable.Range(0, 32).Select(_ => new ScottPlot.Plottable.ScatterPlotList<double>()).ToArray();

        public FormMain()
        {
            InitializeComponent();
        }

        private void FormMain_Load(object sender, EventArgs e)
        {
        }

        private void FormMain_FormClosing(object sender, FormClosingEventArgs e)
        {
        }

        private void 計測開始ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void 計測停止ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void 単位設定ToolStripMenuItem_Click(object sender, EventArgs e)
        {
        }

        private void chkDispType_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        private void DispView2(int i)
        {
        }

        private void PlotWrite()
        {
        }

        private void PlotWrite(int count, double step, double last)
        {
        }

        private void ClearPlotData()
        {
        }

        private void ScottPlotAdd()
        {
        }

        /// <summary>
        /// 設定ファイルの書き込み
        /// </summary>
        private bool IniFileWrite()
        {
            bool rtn = false;

            try
            {
                int i;
                FenmeLia.Common.IniFile inif = new FenmeLia.Common.IniFile(".\\TORVOVAN-Monitor MW.ini");
                inif.WriteString("CSVファイルパス", "g_strSaveDirPath", Common.Def.g_strSaveDirPath ?? "");
                inif.WriteString("CSVファイルパス", "LogDirPath", Common.Def.LogDirPath ?? "");

                inif.WriteString("最大チャンネル数", "g_maxChannel", Common.Def.g_maxChannel.ToString() ?? "");
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("チャンネルID設定", "g_chan_id_list[" + i.ToString() + "]", Common.Def.g_chan_id_list[i].ToString() ?? "");
                }
                inif.WriteString("グラフ表示数", "g_Graph_Count", Common.Def.g_Graph_Count.ToString() ?? "");
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("グラフ表示チャンネル設定", "graph_list[" + i.ToString() + "]", Common.Def.graph_list[i].ToString() ?? "");
                }
                inif.WriteString("グラフ表示数", "g_Graph_DataCount", Common.Def.g_Graph_DataCount.ToString() ?? "");
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフスケール設定", "g_Graph_Scale[" + i.ToString() + "]", Common.Def.g_Graph_Scale[i].ToString() ?? "");
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフスケール設定", "g_Graph_HighScale[" + i.ToString() + "]", Common.Def.g_Graph_HighScale[i].ToString() ?? "");
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフスケール設定", "g_Graph_LowScale[" + i.ToString() + "]", Common.Def.g_Graph_LowScale[i].ToString() ?? "");
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフ上下限ライン", "g_Graph_Limit[" + i.ToString() + "]", Common.Def.g_Graph_Limit[i].ToString() ?? "");
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフ上下限ライン", "g_Graph_HighLimit[" + i.ToString() + "]", Common.Def.g_Graph_HighLimit[i].ToString() ?? "");
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフ上下限ライン", "g_Graph_LowLimit[" + i.ToString() + "]", Common.Def.g_Graph_LowLimit[i].ToString() ?? "");
                }
                for (i = 0; i < 4; i++)
                {
                    inif.WriteString("グラフY軸設定", "Def.g_Graph_Ytext[" + i.ToString() + "]", Common.Def.g_Graph_Ytext[i] ?? "");
                }
                inif.WriteString("画像表示数", "g_maxPicture", Common.Def.g_maxPicture.ToString() ?? "");
                inif.WriteString("電波強度低下警告", "g_sglRFlevelLimit", Common.Def.g_sglRFlevelLimit.ToString() ?? "");
                inif.WriteString("欠落データ表示保持", "g_chk_HoldDropVal", Common.Def.g_chk_HoldDropVal.ToString() ?? "");
                inif.WriteString("欠落検出回数", "g_intDropCnt", Common.Def.g_intDropCnt.ToString() ?? "");
                inif.WriteString("手動サンプリング", "g_chk_ManuSamp", Common.Def.g_chk_ManuSamp.ToString() ?? "");
                inif.WriteString("CSV保存形式", "g_Csv_type", Common.Def.g_Csv_type.ToString() ?? "");
                inif.WriteString("最大データ保持数", "g_RecordMax", Common.Def.g_RecordMax.ToString() ?? "");
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("単位自動", "g_AutoTaniChecked[" + i.ToString() + "]", Common.Def.g_AutoTaniChecked[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("上限値", "g_sglUpperLimit[" + i.ToString() + "]", Common.Def.g_sglUpperLimit[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("下限値", "g_sglLowerLimit[" + i.ToString() + "]", Common.Def.g_sglLowerLimit[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("上限値オン", "g_chkUpperLimit[" + i.ToString() + "]", Common.Def.g_chkUpperLimit[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("下限値オン", "g_chkLowerLimit[" + i.ToString() + "]", Common.Def.g_chkLowerLimit[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("オフセット1", "g_sglOff1Val[" + i.ToString() + "]", Common.Def.g_sglOff1Val[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("オフセット2", "g_sglOff2Val[" + i.ToString() + "]", Common.Def.g_sglOff2Val[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("小数制限", "g_intDispPoint[" + i.ToString() + "]", Common.Def.g_intDispPoint[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("単位", "g_strMenuTani[" + i.ToString() + "]", Common.Def.g_strMenuTani[i] ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("単位コメント", "g_strTaniComment[" + i.ToString() + "]", Common.Def.g_strTaniComment[i] ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("係数", "g_sglKeisuVal[" + i.ToString() + "]", Common.Def.g_sglKeisuVal[i].ToString() ?? "");
                }
                for (i = 0; i < 32; i++)
                {
                    inif.WriteString("電池電圧低下警告", "g_sglBattLevelLimit[" + i.ToString() + "]", Common.Def.g_sglBattLevelLimit[i].ToString() ?? "");
                }

                inif.WriteString("上限色", "g_col_UpperLimitBkCol", System.Drawing.ColorTranslator.ToOle(Common.Def.g_col_UpperLimitBkCol).ToString() ?? "");
                inif.WriteString("下限色", "g_col_LowerLimitBkCol", System.Drawing.ColorTranslator.ToOle(Common.Def.g_col_LowerLimitBkCol).ToString() ?? "");
                inif.WriteString("電池上限色", "g_col_BattBkCol", System.Drawing.ColorTranslator.ToOle(Common.Def.g_col_BattBkCol).ToString() ?? "");

                inif.WriteString("移動平均値", "g_ave_max", Common.Def.g_ave_max.ToString() ?? "");

                inif.WriteString("File", "SaveDir", Common.Def.CsvDirPath ?? "");
                inif.WriteString("File", "SaveLogDir", Common.Def.LogDirPath ?? "");
                inif.WriteString("File", "CsvName", Common.Def.CsvFileName ?? "");
                inif.WriteString("File", "LogName", Common.Def.LogFileName ?? "");

                for (int iLoop = 0; iLoop < 5; iLoop++)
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

                inif.WriteString("COM", "TimeOut", Common.Def.ComTimeOut.ToString() ?? "");
                inif.WriteString("COM", "RetryCount", Common.Def.ComRetryCount.ToString() ?? "");

                inif.WriteString("MEAS", "Term", Common.Def.TermName ?? "");
                inif.WriteString("MEAS", "RangeSelect", Common.Def.RangeSelect.ToString() ?? "");
                inif.WriteString("MEAS", "RangeHi", Common.Def.RangeHi.ToString() ?? "");
                inif.WriteString("MEAS", "RangeLo", Common.Def.RangeLo.ToString() ?? "");
                inif.WriteString("MEAS", "UnitSelect", Common.Def.UnitSelect.ToString() ?? "");
                inif.WriteString("MEAS", "UnitName", Common.Def.UnitName ?? "");
                inif.WriteString("MEAS", "UnitManualName", Common.Def.UnitManualName ?? "");
                inif.WriteString("MEAS", "SamplingSelect", Common.Def.SamplingSelect.ToString() ?? "");
                inif.WriteString("MEAS", "Sampling", Common.Def.SamplingRate.ToString() ?? "");
                inif.WriteString("MEAS", "AveNum", Common.Def.AverageCount.ToString() ?? "");
                inif.WriteString("MEAS", "Coefficient", Common.Def.Coefficient.ToString() ?? "");
                inif.WriteString("MEAS", "LimitHi", Common.Def.LimitHi.ToString() ?? "");
                inif.WriteString("MEAS", "LimitLo", Common.Def.LimitLo.ToString() ?? "");
                inif.WriteString("MEAS", "MAX_", Common.Def.LimitLo.ToString() ?? "");

                inif.WriteString("ETC", "MaxDatas", Common.Def.MaxData.ToString() ?? "");
                inif.WriteString("ETC", "EtcConf", Common.Def.EtcConf.ToString() ?? "");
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
            dataGridView1.Rows.Add(Common.Def.g_maxChannel + 1);

            for (int gn = 0; gn < Common.Def.g_maxChannel + 1; gn++)
            {
                dataGridView1.Rows[gn].Cells[0].Value = "ID" + Common.Def.g_chan_id_list[gn].ToString();
            }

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

            m_csv = new CSV();
            m_csv.InitCsvMeasStructData();      //起動時初期化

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
            int[] graphLabelCnt = new int[4];

            for (loop = 0; loop < Common.Def.g_maxChannel + 1; loop++)
            {
                pointList[loop].Label = "ID" + Common.Def.g_chan_id_list[loop].ToString();

                Console.WriteLine("ID" + Common.Def.g_chan_id_list[loop].ToString());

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
