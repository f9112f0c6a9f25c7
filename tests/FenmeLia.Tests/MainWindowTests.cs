/*
 * Tests FormMain and CmdProc's measuring path. Frames built in the measurement layout are fed
 * through a Com with ComTest.Receive or straight to RevCommandJob, and the test then checks grid
 * cells, plot point lists and Data.StructMeasData. Other tests cover the graph time-span buttons,
 * how a sequence number ahead of or behind the expected count is filed, max/min/moving average,
 * and settings written to an ini file at close and read back at load. Meas resets the statics for
 * the tests that bypass the form.
 */
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using FenmeLia.Common;
using ScottPlot.Plottable;
using Xunit;

namespace FenmeLia.Tests
{
    public class MainWindowTests : IDisposable
    {
        // Def.Initialize leaves rcv_flg as it is: leave no received channel behind.
        public void Dispose() => Array.Clear(Def.rcv_flg, 0, Def.rcv_flg.Length);

        static string Hex(string s) => string.Concat(s.Select(c => ((int)c).ToString("X2")));

        // A measurement frame's content in NOTES.md's layout.
        static string Frame(int id, int seq, string val = "+12.34", char unit = '3', string batt = "03.6") =>
            id.ToString("X2") + new string('0', 20) + "64" + seq.ToString("X2") + "30" + (val[0] == '-' ? "2D" : "2B")
            + Hex(val.Substring(1)) + Hex(unit.ToString()) + "2020" + Hex(batt);

        static FormMain Loaded()
        {
            var form = new FormMain();
            Priv.Call(form, "FormMain_Load", form, EventArgs.Empty);
            return form;
        }

        static CmdProc Meas()
        {
            Def.Initialize();
            Array.Clear(Def.rcv_flg, 0, Def.rcv_flg.Length);
            Data.InitStructData();
            Data.InitStructAve();
            var cp = new CmdProc();
            // Measuring mode is set, so RevCommandJob treats what it gets as measurement frames.
            cp.CmdMode(CmdProc.CmdModeNo.Meas);
            return cp;
        }

        // 一度ティックしたように、次の連番を「今」とする
        static bool Feed(CmdProc cp, string frame, bool tick = false)
        {
            if (tick) Data.StructMeasData.idealcount[0]++;
            return cp.RevCommandJob(frame, 4);
        }

        [Fact]
        public void MeasuringReachesGridAndGraph()
        {
            using var dir = new TempDir();
            using var form = Loaded();
            Def.g_sglKeisuVal[0] = 2;
            Def.g_chkUpperLimit[0] = 1;
            Def.g_sglUpperLimit[0] = 20;
            Priv.Call(form, "計測開始ToolStripMenuItem_Click", form, EventArgs.Empty);
            var com = Priv.Get<Com[]>(typeof(FormMain), "m_Com")[0];
            com.MeasermentStart();
            ComTest.Receive(com, ":" + Frame(1, 5) + "\r\n");
            ComTest.Receive(com, ":" + Frame(2, 5, batt: "--.-") + "\r\n");
            Priv.Call(form, "realtimeTimer_Tick", form, EventArgs.Empty);

            var cells = Priv.Get<DataGridView>(form, "dataGridView1").Rows[0].Cells;
            // Coefficient 2 turns 12.34 into 24.68 in the value, max and min columns. Column 2 is
            // not checked.
            Assert.Equal(new object[] { "ID1", 24.68, "kPaA", 24.68, 24.68, "3.6", 100 }, cells.Cast<DataGridViewCell>().Where(c => c.ColumnIndex != 2).Select(c => c.Value));
            // 24.68 is over the upper limit of 20, so the value cell turns red.
            Assert.Equal(Color.Red, cells[1].Style.BackColor);
            // The battery text "--.-" from channel 2's frame is shown as "--".
            Assert.Equal("--", Priv.Get<DataGridView>(form, "dataGridView1").Rows[1].Cells[6].Value);
            Assert.Equal(new[] { 24.68 }, Priv.Get<ScatterPlotList<double>[]>(form, "pointList")[0].Ys);
            Priv.Call(form, "計測停止ToolStripMenuItem_Click", form, EventArgs.Empty);
        }

        [Fact]
        public void TimeSpanButtons()
        {
            using var dir = new TempDir();
            using var form = Loaded();
            var list = Priv.Get<ScatterPlotList<double>[]>(form, "pointList")[0];
            // One second in OLE Automation days, the plot's x unit.
            double step = 1.0 / 86400;
            for (int i = 0; i < 3; i++) list.Add(45000 + i * step, i);
            Priv.Call(form, "PlotWrite");
            var plot = Priv.Get<ScottPlot.FormsPlot>(form, "formsPlot4").Plot;
            void Span(int n)
            {
                // The left edge stays at the first point. The right edge is the span in seconds
                // after it: 100 at first, 50 after button3 and 100 again after button5.
                Assert.Equal(45000, plot.GetAxisLimits().XMin, 9);
                Assert.Equal(45000 + n * step, plot.GetAxisLimits().XMax, 9);
            }
            Span(100);
            Priv.Call(form, "button3_Click", form, EventArgs.Empty);
            Span(50);
            Priv.Call(form, "button5_Click", form, EventArgs.Empty);
            Span(100);
        }

        [Theory]
        [InlineData("+12.34", '3', "03.6", 12.34, "kPaA", "3.6")]
        [InlineData("-01.50", '4', "00.0", -1.5, "MPa", "24.0")]
        [InlineData("+12.34", '3', "--.-", 12.34, "kPaA", "--")]   // no battery value
        public void ParsesValueSignUnitBattery(string val, char unit, string batt, double value, string unitName, string battery)
        {
            var cp = Meas();
            Def.g_Csv_type = 1;     // type 1 also checks each frame's status (SetValue)
            Assert.True(Feed(cp, Frame(2, 7, val, unit, batt)));
            var d = Data.StructMeasData;
            Assert.Equal((value, unitName, battery, 100), (d.MeasData[1], d.Unit[1], d.Battery[1], d.rfLevel[1]));
        }

        [Fact]
        public void UnknownIdRefused()
        {
            var cp = Meas();
            // ID 9 is not a configured channel, so the frame is refused and no channel is marked
            // as received.
            Assert.False(Feed(cp, Frame(9, 5)));
            Assert.DoesNotContain(true, Def.rcv_flg);
        }

        [Theory]
        [InlineData(true, 6, "now")]
        [InlineData(true, 5, "past")]
        [InlineData(false, 6, "future")]
        [InlineData(false, 1, "far")]
        public void DropCompensation(bool tick, int seq, string branch)
        {
            var cp = Meas();
            // The first frame sets channel 0's expected count to 5.
            Feed(cp, Frame(1, 5));
            // With tick, the count is 6: seq 6 goes to MeasData and seq 5 to MeasDataPast. Without
            // tick it stays at 5: seq 6 goes to MeasDataFuture and sets rcv_future, while seq 1
            // lands in MeasData and resets the count to 1.
            Assert.True(Feed(cp, Frame(1, seq, "+22.22"), tick));
            var d = Data.StructMeasData;
            double got = branch == "past" ? d.MeasDataPast[0] : branch == "future" ? d.MeasDataFuture[0] : d.MeasData[0];
            Assert.Equal(22.22, got);
            Assert.Equal(branch == "future", d.rcv_future[0]);
            Assert.Equal(branch == "far" ? 1 : tick ? 6 : 5, d.idealcount[0]);
        }

        [Fact]
        public void MaxMinAndMovingAverage()
        {
            var cp = Meas();
            using (var dlg = new FormAverage())
            {
                Priv.Get<TextBox>(dlg, "textBox1").Text = "2";
                // The dialog sets a moving-average window of 2, and InitStructAve runs after it,
                // before any frame.
                Priv.Call(dlg, "button1_Click", dlg, EventArgs.Empty);
            }
            Data.InitStructAve();
            Feed(cp, Frame(1, 1, "+10.00"));
            Feed(cp, Frame(1, 2, "+20.00"), true);
            Feed(cp, Frame(1, 3, "+06.00"), true);
            var d = Data.StructMeasData;
            // Max 20 and min 6 over all three values. The average uses only the last two: (20 + 6)
            // / 2 = 13.
            Assert.Equal((20.0, 6.0, 13.0), (d.MaxVal[0], d.MinVal[0], d.Ave[0]));
        }

        [Fact]
        public void SettingsSavedAtCloseComeBackAtLoad()
        {
            using var dir = new TempDir();
            using (var form = Loaded())
            {
                Def.g_chan_id_list[2] = 7;
                Def.g_sglKeisuVal[0] = 3;
                Def.g_sglKeisuVal[1] = 2.5f;
                Def.g_strMenuTani[1] = "MPa";
                Def.g_chk_HoldDropVal = true;
                Def.g_col_UpperLimitBkCol = Color.Green;
                Priv.Call(form, "FormMain_FormClosing", form, new FormClosingEventArgs(CloseReason.UserClosing, false));
            }
            var sjis = Encoding.GetEncoding("Shift-JIS");
            string ini = Directory.GetFiles(dir.Path, "*.ini").Single();   // the one that FormClosing wrote
            // The channel-0 coefficient line is removed so that loading has to fall back on its
            // default.
            File.WriteAllLines(ini, File.ReadAllLines(ini, sjis).Where(l => !l.StartsWith("g_sglKeisuVal[0]=")), sjis);

            using (Loaded())
            {
                Assert.Equal((7, 2.5f, "MPa", true), (Def.g_chan_id_list[2], Def.g_sglKeisuVal[1], Def.g_strMenuTani[1], Def.g_chk_HoldDropVal));
                // Colors are compared by ARGB value, because Color equality also compares whether
                // a color is named.
                Assert.Equal(Color.Green.ToArgb(), Def.g_col_UpperLimitBkCol.ToArgb());
                // The missing key gives 1, not the 3 that was saved.
                Assert.Equal(1f, Def.g_sglKeisuVal[0]);
            }
        }
    }
}
