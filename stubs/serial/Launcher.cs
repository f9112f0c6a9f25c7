/*
 * Stand-in for what Windows does for the program's serial ports: runs the program (FenmeLia.exe,
 * given as the argument or found beside this launcher) in an application domain that uses the
 * program's own folder and FenmeLia.exe.config, and raises DataReceived on the open ports of
 * FormMain's Com objects whenever bytes wait (DataReceivedPump), which Mono never does.
 * Usage: mono Launcher.exe [path/to/FenmeLia.exe]
 */
using System;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Reflection;

namespace SerialStandIn
{
    public class Launcher : MarshalByRefObject
    {
        const BindingFlags Private = BindingFlags.NonPublic | BindingFlags.Static | BindingFlags.Instance;

        [STAThread]
        static int Main(string[] args)
        {
            string exe = Path.GetFullPath(args.Length > 0 ? args[0]
                : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "FenmeLia.exe"));
            var setup = new AppDomainSetup { ApplicationBase = Path.GetDirectoryName(exe), ConfigurationFile = exe + ".config" };
            AppDomain domain = AppDomain.CreateDomain("FenmeLia", null, setup);
            var pump = (Launcher)domain.CreateInstanceFromAndUnwrap(typeof(Launcher).Assembly.Location, typeof(Launcher).FullName);
            pump.StartPump(exe);
            return domain.ExecuteAssembly(exe);
        }

        // Runs in the program's domain: polls FormMain.m_Com and each Com's m_SerialPort.
        public void StartPump(string exe)
        {
            Type formMain = Assembly.LoadFrom(exe).GetType("FenmeLia.FormMain");
            FieldInfo coms = formMain.GetField("m_Com", Private);
            FieldInfo port = formMain.Assembly.GetType("FenmeLia.Common.Com").GetField("m_SerialPort", Private);
            DataReceivedPump.Start(() => ((Array)coms.GetValue(null)).Cast<object>()
                .Where(c => c != null).Select(c => (SerialPort)port.GetValue(c)));
        }
    }
}
