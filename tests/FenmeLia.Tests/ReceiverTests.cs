/*
 * Tests the DB command exchange with the receiver device: replies parsed into
 * Device.DeviceReadData, a repeated request after an error reply, GetDeviceInfo's read of all
 * items, and frmDeviceConfig's write. A last test covers the Picture layout dialog on FormMain.
 * Responder plays the device on a background thread. WhenShown uses a WinForms timer to act on a
 * modal form while the call that opened it is still blocked.
 */
using System.Drawing;
using System.Windows.Forms;
using FenmeLia.Common;
using Xunit;
namespace FenmeLia.Tests
{
    public class ReceiverTests
    {
        // Answers every DB request on the device end: a read with ones of the item's length, a write
        // with its own value. Keeps the request lines in `got`.
        static List<string> Responder(PtyPair pty)
        {
            var got = new List<string>();
            new Thread(() =>
            {
                try
                {
                    while (true)
                    {
                        string line = pty.Device.ReadLine().Trim();
                        if (!line.StartsWith(":DB")) continue;
                        lock (got) got.Add(line);
                        // Characters 5 and 6 of ":DBFn" + code are the item code, and line[4]
                        // tells a write ('2') from a read.
                        string c = line.Substring(5, 2);
                        // A write is answered with its own data. A read gets '1's: 8 for codes 00,
                        // 01 and 45, 4 for 68 and 70, otherwise 2. Code 51 therefore reads "11",
                        // which is 0x11.
                        string data = line[4] == '2' ? line.Substring(7) : new string('1', "00 01 45".Contains(c) ? 8 : "68 70".Contains(c) ? 4 : 2);
                        pty.Device.Write(":DBF3" + c + data + "\r\n");
                    }
                }
                catch (Exception) { }
            }) { IsBackground = true }.Start();
            return got;
        }

        // Runs act on the open form whose type is named `type` once a modal call below shows it.
        static void WhenShown(string type, Action<Form> act)
        {
            var t = new System.Windows.Forms.Timer { Interval = 50 };
            t.Tick += (s, e) =>
            {
                Form f = Application.OpenForms.Cast<Form>().FirstOrDefault(x => x.GetType().Name == type);
                // The timer stops before act runs, so act is called only once.
                if (f != null) { t.Stop(); act(f); }
            };
            t.Start();
        }

        static Com OpenCom(PtyPair pty)
        {
            Def.ComPortName.Add(pty.ProgramEnd);
            var com = new Com();
            com.Init(0);
            Assert.True(com.OpenCom(pty.ProgramEnd));
            ComTest.Pump(com);
            return com;
        }

        [Theory]
        [InlineData("DBF30012AB34CD", "ApplicationID", "12AB34CD")]
        [InlineData("DBF301FFFF0000", "chMask", "FFFF0000")]
        [InlineData("DBF3032A", "DeviceID", 0x2A)]
        [InlineData("DBF35F03", "sendGroupNo", 3)]
        [InlineData("DBF34F0B", "GroupNo", 11)]
        [InlineData("DBF350FE", "DeviceID_920", 0xFE)]
        [InlineData("DBF34500000064", "SamplingRate", "00000064")]
        [InlineData("DBF3681F90", "PortNo", 0x1F90)]
        [InlineData("DBF37110", "UnitID", 16)]
        [InlineData("DBF351A0", "UnitID_920", 0xA0)]
        [InlineData("DBF3701234", "Device_Code", "1234")]
        [InlineData("DBF30456", "Device_Code", "56")]
        public void DeviceReplyFillsReadData(string reply, string field, object value)
        {
            Def.Initialize();
            Device.DeviceReadData = new Device.DeviceInfo[Const.COM_MAX];
            var proc = new CmdProc();
            // Index 2 makes the parsed values land in DeviceReadData[2].
            proc.SetComObj(new Com(), 2);
            proc.CmdMode(CmdProc.CmdModeNo.DeviceSet);
            Assert.True(proc.RevCommandJob(reply + "\r", 4));
            // The field is read by name through reflection. Numeric items are parsed from hex
            // ("2A" is 42, "10" is 16), while the text items keep their digits as they came.
            Assert.Equal(value, typeof(Device.DeviceInfo).GetField(field).GetValue(Device.DeviceReadData[2]));
        }

        [Fact]
        public void ErrorReplyReadsDeviceCodeAgain()
        {
            Def.Initialize();
            Def.ComRetryCount = 0;
            using var pty = new PtyPair();
            Com com = OpenCom(pty);
            com.DVread_Setting();
            Assert.Contains(":DBF370", pty.ReadUntil(":DBF370"));
            // An FF error reply while reading item 70 makes the same request go out again, and the
            // send status goes back to START.
            ComTest.Receive(com, ":DBF3FF00\r\n");
            Assert.Contains(":DBF370", pty.ReadUntil(":DBF370", 500));
            Assert.Equal(Com.SEND_STAT.START, com.Send_Status());
            com.CloseCom();
        }

        [Theory]
        [InlineData(true, "END")]
        [InlineData(false, "ERROR")]
        public void GetInfoReadsEveryItem(bool answer, string end)
        {
            Def.Initialize();
            Def.ComRetryCount = 0;
            Def.ComTimeOut = 1;     // another test may leave a longer one
            Device.DeviceReadData = new Device.DeviceInfo[Const.COM_MAX];
            using var pty = new PtyPair();
            Com com = OpenCom(pty);
            if (answer) Responder(pty);
            var info = new GetDeviceInfo();
            info.GetInfo(new[] { com });
            // Waits up to about 3 s for the state to leave WAIT.
            for (int i = 0; i < 300 && info.Stat == GetDeviceInfo.STATE.WAIT; i++) Thread.Sleep(10);
            Assert.Equal(end, info.Stat.ToString());
            // With the responder, item 51 reads "11", which is 0x11. Without it the read ends in
            // ERROR and the field keeps 0.
            Assert.Equal(answer ? 0x11 : 0, Device.DeviceReadData[0].UnitID_920);
            com.CloseCom();
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void WriteButtonSendsEditedValues(bool answer)
        {
            Def.Initialize();
            Def.ComRetryCount = 0;
            using var pty = new PtyPair();
            Com com = OpenCom(pty);
            List<string> got = answer ? Responder(pty) : null;
            Device.DeviceWriteData = new Device.DeviceInfo[Const.COM_MAX];
            // The three text items start as eight zeros, not null.
            Device.DeviceWriteData[0].ApplicationID = Device.DeviceWriteData[0].chMask = Device.DeviceWriteData[0].SamplingRate = "00000000";
            using var form = new frmDeviceConfig();
            form.SetComInfo(new[] { com });
            var grid = Priv.Get<DataGridView>(form, "dataGridView1");
            grid[2, 0].Value = "12AB34CD";
            grid[4, 0].Value = "2A";
            grid[9, 0].Value = "1F90";
            // The message box that ends the write is closed from the timer, so btnWrite_Click can
            // return.
            WhenShown("MessageBoxForm", f => f.Close());
            Priv.Call(form, "btnWrite_Click", null, EventArgs.Empty);
            Assert.Equal(answer, Priv.Get<bool>(form, "m_WriteEnd"));
            if (answer)
            {
                // Ten write requests arrive in order. Requests 0, 2 and 7 carry the three edited
                // cells, and request 9 writes item 51 as 00.
                Assert.Equal(10, got.Count);
                Assert.StartsWith(":DBF20012AB34CD", got[0]);
                Assert.StartsWith(":DBF2032A", got[2]);
                Assert.StartsWith(":DBF2681F90", got[7]);
                Assert.StartsWith(":DBF25100", got[9]);
            }
            com.CloseCom();
        }

        [Theory]
        [InlineData("button1", 4)]
        [InlineData("button2", 1)]
        public void PictureDialogSetsLayout(string button, int count)
        {
            Def.Initialize();
            using var dir = new TempDir();
            using var main = new FormMain();
            main.Show();
            Priv.Get<TabControl>(main, "tabControl1").SelectedIndex = 1;
            string shown = null;
            // The dialog first shows "1". The test picks index 3 and presses the given button:
            // button1 leads to 4 boxes, button2 to 1.
            WhenShown("Picture", f =>
            {
                shown = Priv.Get<ComboBox>(f, "comboBox1").Text;
                Priv.Get<ComboBox>(f, "comboBox1").SelectedIndex = 3;
                Priv.Get<Button>(f, button).PerformClick();
            });
            Priv.Call(main, "画像表示ToolStripMenuItem_Click", null, EventArgs.Empty);
            Assert.Equal("1", shown);
            Assert.Equal(count, Def.g_maxPicture);
            Size page = Priv.Get<TabPage>(main, "tabPage2").Size;
            var boxes = Enumerable.Range(1, 4).Select(i => Priv.Get<PictureBox>(main, "pictureBox" + i)).ToArray();
            Assert.Equal(count, boxes.Count(b => b.Visible));
            // Each visible box is half the page (or the whole page for 1) minus 2 in both
            // directions. With 4 boxes, the fourth starts one pixel past the page's middle on both
            // axes.
            Assert.Equal(new Size(page.Width / (count == 1 ? 1 : 2) - 2, page.Height / (count == 1 ? 1 : 2) - 2), boxes[0].Size);
            if (count == 4) Assert.Equal(new Point(page.Width / 2 + 1, page.Height / 2 + 1), boxes[3].Location);
            main.Close();
        }
    }
}
