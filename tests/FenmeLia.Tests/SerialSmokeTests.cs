using FenmeLia.Common;
using Xunit;
namespace FenmeLia.Tests
{
    public class SerialSmokeTests
    {
        [Fact]
        public void PtyRoundTrip()
        {
            Def.Initialize();
            using var pty = new PtyPair();
            var com = new Com();
            com.Init(0);
            Assert.True(com.OpenCom(pty.ProgramEnd));
            ComTest.Pump(com);
            com.MeasermentStart();
            Def.g_maxChannel = 0; Data.InitStructData(); Data.InitStructAve();
            pty.Device.Write(":01000000000000000000006405302B31322E333433202030332E36\r\n");
            Thread.Sleep(500);
            Assert.Equal(12.34, Data.StructMeasData.MeasData[0]);
            Assert.True(com.SendCmd("DBF370"));
            Assert.Contains(":DBF370", pty.ReadUntil("DBF370"));
            com.CloseCom();
        }
    }
}
