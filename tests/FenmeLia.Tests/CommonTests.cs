/*
 * Tests the static Mode helpers that turn gauge settings into a sampling time, a unit name, a
 * decimal point and scale ends. Also tests that settings round-trip through the ini file that
 * FormMain.IniFileWrite writes and Util.SetupIniFile reads back. Def, Mode.Mode1WriteData and
 * Mode.Mode2WriteData are static and shared by all tests, so each test assigns the values it
 * depends on before asserting.
 */
using System.Runtime.Serialization;
using FenmeLia.Common;
using Xunit;

namespace FenmeLia.Tests
{
    public class CommonTests
    {
        /// <summary>
        /// Every case uses the same Mode1Info, with SamplingRate code 4 and DisplayRate code 16, so
        /// only OutputTiming decides which expected time applies.
        /// </summary>
        [Theory]
        [InlineData((int)Mode.OutPutMode.SAPL, 0.5)]   // SamplingRate code 4
        [InlineData((int)Mode.OutPutMode.ASPL, 0.5)]
        [InlineData((int)Mode.OutPutMode.diSP, 3600)]  // DisplayRate code 16
        [InlineData((int)Mode.OutPutMode.NONE, 7.5)]   // Def.SamplingRate
        public void SamplingTimeFollowsOutputTiming(int timing, double seconds)
        {
            Def.Initialize();
            Def.SamplingRate = 7.5;
            Mode.Mode1WriteData = new Mode.Mode1Info { OutputTiming = timing, SamplingRate = 4, DisplayRate = 16 };
            Assert.Equal(seconds, Mode.GetSamplingTime());
        }

        [Fact]
        public void UnknownSamplingCodeGivesDefaultRate()
        {
            Def.Initialize();
            Def.SamplingRate = 7.5;
            // Code 1 is expected to have no time of its own, so the 7.5 s default comes back.
            Mode.Mode1WriteData = new Mode.Mode1Info { SamplingRate = 1 };
            Assert.Equal(7.5, Mode.GetSamplingTime());
        }

        /// <summary>
        /// The 'H' case expects an empty name for a code past the listed ones.
        /// </summary>
        [Theory]
        [InlineData('0', "Pa")]
        [InlineData('3', "kPaA")]
        [InlineData('9', "bar")]
        [InlineData('A', "mmHg")]
        [InlineData('G', "kgf/cm2")]
        [InlineData('H', "")]
        public void UnitNameFromGaugeCode(char code, string name)
        {
            Mode.Mode1WriteData = new Mode.Mode1Info { Unit = code };
            Assert.Equal(name, Mode.GetUnitName());
        }

        [Fact]
        public void ScaleAndDecimalPointFollowTheChosenMode()
        {
            // Mode3TremNo 0: mode 1's decimal point (2 → ×0.01) scales the Mode3 ends
            Mode.Mode2WriteData = new Mode.Mode2Info();
            // Decimal point 2 scales by 0.01: full 2000 gives 20.0, and minus -500 gives the low
            // end -5.0.
            Mode.Mode1WriteData = new Mode.Mode1Info { Mode3TremNo = 0, Decimalpoint = 2, Mode3ScaleFull = 2000, Mode3ScaleZero = 0, Mode3ScaleMinus = -500 };
            Assert.Equal(2, Mode.GetDecimalpoint());
            Assert.Equal(20.0, Mode.GetScaleHi(), 9);
            Assert.Equal(-5.0, Mode.GetScaleLo(), 9);

            // compound gauge: the lower end mirrors the full scale
            Mode.Mode1WriteData.Mode3SelctCompoundGauge = 1;
            // With the compound flag set, full scale 20.0 gives a low end of -20.0, replacing
            // -5.0.
            Assert.Equal(-20.0, Mode.GetScaleLo(), 9);

            // Mode3TremNo 2 with mode 2's scale enabled: mode 2 governs
            Mode.Mode1WriteData = new Mode.Mode1Info { Mode3TremNo = 2, Mode3ScaleFull = 2000 };
            // Decimal point 1 scales by 0.1: ScaleFull 5000 gives 5.0, and the low end 0.1 comes
            // from ScaleZero 100, not from ScaleMinus 200.
            Mode.Mode2WriteData = new Mode.Mode2Info { ScaleEnable = 1, Decimalpoint = 1, ScaleFull = 5000, ScaleZero = 100, ScaleMinus = 200 };
            Assert.Equal(1, Mode.GetDecimalpoint());
            Assert.Equal(5.0, Mode.GetScaleHi(), 9);
            Assert.Equal(0.1, Mode.GetScaleLo(), 9);
            Assert.Equal(1000.0, Mode.DecimalpointOverMagnification());
        }

        [Fact]
        public void IniFileKeepsOtherKeysAndReadsBackWhatIsWritten()
        {
            // The ini file is looked for in dir.Path, so the test relies on TempDir making that
            // the folder the program writes to.
            using var dir = new TempDir();
            using var culture = new CultureScope("de-DE");      // decimal comma: the file keeps the dot
            Def.Initialize();
            // FormMain.IniFileWrite uses only Def: call it on an instance without a window
            var form = FormatterServices.GetUninitializedObject(typeof(FormMain));
            Priv.Call(form, "IniFileWrite");
            string path = Directory.GetFiles(dir.Path, "*.ini").Single();   // the file as the program names it
            var ini = new IniFile(path);
            // Keys the program does not write, one in its own COM section and one in another
            // section, must survive the next IniFileWrite.
            ini.WriteString("COM", "Other", "kept");
            ini.WriteString("USER", "Note", "残す");

            Def.ComPortName.Add("/dev/ttyUSB0");
            Def.ComPortName.Add("/dev/ttyUSB1");
            Def.ComTimeOut = 4;
            Def.SamplingRate = 0.5;
            Def.TermName = "KS3200";
            Priv.Call(form, "IniFileWrite");

            ini = new IniFile(path);
            Assert.Equal("kept", ini.GetString("COM", "Other", ""));
            Assert.Equal("残す", ini.GetString("USER", "Note", ""));
            // Counts the [COM] header in the raw Shift-JIS text to check that the second write
            // does not add a duplicate section.
            Assert.Equal(1, File.ReadAllLines(path, System.Text.Encoding.GetEncoding("Shift-JIS")).Count(l => l == "[COM]"));
            // Under de-DE, 0.5 would be formatted as "0,5"; the file must hold "0.5".
            Assert.Equal("0.5", ini.GetString("MEAS", "Sampling", ""));

            Util.SetupIniFile();
            Assert.Equal(new[] { "/dev/ttyUSB0", "/dev/ttyUSB1" }, Def.ComPortName);
            Assert.Equal(4, Def.ComTimeOut);
            Assert.Equal(0.5, Def.SamplingRate);
            Assert.Equal("KS3200", Def.TermName);
            Assert.Equal("Rbt", Def.BleDeviceName);     // never written: the default
            Assert.Equal(9, ini.GetInt("MEAS", "Missing", 9));
        }
    }
}
