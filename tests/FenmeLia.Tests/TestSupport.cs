using System.Diagnostics;
using System.IO.Ports;
using System.Reflection;
using FenmeLia.Common;
using Xunit;

// Def and Data are program-wide static state, and Mono's Windows Forms is single-threaded.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenmeLia.Tests
{
    static class Priv
    {
        const BindingFlags All = BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic;

        public static object Call(object target, string name, params object[] args)
        {
            Type type = target as Type ?? target.GetType();
            MethodInfo m = type.GetMethods(All).First(x => x.Name == name && x.GetParameters().Length == args.Length);
            try { return m.Invoke(target is Type ? null : target, args); }
            catch (TargetInvocationException e) { throw e.InnerException; }
        }

        public static T Get<T>(object target, string name)
        {
            Type type = target as Type ?? target.GetType();
            return (T)type.GetField(name, All).GetValue(target is Type ? null : target);
        }

        public static void Set(object target, string name, object value)
        {
            Type type = target as Type ?? target.GetType();
            type.GetField(name, All).SetValue(target is Type ? null : target, value);
        }
    }

    // Runs a test in a fresh current folder (the ini file and the CSV folders are relative to it).
    sealed class TempDir : IDisposable
    {
        readonly string m_Old = Environment.CurrentDirectory;
        public readonly string Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fenmelia-" + Guid.NewGuid().ToString("N"));

        public TempDir()
        {
            Directory.CreateDirectory(Path);
            Environment.CurrentDirectory = Path;
        }

        public void Dispose()
        {
            Environment.CurrentDirectory = m_Old;
            try { Directory.Delete(Path, true); } catch (IOException) { }
        }
    }

    // Runs a test's lines under another culture (number and currency formats).
    sealed class CultureScope : IDisposable
    {
        readonly System.Globalization.CultureInfo m_Old = Thread.CurrentThread.CurrentCulture;

        public CultureScope(string name) => Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo(name);

        public void Dispose() => Thread.CurrentThread.CurrentCulture = m_Old;
    }

    // A linked pair of pseudo-terminals (socat): ProgramEnd for a Com object, DeviceEnd for the
    // test's device side. Needs LD_PRELOAD=stubs/serial/ptyshim.so, as .ci/run sets it.
    sealed class PtyPair : IDisposable
    {
        readonly Process m_Socat;
        public readonly string ProgramEnd, DeviceEnd;
        public readonly SerialPort Device;

        public PtyPair()
        {
            string stem = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fenmelia-pty-" + Guid.NewGuid().ToString("N"));
            ProgramEnd = stem + "-A";
            DeviceEnd = stem + "-B";
            m_Socat = Process.Start(new ProcessStartInfo("socat", $"pty,raw,echo=0,link={ProgramEnd} pty,raw,echo=0,link={DeviceEnd}") { UseShellExecute = false });
            for (int i = 0; i < 100 && !(File.Exists(ProgramEnd) && File.Exists(DeviceEnd)); i++) Thread.Sleep(50);
            Device = new SerialPort(DeviceEnd, 115200) { Encoding = System.Text.Encoding.ASCII, ReadTimeout = 3000 };
            Device.Open();
        }

        // Reads what the program sent until the text contains `until` or the time runs out.
        public string ReadUntil(string until, int ms = 3000)
        {
            var sw = Stopwatch.StartNew();
            string text = "";
            while (sw.ElapsedMilliseconds < ms && !text.Contains(until))
            {
                text += Device.ReadExisting();
                Thread.Sleep(10);
            }
            return text;
        }

        public void Dispose()
        {
            Device.Close();
            try { m_Socat.Kill(); } catch (InvalidOperationException) { }
            m_Socat.WaitForExit(2000);
        }
    }

    static class ComTest
    {
        public static SerialPort PortOf(Com com) => Priv.Get<SerialPort>(com, "m_SerialPort");

        // Raises DataReceived on the Com objects' ports, as Windows does and Mono does not.
        public static void Pump(params Com[] coms) =>
            SerialStandIn.DataReceivedPump.Start(() => coms.Where(c => c != null).Select(PortOf));

        // Feeds received text into Com's receive path as if it came from the port.
        public static void Receive(Com com, string text) => Priv.Call(com, "AddRcvData", text);
    }
}
