/*
 * Drives the settings dialogs by calling their private handlers through Priv. SettingElse's grid
 * goes into the Def statics on OK, and frmAutoCalc turns two measured/displayed pairs into the
 * coefficient and offsets of one grid row. CustomTextBox checks its text according to CheckedKind.
 * FormCom's connect, start, stop and send buttons work a Com whose port is one end of a PtyPair,
 * and the test reads what the program sent from pty.Device. Most tests begin with Def.Initialize
 * because all of these forms read and write the same static Def fields.
 */
using System.ComponentModel;
using System.Windows.Forms;
using FenmeLia.Common;
using FenmeLia.CustomControlLibrary;
using Xunit;

namespace FenmeLia.Tests
{
    public class DialogTests
    {
        // SettingElse after its Load: the grid shows Def's settings, row i for channel i.
        static SettingElse Loaded()
        {
            var form = new SettingElse();
            // The form is never shown, so the Load handler is called directly to fill the grid.
            Priv.Call(form, "SettingElse_Load", form, EventArgs.Empty);
            return form;
        }

        static void SetRow(SettingElse form, int row, params string[] values)
        {
            // values[i] goes into column i + 1, and column 0 is left as it is.
            for (int i = 0; i < values.Length; i++) form.dataGridView1.Rows[row].Cells[i + 1].Value = values[i];
        }

        static object Cell(SettingElse form, int row, int col) => form.dataGridView1.Rows[row].Cells[col].Value;

        // The scale conversion for row 2 of a loaded SettingElse, shown (not modal), with its four inputs typed.
        static frmAutoCalc Conversion(SettingElse owner, string meas1, string disp1, string meas2, string disp2)
        {
            // frmAutoCalc writes its result into the row held in owner.l_cellRow, here row 2, as
            // the asserts below show.
            owner.l_cellRow = 2;
            var calc = new frmAutoCalc(owner);
            // Show, not ShowDialog, so PerformClick can run while the test goes on.
            calc.Show();
            Priv.Get<TextBox>(calc, "txtMeas1").Text = meas1;
            Priv.Get<TextBox>(calc, "txtDisp1").Text = disp1;
            Priv.Get<TextBox>(calc, "txtMeas2").Text = meas2;
            Priv.Get<TextBox>(calc, "txtDisp2").Text = disp2;
            return calc;
        }

        [Fact]
        public void SettingsOkStoresEachColumn()
        {
            Def.Initialize();
            Def.g_chkUpperLimit[1] = 1;
            Def.g_intDispPoint[1] = 2;
            var form = Loaded();
            // Columns, as the asserts below trace them: 1 unit, 2 comment, 3 coefficient, 4 and 5
            // offsets, 7 upper limit, 8 lower limit, 9 battery limit, 10 decimal places. A number
            // in a limit column stores the value and sets its check flag to 1. "無効" sets the flag
            // to 0.
            SetRow(form, 0, "kPa", "c1", "2", "0.5", "-1", "変換...", "10", "無効", "3.5", "2");
            // In this row "自動" as the unit sets g_AutoTaniChecked, and "無効" as the decimal places
            // stores -1. That -1 replaces the 2 that was set before load.
            SetRow(form, 1, "自動", "", "1", "0", "0", "変換...", "無効", "-5", "3", "無効");
            Priv.Call(form, "cmdOk_Click", form, EventArgs.Empty);

            Assert.Equal(("kPa", "c1", 2f, 0.5f, -1f), (Def.g_strMenuTani[0], Def.g_strTaniComment[0], Def.g_sglKeisuVal[0], Def.g_sglOff1Val[0], Def.g_sglOff2Val[0]));
            Assert.Equal((1, 10f, 0, 3.5f, 2, false), (Def.g_chkUpperLimit[0], Def.g_sglUpperLimit[0], Def.g_chkLowerLimit[0], Def.g_sglBattLevelLimit[0], Def.g_intDispPoint[0], Def.g_AutoTaniChecked[0]));
            Assert.Equal((0, 1, -5f, -1, true), (Def.g_chkUpperLimit[1], Def.g_chkLowerLimit[1], Def.g_sglLowerLimit[1], Def.g_intDispPoint[1], Def.g_AutoTaniChecked[1]));
        }

        [Fact]
        public void ConversionMapsBothPoints()
        {
            Def.Initialize();
            var form = Loaded();
            // Measured 1 shows as 5 and measured 3 as 9, so the slope is (9 - 5) / (3 - 1) = 2.
            var calc = Conversion(form, "1", "5", "3", "9");
            Priv.Get<Button>(calc, "cmdOk").PerformClick();

            // Row 2 gets coefficient 2, first offset 0 and second offset 3, and the dialog hides
            // itself on success.
            Assert.Equal((2f, 0f, 3f), ((float)Cell(form, 2, 3), (float)Cell(form, 2, 4), (float)Cell(form, 2, 5)));
            Assert.False(calc.Visible);
            Priv.Call(form, "cmdOk_Click", form, EventArgs.Empty);
            // After the settings OK, ConvertValue on channel 2 maps 1 to 5 and 3 to 9, so both
            // typed points come out as entered.
            Assert.Equal((5.0, 9.0), (CmdProc.ConvertValue(2, 1), CmdProc.ConvertValue(2, 3)));
        }

        [Fact]
        public void ConversionRefusesEqualMeasuredValues()
        {
            Def.Initialize();
            var form = Loaded();
            // "2" and "2.0" are equal as numbers, so the slope would need a division by zero.
            var calc = Conversion(form, "2", "5", "2.0", "9");

            // MessageBox.Show blocks: a timer closes the box from inside its modal loop.
            string caption = null;
            var timer = new System.Windows.Forms.Timer { Interval = 50 };
            // A WinForms timer ticks on the UI thread, so this handler runs inside the message
            // box's modal loop. Ticks that come before the box exists simply return.
            timer.Tick += (s, e) =>
            {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box == null) return;
                caption = box.Text;
                box.Close();
            };
            timer.Start();
            Priv.Get<Button>(calc, "cmdOk").PerformClick();
            // PerformClick only returns once the box has closed, so the timer can be disposed
            // here.
            timer.Dispose();

            Assert.Equal("警告", caption);
            // The row keeps its loaded values, a float 1 and the text "0" twice. The assertion
            // compares objects, so the types count as well.
            Assert.Equal(new object[] { 1f, "0", "0" }, new[] { Cell(form, 2, 3), Cell(form, 2, 4), Cell(form, 2, 5) });
            Assert.True(calc.Visible);
            calc.Close();
        }

        [Theory]
        [InlineData("1a", true)]
        [InlineData("-1.5", false)]
        public void ConversionInputsAcceptOnlyNumbers(string text, bool refused)
        {
            var calc = new frmAutoCalc(new SettingElse());
            var box = Priv.Get<CustomTextBox>(calc, "txtDisp2");
            box.Text = text;
            var e = new CancelEventArgs();
            // OnValidating is called directly, and Cancel set to true means the text was refused.
            Priv.Call(box, "OnValidating", e);
            Assert.Equal(refused, e.Cancel);
        }

        // The input kinds that no window of the program sets yet, on a box of their own.
        [Fact]
        public void CurrencyAndHalfWidthKanaInputs()
        {
            using (new CultureScope("ja-JP"))   // currency symbol ￥ here, not a backslash
            {
                var box = new CustomTextBox { CheckedKind = InputCheckedKind.Currency, CurrencyValue = 1234 };
                Assert.Equal(1234, box.CurrencyValue);
                Assert.True(box.InputCheck(out _));
                Priv.Call(box, "OnEnter", EventArgs.Empty);
                Assert.Equal("1234", box.Text);
                box.Text = "12345678901";       // more digits than the value holds
                Priv.Call(box, "OnLeave", EventArgs.Empty);
                Assert.Equal("12345678901", box.Text);
            }
            var kana = new CustomTextBox { CheckedKind = InputCheckedKind.HalfSizeKatakana, Text = "ｦｧｰﾊﾟ" };
            Assert.True(kana.InputCheck(out _));
        }

        [Fact]
        public void ReEnabledLimitShowsOwnChannel()
        {
            Def.Initialize();
            Def.g_sglUpperLimit[1] = 5;
            Def.g_sglUpperLimit[2] = 9;
            Def.g_sglLowerLimit[1] = -5;
            Def.g_sglLowerLimit[2] = -9;
            var form = Loaded();
            // The constructor takes the column index (7, upper limit) and then the row (1).
            // Beginning an edit shows channel 1's own limit of 5, not channel 2's 9.
            Priv.Call(form, "dataGridView1_CellBeginEdit", form.dataGridView1, new DataGridViewCellCancelEventArgs(7, 1));
            Assert.Equal(5f, Cell(form, 1, 7));
            // Mono commits the typed text in the type of the number the window put there.
            form.dataGridView1.Rows[1].Cells[7].Value = 12f;
            Priv.Call(form, "dataGridView1_CellEndEdit", form.dataGridView1, new DataGridViewCellEventArgs(7, 1));
            // After the edit ends, the cell holds a double 12.0, not the float that was typed.
            Assert.Equal(12.0, Cell(form, 1, 7));

            form.l_cellRow = 1;
            form.l_cellCol = 8;
            // Space on the lower-limit cell of row 1 brings back channel 1's -5.
            Priv.Call(form, "dataGridView1_PreviewKeyDown", form.dataGridView1, new PreviewKeyDownEventArgs(Keys.Space));
            Assert.Equal(-5f, Cell(form, 1, 8));
        }

        // A shown FormCom on a Com of its own whose port (Def.ComPortName[0]) is the program end of pty.
        static FormCom Window(Com com, PtyPair pty)
        {
            Def.Initialize();
            // The device's port is added before com.Init(0), the index under which it is expected.
            Def.ComPortName.Add(pty.ProgramEnd);
            com.Init(0);
            var form = new FormCom();
            form.SetComInfo(new[] { com });
            form.Show();
            return form;
        }

        static Button Btn(FormCom form, string name) => Priv.Get<Button>(form, name);

        static void Click(FormCom form, string name) => Btn(form, name).PerformClick();

        [Fact]
        public void ConnectOpensConfiguredPortAndEnablesStart()
        {
            using var pty = new PtyPair();
            var com = new Com();
            using var form = Window(com, pty);
            Click(form, "BtnConnect");

            // After connecting, the port is open, the button reads 切断, start is enabled and stop
            // is not.
            Assert.True(com.ComOpenCheck());
            Assert.Equal(("切断", true, false), (Btn(form, "BtnConnect").Text, Btn(form, "BtnEnable").Enabled, Btn(form, "BtnDisable").Enabled));

            Click(form, "BtnConnect");      // 切断 before start
            Assert.False(com.ComOpenCheck());
            Assert.Equal(("接続", false), (Btn(form, "BtnConnect").Text, Btn(form, "BtnEnable").Enabled));
        }

        [Fact]
        public void StartAndStopSwapAndStopEndsMeasuring()
        {
            using var pty = new PtyPair();
            var com = new Com();
            using var form = Window(com, pty);
            Click(form, "BtnConnect");
            // The test starts measuring on com itself before pressing BtnEnable.
            com.MeasermentStart();
            Click(form, "BtnEnable");
            Assert.Equal((false, true), (Btn(form, "BtnEnable").Enabled, Btn(form, "BtnDisable").Enabled));

            Click(form, "BtnDisable");
            Assert.Equal((true, false), (Btn(form, "BtnEnable").Enabled, Btn(form, "BtnDisable").Enabled));
            // Stop swaps the buttons back and also turns off m_EnableRcvMeasData.
            Assert.False(com.m_EnableRcvMeasData);

            Click(form, "BtnEnable");
            // Disconnecting while measuring is started still closes the port.
            Click(form, "BtnConnect");      // 切断 after start
            Assert.False(com.ComOpenCheck());
        }

        [Theory]
        [InlineData("MEAS", "AAAAA\n:MEAS26\n")]
        [InlineData("", "")]
        public void SendWritesTextAndBcc(string text, string sent)
        {
            using var pty = new PtyPair();
            var com = new Com();
            using var form = Window(com, pty);
            Click(form, "BtnConnect");
            var box = Priv.Get<TextBox>(form, "SndTextBox");
            box.Text = text;
            Click(form, "BtnSend");

            // Gives the sent bytes time to reach the device end before BytesToRead is checked.
            // With empty text nothing arrives, and the expected value is "".
            Thread.Sleep(200);
            Assert.Equal(sent, pty.Device.BytesToRead > 0 ? pty.ReadUntil("26\n") : "");
            // The box is cleared after a send, whether or not anything was written.
            Assert.Equal("", box.Text);
            com.CloseCom();
        }
    }
}
