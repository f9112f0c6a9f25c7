/*
 * Drives one serial link to a device. It opens the port with fixed 115200 8N1 ASCII settings,
 * sends text commands built by a CmdProc, and parses the replies. Each Send_ method first sets the
 * CmdProc mode and enables reception; SendCmd then writes the command behind a leading ':' as a
 * line and starts a retry timer. Incoming text arrives through the port's DataReceived event, and
 * a small state machine hands every command found between ':' and '\n' to CmdProc.RevCommandJob.
 * Send_Status moves from START to END when a reply is accepted, or to TIMEOUT once the timer's
 * resends run out; Init must run before any other member.
 */
using FenmeLia.Pages;
using System;
using System.Text;
using System.Threading;
using System.IO.Ports;
using System.Windows.Forms;

namespace FenmeLia.Common
{
    class Com
    {
        public bool Log_cmp = false;
        /// <summary>
        /// Characters of the reply frame collected so far, between the ':' and the '\n'; kept
        /// across DataReceived events so a frame split over several reads is rebuilt.
        /// </summary>
        private string m_Command = "";
        /// <summary>
        /// States of the receive parser held in m_WaitRcvMode: WAIT_STX skips text until ':',
        /// WAIT_ETX collects characters until '\n'.
        /// </summary>
        private const int WAIT_STX = 0;
        private const int WAIT_ETX = 1;
        private const int WAIT_BCC = 2;

        /// <summary>
        /// Gate for incoming data: while false, AddRcvData throws received text away; set by
        /// ComunicationStart and cleared by ComunicationEnd.
        /// </summary>
        public bool m_EnableRcvMeasData;
        private int m_WaitRcvMode;
        /// <summary>
        /// Text from the latest ReadExisting call awaiting parsing; AnalysisRcvData empties it
        /// after each pass, so partial frames live on in m_Command instead.
        /// </summary>
        private string m_RsvDataWaitForAnalysis;
        /// <summary>
        /// Last framed command, including its ':' prefix, kept so TimerTimeOut_Tick can resend
        /// exactly the same text.
        /// </summary>
        private string m_SendData;
        /// <summary>
        /// Number of timeout ticks since the last SendStart; compared with Def.ComRetryCount to
        /// choose between resending and giving up.
        /// </summary>
        private int m_SendCount;

        /// <summary>
        /// Fixed line settings applied by OpenCom(string): 115200 baud, 8 data bits, no parity, one
        /// stop bit, no handshake, ASCII text.
        /// </summary>
        private readonly int m_BaudRate = 115200;
        private readonly int m_DataBits = 8;
        private readonly StopBits m_StopBits = System.IO.Ports.StopBits.One;
        private readonly System.Text.Encoding m_Encoding = Encoding.ASCII;

        private System.IO.Ports.SerialPort m_SerialPort;
        /// <summary>
        /// Retry and timeout timer; replaced on each send and set to null by whichever of SendEnd,
        /// the tick or CloseCom stops it first.
        /// </summary>
        private TickTimer m_TimerTimeOut;

        private readonly Parity m_Parity = Parity.None;
        private readonly Handshake m_Handshake = Handshake.None;
        /// <summary>
        /// Current reply timeout, multiplied by 1000 when SendStart creates the timer; Send_GL and
        /// Send_DL raise it to m_ComTimeOutForLog, and it returns to Def.ComTimeOut after an
        /// accepted reply or a final timeout.
        /// </summary>
        private int m_ComTimeOut;

        private const int m_ComTimeOutForLog = 30;

        /// <summary>
        /// Progress of the latest send as read through Send_Status: START while waiting, END when a
        /// reply is accepted, NAK from SendEnd(false), TIMEOUT after the retries run out.
        /// </summary>
        public enum SEND_STAT : ushort
        {
            NONE = 0,
            START,
            END,
            NAK,
            TIMEOUT
        }

        private SEND_STAT m_SendStatus;
        private CmdProc m_CmdProc;

        private int m_ComDeviceNo;

        /// <summary>
        /// Creates the port, hooks the receive handler, and passes this object and the device
        /// number to CmdProc; must be called once before any other member.
        /// </summary>
        public void Init( int nDeviceNo )
        {
            m_SerialPort = new SerialPort();
            m_SerialPort.DataReceived += new SerialDataReceivedEventHandler(SerialPort_DataReceived);
            m_ComDeviceNo = nDeviceNo;

            m_CmdProc = new CmdProc();
            m_CmdProc.SetComObj(this , m_ComDeviceNo );

            m_ComTimeOut = Def.ComTimeOut;
        }

        /// <summary>
        /// Closes the port if it is already open, applies the fixed line settings and opens
        /// portName; any exception, such as a busy or missing port, yields false.
        /// </summary>
        public bool OpenCom(string portName)
        {
            bool ret = true;

            try
            {
                if (m_SerialPort.IsOpen)
                {
                    m_SerialPort.Close();
                }
                m_SerialPort.PortName = portName;
                m_SerialPort.BaudRate = m_BaudRate;
                m_SerialPort.DataBits = m_DataBits;
                m_SerialPort.Parity = m_Parity;
                m_SerialPort.StopBits = m_StopBits;
                m_SerialPort.Handshake = m_Handshake;
                m_SerialPort.Encoding = m_Encoding;
                m_SerialPort.Open();
            }
            catch (Exception ex)
            {
                string strMessage = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite?.ToString();
                ret = false;
            }

            return (ret);
        }

        /// <summary>
        /// Reopens the port with whatever name and settings it already holds; SendCmd uses this to
        /// recover a closed port, and without an earlier OpenCom(string) the port keeps
        /// SerialPort's default settings.
        /// </summary>
        public bool OpenCom()
        {
            bool ret = true;

            try
            {
                if (m_SerialPort.IsOpen)
                {
                    m_SerialPort.Close();
                }
                m_SerialPort.Open();
            }
            catch (Exception ex)
            {
                string strMessage = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite?.ToString();
                ret = false;
            }

            return (ret);
        }

        /// <summary>
        /// Stops the retry timer before closing the port so no pending resend writes to it; returns
        /// false only when an exception is raised.
        /// </summary>
        public bool CloseCom()
        {
            bool ret = false;

            try
            {
                if (m_TimerTimeOut != null)
                {
                    m_TimerTimeOut.Stop();
                    m_TimerTimeOut = null;
                }

                if (m_SerialPort.IsOpen)
                {
                    m_SerialPort.Close();
                }
                ret = true;
            }
            catch (Exception ex)
            {
                string strMessage = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite?.ToString();
            }

            return (ret);
        }

        public bool ComOpenCheck()
        {
            return m_SerialPort.IsOpen;
        }

        /// <summary>
        /// Returns true once the text is written, not once it is answered, so callers poll
        /// Send_Status. Writes the fixed line "AAAAA", waits 2 ms, then writes the ':'-prefixed
        /// command; WriteLine ends each line with the port's NewLine.
        /// </summary>
        public bool SendCmd(string sendData)
        {
            bool ret = false;

            try
            {
                if (!ComOpenCheck())
                {
                    if (!OpenCom())
                    {
                        return (ret);
                    }
                }

                // The timer starts before the write so that a reply arriving during the write can
                // already stop it.
                SendStart();
                m_SendData = ":" + sendData;
                m_SerialPort.WriteLine("AAAAA");
                Thread.Sleep(2);
                m_SerialPort.WriteLine(m_SendData);
                ret = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR(SendCmd):" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite?.ToString());
            }

            return (ret);
        }

        /// <summary>
        /// Same as SendCmd but writes only the framed command; resends from TimerTimeOut_Tick still
        /// put the "AAAAA" line first.
        /// </summary>
        public bool SendCmdDouble(string sendData)
        {
            bool ret = false;

            try
            {
                if (!ComOpenCheck())
                {
                    if (!OpenCom())
                    {
                        return (ret);
                    }
                }

                SendStart();
                m_SendData = ":" + sendData;
                m_SerialPort.WriteLine(m_SendData);
                ret = true;
            }
            catch (Exception ex)
            {
                Console.WriteLine("ERROR(SendCmd):" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite?.ToString());
            }

            return (ret);
        }

        // (Page3)計測指示「受信計測データの取り込み開始」
        public bool MeasermentStart()
        {
            // Puts CmdProc in Meas mode and enables reception without sending anything or starting
            // the timer, so replies are parsed but Send_Status is unchanged.
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.Meas);
            ComunicationStart();

            return true;
        }

        // (Page3)計測指示「受信計測データの取り込み終了」「計測停止」
        public void MeasermentEnd()
        {
            // Stops accepting data and discards any buffered or half-collected frame; it does not
            // touch the retry timer or the send status.
            ComunicationEnd();
        }

        // 現在のコマンドモードを返します。
        public CmdProc.CmdModeNo CmdModeNo()
        {
            return m_CmdProc.CmdMode();
        }

        // (Page7)設定「送信」
        public bool DVread_Setting()
        {
            // The mode is set and reception enabled before the command goes out, so the reply is
            // parsed under this mode even if it arrives quickly.
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.DeviceSet);
            ComunicationStart();
            // m_SendData briefly holds the unframed text; SendCmd overwrites it with the
            // ':'-prefixed frame.
            m_SendData = m_CmdProc.Made70_Setting();
            return SendCmd(m_SendData);
        }

        // ロータリーSWの値が変わった場合に送る。
        public bool DVread_Setting2()
        {
            // Same steps as DVread_Setting.
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.DeviceSet);
            ComunicationStart();
            m_SendData = m_CmdProc.Made70_Setting();
            return SendCmd(m_SendData);
        }

        // ローカル操作
        public bool Send_DeviceRead(int i)
        {
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.DeviceSet);
            ComunicationStart();
            m_SendData = m_CmdProc.MadeDeviceRead(i);
            return SendCmd(m_SendData);
        }

        // ローカル操作
        public bool Send_DeviceWrite(int i)
        {
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.DeviceSet);
            ComunicationStart();
            m_SendData = m_CmdProc.MadeDeviceWrite(i);
            return SendCmd(m_SendData);
        }

        // (page 3)計測測指示「計測」
        public bool Send_CM_Meas(string ID)
        {
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.SettingEnd);
            ComunicationStart();
            m_SendData = m_CmdProc.MadeCM_Meas(ID);
            Log.Write("CM0-CMD=" + m_SendData);
            return SendCmd(m_SendData);
        }

        // (page 7)計測設定
        public bool SendCM_Setting(string ID)
        {
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.SettingStart);
            ComunicationStart();
            m_SendData = m_CmdProc.MadeCM_Setting(ID);
            Log.Write("CM1-CMD=" + m_SendData);
            return SendCmd(m_SendData);
        }

        // (page 3)ファイルアップロード指示
        public bool Send_R1(string ID)
        {
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.ReadMode1);
            ComunicationStart();
            m_SendData = m_CmdProc.MadeR1(ID);
            Log.Write("R1-CMD=" + m_SendData);
            return SendCmd(m_SendData);
        }

        // (page 7)ファイルアップロード
        public bool Send_W1(string ID)
        {
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.WriteMode1);
            ComunicationStart();
            m_SendData = m_CmdProc.MadeW1(ID);
            Log.Write("W1-CMD=" + m_SendData);
            return SendCmd(m_SendData);
        }

        // (page 3)ファイルダウンロード指示
        public bool Send_SD(string ID)
        {
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.AdjTime);
            ComunicationStart();
            m_SendData = m_CmdProc.MadeSD(ID);
            Log.Write("SD-CMD=" + m_SendData);
            return SendCmd(m_SendData);
        }

        // (page 8)ログデータ取得
        public bool Send_GL(string ID)
        {
            // Log transfers get the longer m_ComTimeOutForLog, set before SendCmd so SendStart
            // builds the timer with it; Data.ClearLogData needs Data.InitStructData to have run,
            // since it clears the list created there.
            m_ComTimeOut = m_ComTimeOutForLog;
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.LogGet);
            Data.ClearLogData();
            ComunicationStart();
            m_SendData = m_CmdProc.MadeGL(ID);
            Log.Write("GL-CMD=" + m_SendData);
            return SendCmd(m_SendData);
        }

        public void Receive_GL()
        {
            // Switches to LogGet2 and clears the log list, then enables reception without sending
            // or starting the timer, so further log data is gathered with no timeout.
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.LogGet2);
            Data.ClearLogData();
            ComunicationStart();
        }

        // (page 8)ログデータ取得
        public bool Send_GL_END(string ID)
        {
            // Unlike Send_GL, keeps the current timeout value.
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.LogGet);
            Data.ClearLogData();
            ComunicationStart();
            m_SendData = m_CmdProc.MadeGLEND(ID);
            Log.Write("GL-CMD=" + m_SendData);
            return SendCmd(m_SendData);
        }

        // (page 8)分析モードデータリクエスト
        public bool Send_DL(string ID)
        {
            // Uses the longer log timeout like Send_GL but leaves the log list as it is.
            m_ComTimeOut = m_ComTimeOutForLog;
            m_CmdProc.CmdMode(CmdProc.CmdModeNo.LogClaer);
            ComunicationStart();
            m_SendData = m_CmdProc.MadeDL(ID);
            Log.Write("DL-CMD=" + m_SendData);
            return SendCmd(m_SendData);
        }

        /// <summary>
        /// Ends reception the same way as MeasermentEnd.
        /// </summary>
        public void Send_End()
        {
            ComunicationEnd();
        }

        /// <summary>
        /// Polled by callers after a send, because SendCmd returns before any reply.
        /// </summary>
        public SEND_STAT Send_Status()
        {
            return m_SendStatus;
        }
        
        /// <summary>
        /// Resets the retry count, marks the send as START and replaces any running timer with a
        /// new one whose period is m_ComTimeOut * 1000; for example the log timeout of 30 gives
        /// 30000.
        /// </summary>
        private void SendStart()
        {
            m_SendCount = 0;
            m_SendStatus = SEND_STAT.START;

            if (m_TimerTimeOut != null)
            {
                m_TimerTimeOut.Stop();
                m_TimerTimeOut = null;
            }
            m_TimerTimeOut = new TickTimer(TimerTimeOut_Tick, m_ComTimeOut * 1000);
            m_TimerTimeOut.Start(null);
        }

        /// <summary>
        /// Called from the receive path; stops the timer so no further resend happens, then records
        /// END for an accepted reply or NAK otherwise.
        /// </summary>
        private void SendEnd(bool bStat)
        {
            if (m_TimerTimeOut != null)
            {
                m_TimerTimeOut?.Stop();     // タイムアウト側が先にnullにしていることがある
                m_TimerTimeOut = null;
            }
            if (bStat)
            {
                m_SendStatus = SEND_STAT.END;
            }
            else
            {
                m_SendStatus = SEND_STAT.NAK;
            }
        }

        /// <summary>
        /// Resets the parser to wait for ':', clears the measurement limit flag, records the start
        /// time in Data.StartTime and opens the gate for incoming data.
        /// </summary>
        private void ComunicationStart()
        {
            Data.MeasDataLimitCount = false;
            m_WaitRcvMode = WAIT_STX;
            Data.StartTime = System.DateTime.Now;
            m_EnableRcvMeasData = true;
        }

        /// <summary>
        /// Closes the gate and drops buffered text and any partial frame, so stale characters
        /// cannot join the next frame.
        /// </summary>
        private void ComunicationEnd()
        {
            m_EnableRcvMeasData = false;
            m_RsvDataWaitForAnalysis = "";
            m_Command = "";
        }

        /// <summary>
        /// Runs on a thread chosen by SerialPort, not the UI thread; reads every character now
        /// available and passes it on, writing any error to the console with a timestamp.
        /// </summary>
        private void SerialPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            if (!m_SerialPort.IsOpen) return;

            try
            {
                string indata = m_SerialPort.ReadExisting();
                AddRcvData(indata);
            }
            catch (Exception ex)
            {
                string strMessage = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite?.ToString();
                Console.WriteLine((DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss.ffff")) + strMessage);
            }
        }

        /// <summary>
        /// While reception is disabled, arriving text is dropped and the buffer emptied; otherwise
        /// it is appended and parsed at once.
        /// </summary>
        private void AddRcvData(string data)
        {
            if (m_EnableRcvMeasData)
            {
                m_RsvDataWaitForAnalysis = m_RsvDataWaitForAnalysis + data;
                AnalysisRcvData();
            }
            else
            {
                m_RsvDataWaitForAnalysis = "";
                return;
            }
        }

        /// <summary>
        /// In WAIT_STX all text up to and including ':' is skipped; in WAIT_ETX characters are
        /// added to m_Command until '\n', which hands the command, without ':' or '\n', to
        /// CmdProc.RevCommandJob. For example reads "xx:AB" then "C\n" skip "xx", collect "AB", add
        /// "C" and deliver "ABC". A ':' met in WAIT_ETX is kept as data, and several frames in one
        /// read are handled in order.
        /// </summary>
        private void AnalysisRcvData()
        {
            try
            {
                char cRcvChar;
                int iLength = m_RsvDataWaitForAnalysis.Length;
                if (iLength == 0)
                {
                    return;
                }

                for (int i = 0; i < iLength; i++)
                {
                    cRcvChar = m_RsvDataWaitForAnalysis[i];

                    switch (m_WaitRcvMode)
                    {
                        case WAIT_STX:
                            if (cRcvChar == ':')
                            {
                                m_WaitRcvMode = WAIT_ETX;
                            }
                            break;
                        case WAIT_ETX:
                            if (cRcvChar == '\n')
                            {
                                m_WaitRcvMode = WAIT_STX;
                                // A true result ends the send with END and restores the normal
                                // timeout; on false the timer keeps running, so the frame may be
                                // resent and the status stays START.
                                bool bStatus = m_CmdProc.RevCommandJob(m_Command, 4);

                                if (bStatus)
                                {
                                    SendEnd(bStatus);
                                    m_ComTimeOut = Def.ComTimeOut;
                                }
                                m_Command = "";
                            }
                            else
                            {
                                m_Command = m_Command + cRcvChar;
                            }
                            break;
                    }
                }
                // The whole read has been consumed; state carries over only through m_WaitRcvMode
                // and m_Command.
                m_RsvDataWaitForAnalysis = "";
            }
            catch (Exception ex)
            {
                string strMessage = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite?.ToString();
                Console.WriteLine(strMessage);
            }
        }

        /// <summary>
        /// Each tick compares the retry count and then increments it: while the old count is below
        /// Def.ComRetryCount and no reply has ended the send, the "AAAAA" line and the saved frame
        /// are written again. With a retry count of 3, ticks one to three resend and the fourth
        /// sets TIMEOUT, stops the timer and restores the normal timeout.
        /// </summary>
        private void TimerTimeOut_Tick(object obj)
        {
            try
            {
                if (m_SendCount++ < Def.ComRetryCount)
                {
                    // Skips the resend when a reply was accepted just before this tick fired.
                    if (m_SendStatus != SEND_STAT.END && m_SendStatus != SEND_STAT.NAK)
                    {
                        m_SerialPort.WriteLine("AAAAA");
                        Thread.Sleep(2);
                        m_SerialPort.WriteLine(m_SendData);
                    }
                }
                else
                {
                    m_SendStatus = SEND_STAT.TIMEOUT;
                    if (m_TimerTimeOut != null)
                    {
                        m_TimerTimeOut?.Stop();     // 受信側が先にnullにしていることがある
                        m_TimerTimeOut = null;
                        m_ComTimeOut = Def.ComTimeOut;
                    }
                }
            }
            catch (Exception ex)
            {
                string strMessage = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite?.ToString();
                Console.WriteLine(strMessage);
            }
        }
    }
}
