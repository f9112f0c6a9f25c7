/*
 * Records measurement frames to CSV and reads them back, all through the program's shared static
 * state. Start resets Def and Data, each frame goes to CmdProc.RevCommandJob, and each call to
 * FormMain's realtimeTimer_Tick through Priv may add one row to the file written under TempDir.
 * The first test then drops that file on the form and also reads it with CSV.CsvMeasermentRead,
 * and both must give the same points per channel. The other tests cover rolling over to a new file
 * after g_RecordMax rows and the status code on type-1 rows.
 */
using System.Text;
using System.Windows.Forms;
using FenmeLia.Common;
using ScottPlot.Plottable;
using Xunit;

namespace FenmeLia.Tests
{
    /// <summary>
    /// xUnit makes a new instance for each test method and disposes it afterwards, so Dispose runs
    /// after every test in this class.
    /// </summary>
    public class CsvRecordTests : IDisposable
    {
        // Def.Initialize leaves rcv_flg as it is: each test here, and the others, expect a first frame per channel.
        public void Dispose() => Array.Clear(Def.rcv_flg, 0, Def.rcv_flg.Length);

        // A measurement frame's content: gauge id, radio level, seq byte, value ("12.34"), unit '3', battery "03.6".
        static string Frame(int id, int seq, string value) =>
            id.ToString("X2") + new string('0', 20) + "64" + seq.ToString("X2") + "302B"
            + string.Concat(value.Select(c => ((int)c).ToString("X2"))) + "33" + "2020" + "30332E36";

        /// <summary>
        /// Sets up recording. The three init calls come first and the fields the tests rely on are
        /// set after them: CSV type, saving on, the start time and m_flg.
        /// </summary>
        static void Start(int csvType)
        {
            Def.Initialize();
            Data.InitStructData();
            Data.InitStructAve();
            // Also cleared here, not only in Dispose, so the first test of a run starts with no
            // channel marked as received.
            Array.Clear(Def.rcv_flg, 0, Def.rcv_flg.Length);
            Def.g_Csv_type = csvType;
            Def.g_csv_save = 1;
            Def.startTime = Def.DateNow = DateTime.Now;
            Def.m_flg = true;
        }

        /// <summary>
        /// The headers hold Japanese text, so the file is decoded as Shift-JIS.
        /// </summary>
        static string[] Lines(string file) =>
            File.ReadAllLines(file, Encoding.GetEncoding("Shift-JIS"));

        /// <summary>
        /// Single() fails the test when zero or several .CSV files exist under the working
        /// directory or its subfolders.
        /// </summary>
        static string TheCsv() => Directory.GetFiles(".", "*.CSV", SearchOption.AllDirectories).Single();

        [Fact]
        public void Type0RecordingIsReadBackByGraphAndCsvReader()
        {
            using var dir = new TempDir();
            Start(0);
            var cmd = new CmdProc();
            using var form = new FormMain();
            // The grid is set up before any frame arrives or the timer ticks.
            Priv.Call(form, "InitDataGrideView");
            cmd.RevCommandJob(Frame(1, 5, "12.34"), 4);
            cmd.RevCommandJob(Frame(2, 5, "05.00"), 4);
            // This tick writes row 1 from both channels' values at seq 5.
            Priv.Call(form, "realtimeTimer_Tick", null, EventArgs.Empty);
            Priv.Call(form, "realtimeTimer_Tick", null, EventArgs.Empty);   // no data: no row
            cmd.RevCommandJob(Frame(1, 10, "13.00"), 4);                   // 4 samples lost
            Priv.Call(form, "realtimeTimer_Tick", null, EventArgs.Empty);

            string file = TheCsv();
            string[] lines = Lines(file);
            // Twelve header lines (indexes 0 to 11), the column header at index 12 and two data
            // rows give 15 lines.
            Assert.Equal(15, lines.Length);
            Assert.StartsWith("No,日時,kPa,", lines[12]);
            string[] row1 = lines[13].Split(','), row2 = lines[14].Split(',');
            // Row 1 holds No 1, channel 1 at 12.34 and channel 2 at 5. The cells of channels 3 and
            // 4 stay empty.
            Assert.Equal(new[] { "1", "12.34", "5", "", "" }, new[] { row1[0], row1[2], row1[3], row1[4], row1[5] });
            Assert.Equal(new[] { "3.6", "3.6", "100", "0", "0", "" }, new[] { row1[6], row1[7], row1[10], row1[14], row1[15], row1[16] });
            // Row 2 writes 13.00 as "13" and leaves channel 2 empty. Column 14 reads 5 here, after
            // the seq jump from 5 to 10, where row 1 had 0.
            Assert.Equal(new[] { "2", "13", "", "5", "" }, new[] { row2[0], row2[2], row2[3], row2[14], row2[15] });

            // dropped on the window, as the program reads a file back
            var points = Priv.Get<ScatterPlotList<double>[]>(form, "pointList");
            // Clearing the lists means the points checked below can only have come from reading
            // the file.
            foreach (var p in points) p.Clear();
            Priv.Get<CheckBox>(form, "chkCsvRead").Checked = true;
            Priv.Call(form, "EnableDragDrop", form);
            var drop = new DataObject(DataFormats.FileDrop, new[] { file });
            Priv.Call(form, "OnDragDrop", new DragEventArgs(drop, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));
            // The plot's x values are OLE Automation dates, so the times in column 1 are parsed
            // and converted the same way.
            DateTime t1 = DateTime.Parse(row1[1]), t2 = DateTime.Parse(row2[1]);
            Assert.Equal(new[] { (t1.ToOADate(), 12.34), (t2.ToOADate(), 13.0) }, points[0].GetPoints());
            Assert.Equal(new[] { (t1.ToOADate(), 5.0) }, points[1].GetPoints());
            // Empty cells add no point, so channel 3 gets none at all.
            Assert.Equal(0, points[2].Count);

            var info = new CSV.CsvMeasInfo { MeasData = new List<CSV.CsvMeasDataInfo>() };
            int decimals = 0;
            // CsvMeasermentRead returns a task, and .Result waits for it to finish on this thread.
            Assert.True(new CSV().CsvMeasermentRead(file, ref info, ref decimals).Result);
            Assert.Equal(4, info.ch_n);
            Assert.Equal(3, info.MeasData.Count);
            for (int ch = 0; ch < 4; ch++)
            {
                // An entry whose MeasTime for a channel is default is skipped, which matches the
                // empty cells the graph also skipped.
                Assert.Equal(points[ch].GetPoints(), info.MeasData.Where(d => d.MeasTime[ch] != default)
                    .Select(d => (d.MeasTime[ch].ToOADate(), d.MeasData[ch])).ToArray());
            }
        }

        [Fact]
        public void Type0StartsANewFileAfterRecordMaxRows()
        {
            using var dir = new TempDir();
            Start(0);
            // With a limit of 2 rows, the third tick has to start a new file.
            Def.g_RecordMax = 2;
            var cmd = new CmdProc();
            using var form = new FormMain();
            Priv.Call(form, "InitDataGrideView");
            for (int seq = 1; seq <= 3; seq++)
            {
                cmd.RevCommandJob(Frame(1, seq, "12.34"), 4);
                Priv.Call(form, "realtimeTimer_Tick", null, EventArgs.Empty);
            }
            // The files are sorted by name, and the assertions expect the full file to come first.
            string[] files = Directory.GetFiles(".", "*.CSV", SearchOption.AllDirectories).OrderBy(f => f).ToArray();
            Assert.Equal(2, files.Length);
            // The first file has 13 header lines plus 2 rows (15 lines). The second has the same
            // header plus 1 row (14 lines).
            Assert.Equal(new[] { 15, 14 }, files.Select(f => Lines(f).Length));
            // Numbering starts again at 1 in the new file.
            Assert.StartsWith("1,", Lines(files[1])[13]);
        }

        // SetValue's status on a type-1 row: limits are checked on the converted value.
        [Theory]
        [InlineData(10f, -99f, 3f, 200f, 1f, "1")]  // upper
        [InlineData(99f, 20f, 3f, 200f, 1f, "2")]   // lower
        [InlineData(99f, -99f, 4f, 200f, 1f, "3")]  // low battery
        [InlineData(99f, -99f, 3f, 50f, 1f, "4")]   // radio level
        [InlineData(20f, -99f, 3f, 200f, 2f, "1")]  // 12.34 x 2 over 20
        [InlineData(20f, -99f, 3f, 200f, 1f, "0")]
        public void Type1RowCarriesStatus(float upper, float lower, float batt, float rf, float keisu, string code)
        {
            using var dir = new TempDir();
            Start(1);
            Def.g_chkUpperLimit[0] = Def.g_chkLowerLimit[0] = 1;
            Def.g_sglUpperLimit[0] = upper;
            Def.g_sglLowerLimit[0] = lower;
            Def.g_sglBattLevelLimit[0] = batt;
            Def.g_sglRFlevelLimit = rf;
            Def.g_sglKeisuVal[0] = keisu;
            new CmdProc().RevCommandJob(Frame(1, 5, "12.34"), 4);

            string[] lines = Lines(TheCsv());
            // The type-1 layout has its column header at index 10, so its first row is at index
            // 11.
            Assert.Equal("装置番号,日時,データ,単位,V,LQI,err", lines[10]);
            string[] row = lines[11].Split(',');
            // Column 1 (the time) is skipped. The data column reads 12.34 in every case, including
            // keisu 2, so only the status code shows the conversion: 12.34 × 2 = 24.68 is over 20
            // and gives "1".
            Assert.Equal(new[] { "ID1", "12.34", "kPaA", "3.6", "100", code }, row.Where((_, k) => k != 1));
        }
    }
}
