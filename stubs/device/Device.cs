/*
 * Stand-in for a receiver and the wireless gauges it hears, on the far end of a socat pty pair.
 * Streams a measurement frame for each gauge in gauges.csv every second (seq byte counting up,
 * values in turn), paused while the gauge is in setting mode (CM 31 until CM 30); answers the
 * receiver's reads and writes (DBF3 / DBF2) from the items it keeps; answers the gauge commands:
 * CM, W1, SD, DL acknowledged, R1 from the settings it keeps (which W1 replaces), GL with the ACK,
 * a header frame and the gauge's values as log records. Layouts as CmdProc reads them.
 * Usage (with LD_PRELOAD=ptyshim.so): mono Device.exe <pty> [gauges.csv]
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Text;
using System.Threading;

namespace DeviceStandIn
{
    class Gauge
    {
        public string Id, Unit, Battery, Mode1;
        public int Level, Seq, Pos;
        public string[] Values;
        public bool Setting;
    }

    static class Device
    {
        // Mode1Get's fields in order, as ASCII (91 characters; U: the gauge's unit code); W1's payload has the same layout.
        const string Mode1Default = "00" + "U" + "20" + "0000" + "00" + "+0000" + "1000" + "-0000" + "20" + "+0100" + "+0000"
            + "0" + "0001" + "00" + "0001" + "000" + "0000" + "000" + "00" + "05" + "05" + "00000" + "001" + "000"
            + "2" + "+0000" + "1000" + "-0000" + "0";

        // Receiver items (code → value, of the length DevicedataGet reads).
        static readonly Dictionary<string, string> Items = new Dictionary<string, string>
        {
            ["00"] = "12345678", ["01"] = "0000000F", ["03"] = "01", ["5F"] = "01", ["4F"] = "01", ["50"] = "01",
            ["45"] = "00000005", ["68"] = "0001", ["71"] = "01", ["51"] = "01", ["70"] = "0001", ["04"] = "01",
        };

        static SerialPort port;
        static Dictionary<string, Gauge> gauges;

        static void Main(string[] args)
        {
            string csv = args.Length > 1 ? args[1] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gauges.csv");
            gauges = File.ReadAllLines(csv).Where(l => l.Trim() != "" && !l.StartsWith("#")).Select(l => l.Split(','))
                .Select(f => new Gauge
                {
                    Id = f[0].Trim().PadLeft(2, '0').ToUpper(), Unit = f[1].Trim(), Battery = f[2].Trim(), Level = int.Parse(f[3]),
                    Values = f.Skip(4).Select(v => v.Trim()).ToArray(), Mode1 = Mode1Default.Replace("U", f[1].Trim()),
                }).ToDictionary(g => g.Id);
            port = new SerialPort(args[0], 115200) { Encoding = Encoding.ASCII };
            port.Open();
            new Thread(Stream) { IsBackground = true }.Start();
            string buf = "";
            while (true)
            {
                buf += port.ReadExisting();
                int n;
                while ((n = buf.IndexOf('\n')) >= 0)
                {
                    string line = buf.Substring(0, n).Trim();
                    buf = buf.Substring(n + 1);
                    if (line.StartsWith(":") && line.Length > 6) Answer(line.Substring(1));
                }
                Thread.Sleep(5);
            }
        }

        static void Stream()
        {
            while (true)
            {
                foreach (Gauge g in gauges.Values.Where(g => !g.Setting))
                {
                    // ID, ten 00, radio level, seq, 30, sign, 5 value bytes, unit, 2 bytes, battery "dd.d"
                    string v = g.Values[g.Pos];
                    Send(g.Id + new string('0', 20) + g.Level.ToString("X2") + g.Seq.ToString("X2") + "30" + Sign(v)
                        + Hex(Body(v) + g.Unit + "  " + g.Battery));
                    g.Seq = (g.Seq + 1) & 0xFF;
                    g.Pos = (g.Pos + 1) % g.Values.Length;
                }
                Thread.Sleep(1000);
            }
        }

        static void Answer(string c)
        {
            string body = c.Substring(0, c.Length - 2);     // without the BCC
            if (c.StartsWith("DBF3") && Items.ContainsKey(c.Substring(4, 2)))
            {
                Send("DBF3" + c.Substring(4, 2) + Items[c.Substring(4, 2)]);
            }
            else if (c.StartsWith("DBF2") && Items.ContainsKey(c.Substring(4, 2)))
            {
                string code = c.Substring(4, 2);
                Items[code] = body.Substring(6).PadLeft(Items[code].Length, '0');
                Send("DBF3" + code + Items[code]);
            }
            else if (c.Length >= 32 && c.Substring(2, 2) == "A0")
            {
                // ID A0 SN 07028204000CFF SN CMD [payload] 5C BCC
                string head = c.Substring(0, 22), cmd = c.Substring(22, 6), payload = body.Substring(28, body.Length - 30);
                if (cmd == "44474C")
                {
                    Log(FromHex(payload.Substring(0, payload.Length - 2)), payload.EndsWith("31"));
                    return;
                }
                if (!gauges.TryGetValue(c.Substring(0, 2), out Gauge g)) return;
                if (cmd == "385231")
                {
                    Reply(head + cmd + Hex(g.Mode1));
                    return;
                }
                if (cmd == "37434D") g.Setting = payload == "31";
                if (cmd == "395731" && FromHex(payload).Length == Mode1Default.Length) g.Mode1 = FromHex(payload);
                Reply(head + cmd + "3030");
            }
        }

        // GL: the ACK, then (for a start request) a header and the gauge's values as log records.
        static void Log(string id, bool start)
        {
            Write(":\u0006\n");
            if (!start || !gauges.TryGetValue(id.PadLeft(2, '0').ToUpper(), out Gauge g)) return;
            Thread.Sleep(300);
            string pre = g.Id.PadRight(40, '0');
            Reply(pre + "35" + Hex(DateTime.Now.AddSeconds(-g.Values.Length).ToString("yyyyMMddHHmmss") + "05"));
            // 36, sign, 5 value bytes, unit, battery digits (read at +19 and +21), 4 bytes
            Reply(pre + string.Concat(g.Values.Select(v => "36" + Sign(v)
                + Hex(Body(v) + g.Unit + g.Battery.Remove(2, 1) + "    "))));
        }

        static string Sign(string v) => v.StartsWith("-") ? "2D" : "2B";
        static string Body(string v) => v.TrimStart('+', '-').PadLeft(5, '0');
        static string Hex(string s) => string.Concat(s.Select(ch => ((int)ch).ToString("X2")));
        static string FromHex(string h) => new string(Enumerable.Range(0, h.Length / 2).Select(i => (char)Convert.ToInt32(h.Substring(2 * i, 2), 16)).ToArray());

        // A gauge's reply: content + 5C + BCC (CmdProc.MadeSndBCC's rule) + CR.
        static void Reply(string content)
        {
            content += "5C";
            int sum = Enumerable.Range(0, content.Length / 2).Sum(i => Convert.ToInt32(content.Substring(2 * i, 2), 16));
            Send(content + (-sum & 0xFF).ToString("X2") + "\r");
        }

        static void Send(string content) => Write(":" + content + "\n");

        static void Write(string text)
        {
            lock (port) port.Write(text);
        }
    }
}
