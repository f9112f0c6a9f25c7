/*
 * Stand-in for what Mono's SerialPort lacks: Mono never raises SerialPort.DataReceived. While bytes
 * wait on an open port, this raises the event through Mono's internal OnDataReceived, on a
 * background thread, as Windows does.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Reflection;
using System.Threading;

namespace SerialStandIn
{
    public static class DataReceivedPump
    {
        private static readonly MethodInfo OnDataReceived =
            typeof(SerialPort).GetMethod("OnDataReceived", BindingFlags.Instance | BindingFlags.NonPublic, null,
                new[] { typeof(SerialDataReceivedEventArgs) }, null);

        public static void Raise(SerialPort port)
        {
            try
            {
                if (port == null || !port.IsOpen || port.BytesToRead <= 0) return;
                object args = Activator.CreateInstance(typeof(SerialDataReceivedEventArgs),
                    BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { SerialData.Chars }, null);
                OnDataReceived.Invoke(port, new[] { args });
            }
            catch (Exception e) when (e is InvalidOperationException || e is System.IO.IOException || e is TargetInvocationException)
            {
                // the port was closed meanwhile
            }
        }

        // Polls the ports that ports() returns every intervalMs until the process ends.
        public static Thread Start(Func<IEnumerable<SerialPort>> ports, int intervalMs = 10)
        {
            var thread = new Thread(() =>
            {
                while (true)
                {
                    foreach (SerialPort port in ports()) Raise(port);
                    Thread.Sleep(intervalMs);
                }
            }) { IsBackground = true, Name = "DataReceivedPump" };
            thread.Start();
            return thread;
        }
    }
}
