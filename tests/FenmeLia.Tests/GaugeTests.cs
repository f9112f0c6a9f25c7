/*
 * Tests the gauge settings window FormMode against a PtyPair. Button handlers run by reflection
 * send framed commands, Frame reads them from the device end, and the test writes replies back.
 * Until then polls the status label while pumping the WinForms message loop. CmdProc is also
 * tested directly for mode-1 replies, ACK checks and the clock command. Hex, R1 and Record build
 * reply content, and BccOk checks that the byte pairs of a sent frame sum to a multiple of 256.
 */
using System.Text.RegularExpressions;
using System.Windows.Forms;
using FenmeLia.Common;
using Xunit;

namespace FenmeLia.Tests
{
    // The gauge settings window (FormMode) and the CmdProc rules its commands rest on.
    public class GaugeTests
    {
        // Gauge 01's frame head: ID, A0, SN 00, fixed part, SN 00.
        const string Head = "01A00007028204000CFF00";

        // Mode 1's fields in R1/W1 order, as text: signs on ScaleZero (-), ScaleMinus (zero, written
        // "-"), CompHi (+), CompLo (-), Mode3ScaleZero (zero, "+"), Mode3ScaleMinus (+).
        const string Fields = "0" + "1" + "3" + "2" + "0" + "0025" + "1" + "1" + "-0012" + "1000" + "-0000" + "2" + "1"
            + "+0500" + "-0100" + "1" + "0010" + "1" + "0" + "0020" + "1" + "0" + "1" + "0030" + "1" + "0" + "1"
            + "05" + "06" + "07" + "1" + "2" + "0" + "1" + "2" + "016" + "1" + "1" + "0"
            + "2" + "+0000" + "2000" + "+0300" + "1";

        /// <summary>
        /// Writes each character's code as two uppercase hex digits, so "A" becomes "41".
        /// </summary>
        static string Hex(string text) => string.Concat(text.Select(c => ((int)c).ToString("X2")));

        // The gauge's R1 answer content: from "5231" on, fields, 5C, BCC and \r (191 characters).
        static string R1(string fields) => Head + "38" + "5231" + Hex(fields) + "5C" + "00" + "\r";

        /// <summary>
        /// Sums every pair of hex digits, the BCC included. A frame passes when the total is a
        /// multiple of 256, for example "01FF": 1 + 255 = 256. An odd last character is ignored.
        /// </summary>
        static bool BccOk(string frame) =>
            Enumerable.Range(0, frame.Length / 2).Sum(i => Convert.ToInt32(frame.Substring(2 * i, 2), 16)) % 256 == 0;

        static FormMode Open(PtyPair pty, out Com com)
        {
            Def.ComPortName.Add(pty.ProgramEnd);
            com = new Com();
            com.Init(0);
            // The port is opened here, so the form's handlers can send at once without a connect
            // button.
            Assert.True(com.OpenCom(pty.ProgramEnd));
            ComTest.Pump(com);
            var form = new FormMode();
            form.SetComInfo(new[] { com });
            return form;
        }

        /// <summary>
        /// Handlers are called with a null sender, and the form is never shown.
        /// </summary>
        static void Click(FormMode form, string button) => Priv.Call(form, button + "_Click", null, EventArgs.Empty);

        static string Status(FormMode form) => Priv.Get<Label>(form, "labelStatus").Text;

        static void Until(Func<bool> done)
        {
            // Up to 500 rounds of 10 ms, about 5 s. DoEvents lets the form's timers and queued
            // calls run. The loop returns even when done() is still false, and the assert that
            // follows reports the failure.
            for (int i = 0; i < 500 && !done(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        // The content of the frame the program sent that holds cmd.
        static string Frame(PtyPair pty, string cmd)
        {
            string text = pty.ReadUntil(cmd);
            // The command may arrive before the rest of its line, so up to three more reads look
            // for the newline. The content is whatever follows the last ':'.
            for (int i = 0; i < 3 && !text.EndsWith("\n"); i++) text += pty.ReadUntil("\n");
            text = text.TrimEnd('\n');
            return text.Substring(text.LastIndexOf(':') + 1);
        }

        [Fact]
        public void ReadThenWrite_ThroughTheForm()
        {
            Def.Initialize();
            using var pty = new PtyPair();
            using FormMode form = Open(pty, out Com com);

            Click(form, "buttonRead");
            // \k<1> requires the two characters after A0 to come back as the second SN. Any value
            // passes as long as both places match.
            Assert.Matches("^01A0(..)07028204000CFF\\k<1>385231", Frame(pty, "385231"));
            pty.Device.Write(":" + R1(Fields) + "\n");
            Until(() => Status(form) == "完了");
            Assert.Equal("完了", Status(form));
            DataGridViewRow row = Priv.Get<DataGridView>(form, "dataGridView1").Rows.Cast<DataGridViewRow>()
                .First(r => (string)r.Cells[0].Value == "ScaleZero");
            // The field "-0012" is shown without its padding as "-12".
            Assert.Equal("-12", row.Cells[1].Value);

            // The shown values, one edited, go out as W1 in the same layout.
            row.Cells[1].Value = "7";
            Click(form, "buttonWrite");
            string w1 = Frame(pty, "395731");
            // Changing the value to 7 replaces only that field, with "+0007". Every other field
            // goes out as it came in, and the trailing two characters are the BCC that BccOk
            // checks next.
            Assert.Matches("^01A0(..)07028204000CFF\\k<1>395731" + Hex(Fields.Replace("-0012", "+0007")) + "5C..$", w1);
            Assert.True(BccOk(w1));
            pty.Device.Write(":" + Head + "395731" + "3030" + "5C00\r\n");
            Until(() => Status(form) == "完了");
            Assert.Equal("完了", Status(form));
            com.CloseCom();
        }

        [Fact]
        public void Mode1Get_RefusesAShortReply()
        {
            var cmd = new CmdProc();
            cmd.CmdMode(CmdProc.CmdModeNo.ReadMode1);
            Mode.Mode1ReadData = default;
            string reply = R1(Fields);
            // Removes the character just before the final "\r", which makes the reply one
            // character short. The command is refused and ScaleFull keeps the default set just
            // before.
            Assert.False(cmd.RevCommandJob(reply.Remove(reply.Length - 2, 1), 4));
            Assert.Equal(0u, Mode.Mode1ReadData.ScaleFull);
        }

        [Theory]
        [InlineData("01", "3030", true)]   // ACK
        [InlineData("01", "3031", false)]  // NAK
        [InlineData("02", "3030", false)]  // another gauge's answer
        public void ResponseConfirmation_AcceptsOnlyTheGaugesAck(string id, string result, bool ok)
        {
            var cmd = new CmdProc();
            cmd.MadeSD("01");
            cmd.CmdMode(CmdProc.CmdModeNo.AdjTime);
            // The first two characters of the reply are replaced by id. Only gauge "01", the id
            // MadeSD was given, with result "3030" is accepted.
            Assert.Equal(ok, cmd.RevCommandJob(id + Head.Substring(2) + "435344" + result + "5C00\r", 4));
        }

        [Fact]
        public void MadeSD_SendsTheClockAsAscii()
        {
            Mode.dtDateTime = new DateTime(2024, 5, 6, 7, 8, 9);
            string sd = new CmdProc().MadeSD("01");
            // The last two characters, the BCC, are left out of the comparison and checked through
            // BccOk instead.
            Assert.Equal(Head + "435344" + Hex("20240506070809") + "5C", sd.Substring(0, sd.Length - 2));
            Assert.True(BccOk(sd));
        }

        [Fact]
        public void ClockButton_SendsNow_AndShowsATimeout()
        {
            Def.Initialize();
            // With no retries the single unanswered send leads to the timeout status.
            Def.ComRetryCount = 0;
            using var pty = new PtyPair();
            using FormMode form = Open(pty, out Com com);

            Click(form, "buttonClock");
            // Only the date part of the clock is compared, so seconds passing between the send and
            // the check do not matter.
            Assert.Contains("435344" + Hex(DateTime.Now.ToString("yyyyMMdd")), Frame(pty, "435344"));
            Until(() => Status(form) == "タイムアウト");
            Assert.Equal("タイムアウト", Status(form));
            // Def is static and shared by every test, so the default retry count is put back.
            Def.ComRetryCount = 3;
            com.CloseCom();
        }

        // A log record: 36, sign and value, unit '3', then bytes whose second digits give "3.6".
        static string Record(string value) => ("36" + Hex(value + "3 36")).PadRight(30, '0');

        [Fact]
        public void LogButton_WritesTheLogCsv()
        {
            using var dir = new TempDir();
            Def.Initialize();
            Data.InitStructData();
            Def.log_cnt = 7;
            using var pty = new PtyPair();
            using FormMode form = Open(pty, out Com com);

            Click(form, "buttonLogGet");
            // The log request carries the gauge id "01" as ASCII.
            Assert.Contains("44474C" + Hex("01") + "315C", Frame(pty, "44474C"));
            pty.Device.Write(":\u0006\n");
            Until(() => Status(form) == "完了");
            string pad = new string('0', 40);
            // After the single-byte ACK, the gauge sends a line with a start time and "05", then a
            // line with two records.
            pty.Device.Write(":" + pad + "35" + Hex("20240506070809") + Hex("05") + "\r\n");
            pty.Device.Write(":" + pad + Record("+12.34") + Record("-01.50") + "\r\n");

            Until(() => Def.log_cnt == 3);
            string[] lines = File.ReadAllLines(Directory.GetFiles(dir.Path, "*.CSV", SearchOption.AllDirectories).Single(),
                System.Text.Encoding.GetEncoding("Shift-JIS"));
            var t = new DateTime(2024, 5, 6, 7, 8, 9);
            Assert.Equal(new[]
            {
                "計測開始時間," + t, "サンプリング,5", "データ番号,日時,データ,単位,V",
                "1," + t + ",12.34,kPaA,3.6", "2," + t.AddSeconds(1) + ",-1.5,kPaA,3.6",
            }, lines);
            com.CloseCom();
        }
    }
}
