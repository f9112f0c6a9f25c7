/*
 * Builds hex-text command frames for a device and parses the hex-text replies that come back,
 * writing readings and settings into shared data tables and CSV files. A caller picks a mode with
 * CmdMode and hands over a Com object with SetComObj. It then sends a frame from one of the Made
 * methods and passes the reply to RevCommandJob, which dispatches to a parser based on the stored
 * mode. Every serial-numbered frame takes the next value of one counter that wraps at 256, and
 * every frame ends with a two-digit checksum from MadeSndBCC. Measurement replies update each
 * channel's maximum, minimum, average and drop count, then either append a line per reading to a
 * rotating CSV file or leave AddCsvRow to write one row across all channels. Log transfers arrive
 * as a header frame followed by record frames and go to their own CSV file, with timestamps
 * stepped by the sampling interval.
 */
using System;
using System.Text;
using FenmeLia.Common;
using static FenmeLia.Common.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace FenmeLia
{
    class CmdProc
    {
        /// <summary>
        /// MadeSndBCC walks the frame in steps of this many hex characters, which is one byte per
        /// step.
        /// </summary>
        private const int BCC_DATA_LEN = 2;     //BCCのデータ長
        private const int MEAS_DATA_LEN = 31;   //計測データのデータ長
        private const int MEAS_SHORT_DATA_LEN = 17;   //計測データシリアル番号無しのデータ長
        private const int LOG_HEADER_LEN = 16;  //データログ取得指令のデータ長
        private const int LOG_DATADATA_LEN = 13;  //データログ取得指令データ部のデータ長
        /// <summary>
        /// Mode1Get accepts an R1 reply only when the text from its marker to the end is exactly
        /// this many characters long.
        /// </summary>
        private const int R1_DATA_LEN = 191;        //R1レスポンスのデータ長
        private const int R2_DATA_LEN = 51;    //R2レスポンスのデータ長
        private const int RD_DATA_LEN = 8;    //RDレスポンスのデータ長
        /// <summary>
        /// One of these two mode codes is appended after CMD_CM by MadeCM_Meas or MadeCM_Setting to
        /// choose the mode the device switches to.
        /// </summary>
        private const string CM_MODE_MEASURE = "30";   //計測モード
        private const string CM_MODE_SETTING = "31";     //設定モード

        /// <summary>
        /// Step between the new and the previous unit counter of a channel, worked out in CSV type
        /// 0 mode and passed on to the StructMeasData add calls; a value of 1 means no reading was
        /// skipped.
        /// </summary>
        private int drop = 0;           // mount計測の場合データ落ちカウンタ

        /// <summary>
        /// Timestamp for the next log record: set from the log header, written with each record and
        /// then advanced by AddLogTime.
        /// </summary>
        private DateTime measTime;     //log時間

        /// <summary>
        /// CMD_DB starts every register frame, and CMD_rd or CMD_wt picks read or write.
        /// DevicedataGet recognizes a read reply by these same two codes at its start.
        /// </summary>
        private const string CMD_DB = "DB";
        private const string CMD_rd = "F3";
        private const string CMD_wt = "F2";
        /// <summary>
        /// Register codes placed after CMD_rd or CMD_wt. DevicedataGet switches on the same codes
        /// in a reply to decide which field gets the value and how many characters it spans.
        /// </summary>
        private const string AC24 = "00";
        private const string CM24 = "01";
        private const string ID24 = "03";
        private const string GP92 = "4F";
        private const string SGP92 = "5F";
        private const string ID92 = "50";
        private const string SMP = "45";
        private const string PORT = "68";
        private const string UN24 = "71";
        private const string UN92 = "51";
        private const string DVIF = "70";
        /// <summary>
        /// A reply with this code in the register position makes DevicedataGet call DVread_Setting2
        /// on the Com object instead of storing a value.
        /// </summary>
        private const string ERR = "FF";
        private const string DVIF2 = "04";

        //指令　設定/要求
        private const string CMD_CM = "37434D";
        /// <summary>
        /// Command codes are already hex text and go into frames unchanged. Mode1Get finds an R1
        /// reply by searching for the last four characters of CMD_R1, and ResponseConfirmation
        /// looks for the sent code followed by 3030.
        /// </summary>
        private const string CMD_R1 = "385231";
        private const string CMD_R2 = "5232";
        private const string CMD_W1 = "395731";
        private const string CMD_W2 = "5732";
        private const string CMD_SD = "435344";
        private const string CMD_GL = "44474C";
        private const string CMD_DL = "45444C";
        private const string CMD_RD = "5244";
        private const string CMD_MS = "MS";
        /// <summary>
        /// Fixed block placed between the two copies of the serial number in every serial-numbered
        /// frame except the register frames.
        /// </summary>
        private const string OP = "07028204000CFF";

        // デフォルトの指令パラメータ
        private int COUNT = 0;
        /// <summary>
        /// cmd follows the ID at the start of most serial-numbered frames, and fin closes the body
        /// just before the checksum is appended.
        /// </summary>
        private const string cmd = "A0";
        private const string fin = "5C";

        //返答ok用
        private string ID;

        //ロガー使用時は基準時刻を保持
        private DateTime m_pdtCheckTime;

        //ロガー使用時はLoggerPluginを使用したタイミングをカウントすr
        private int m_IntervalCount = 0;

        //データ取得時のベリファイ記憶
        private bool m_DataValid;

        //送信データを保存しておく場所
        private string m_SendCmd;
        /// <summary>
        /// m_SendCmd and m_SendData hold the frame built last; each Made method overwrites both and
        /// returns m_SendData with its checksum.
        /// </summary>
        private string m_SendData;

        // CSV用 チャンネルデータからCSVへ記録するまでのカウンタ
        private int csv_cnt = 0;
        /// <summary>
        /// csv_cnt counts the rows written to the current type 1 CSV file and csv_No numbers the
        /// files; a new file is opened whenever csv_cnt becomes 1.
        /// </summary>
        private int csv_No = 0;
        /// <summary>
        /// Last unit counter received on each channel; AddMeasData subtracts it from the next
        /// counter to get drop.
        /// </summary>
        private int[] rcv_cnt = Enumerable.Repeat(0, Def.CH_MAX).ToArray(); //ユニットごとのデータ落ち検出カウンタ　 新規データー落ちカウンター10に旧５＋オリジナル22の計32に変更



        //加算平均用カウント
        private int[] ave_cnt = new int[Def.CH_MAX]; //全32ch分

        //以下はCSV書き出し関係
        private string l_strFolderName = "";
        /// <summary>
        /// Folder and file being appended to. AddMeasData uses them for the type 1 measurement CSV
        /// and AddLogData for the log CSV, so both paths share these fields.
        /// </summary>
        private string l_strFileName = "";

        /// <summary>
        /// Lets CreateCsvFile create the folder only for the first file of a run, so later numbered
        /// files land in the same folder.
        /// </summary>
        private bool create_fold = false;

        // CSVタイプ0(従来方式)は全ポート・全チャンネルで1ファイル
        private static int csv0_cnt = 0;
        /// <summary>
        /// Static, so every CmdProc instance writes into the same type 0 file; AddCsvRow rotates
        /// files and folders with these the same way the instance fields do for type 1.
        /// </summary>
        private static int csv0_No = 0;
        private static bool csv0_fold = false;
        private static string csv0_FolderName = "";
        private static string csv0_FileName = "";

        /// <summary>
        /// Set by SetComObj. AddLogData clears its Log_cmp flag and DevicedataGet calls it on an
        /// error reply, so it must be set before those replies arrive.
        /// </summary>
        Common.Com m_Com;

        /// <summary>
        /// Selects the parser RevCommandJob uses. ReadMode2, WriteMode2 and ReadCaribData have no
        /// case there, so replies in those modes return false.
        /// </summary>
        public enum CmdModeNo : ushort
        {
            None = 0,
            Meas = 1,
            SettingStart = 2,
            SettingEnd = 3,
            ReadMode1 = 4,
            ReadMode2 = 5,
            WriteMode1 = 6,
            WriteMode2 = 7,
            AdjTime = 8,
            LogGet = 9,
            LogClaer = 10,
            ReadCaribData = 11,
            DeviceSet = 12,
            LogGet2 = 13

        }

        /// <summary>
        /// Starts as Meas, so replies are parsed as measurement data until CmdMode selects another
        /// mode.
        /// </summary>
        private CmdModeNo m_enumCmdModeNo = CmdModeNo.Meas;
        /// <summary>
        /// Index into Device.DeviceWriteData and Device.DeviceReadData used by the register frames
        /// and by DevicedataGet.
        /// </summary>
        public int m_ComDeviceNo;
        /// <summary>
        /// Set to 1 by AddMeasData when a channel's expected counter is resynchronized; nothing in
        /// this class sets it back.
        /// </summary>
        public static int idealcountReset = 0;

        /// <summary>
        /// 送受信モードの指定（送受信前に実行必要）
        /// </summary>
        /// <param name="cmdModeNo">送受信モードNO</param>
        public void CmdMode(CmdModeNo cmdModeNo)
        {
            m_enumCmdModeNo = cmdModeNo;

        }

        /// <summary>
        /// 送受信モードの取得
        /// </summary>
        /// <returns>送受信モードNO</returns>
        public CmdModeNo CmdMode()
        {
            return m_enumCmdModeNo;
        }
        /// <summary>
        /// 通信ファンクションインスタンスの格納（送受信前に実行必要）
        /// </summary>
        /// <param name="cComObj">通信ファンクションのインスタンス</param>
        public void SetComObj(Com cComObj, int DeviceNo)
        {
            // Both values are needed before register frames are built or register and log replies
            // are parsed, because those paths index device data by m_ComDeviceNo and call into
            // m_Com.
            m_Com = cComObj;
            m_ComDeviceNo = DeviceNo;
        }



        /////////////////////////////////////////////////
        /// ５モード系
        /////////////////////////////////////////////////

        public string Made70_Setting()
        {
            //DB識別コード
            m_SendCmd = CMD_DB;
            // Register read frames hold only DB, the read code and the register code, with no ID
            // or serial number. For example, DB F3 70 sums to 0x23E and gets the checksum C2.
            m_SendData = m_SendCmd + CMD_rd + DVIF;

            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }

        public string Made04_Setting()
        {
            //DB識別コード
            m_SendCmd = CMD_DB;
            // Same form as Made70_Setting with the DVIF2 register code. DevicedataGet reads a
            // two-character value from this reply, but four characters from the DVIF reply.
            m_SendData = m_SendCmd + CMD_rd + DVIF2;

            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }
        public string MadeDeviceRead(int i)
        {
            m_SendCmd = CMD_DB;
            // Index i picks the register: 0 to 9 map to the ten codes in the order below, the same
            // order MadeDeviceWrite uses, so one loop index can drive both.
            switch (i)
            {
                case 0:
                    m_SendData = m_SendCmd + CMD_rd + AC24;
                    break;
                case 1:
                    m_SendData = m_SendCmd + CMD_rd + CM24;
                    break;
                case 2:
                    m_SendData = m_SendCmd + CMD_rd + ID24;
                    break;
                case 3:
                    m_SendData = m_SendCmd + CMD_rd + SGP92;
                    break;
                case 4:
                    m_SendData = m_SendCmd + CMD_rd + GP92;
                    break;
                case 5:
                    m_SendData = m_SendCmd + CMD_rd + ID92;
                    break;
                case 6:
                    m_SendData = m_SendCmd + CMD_rd + SMP;
                    break;
                case 7:
                    m_SendData = m_SendCmd + CMD_rd + PORT;
                    break;
                case 8:
                    m_SendData = m_SendCmd + CMD_rd + UN24;
                    break;
                case 9:
                    m_SendData = m_SendCmd + CMD_rd + UN92;
                    break;
                default:
                    break;
            }

            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;



        }
        public string MadeDeviceWrite(int i)
        {

            m_SendCmd = CMD_DB;
            switch (i)
            {
                case 0:
                    // The value comes from this device's DeviceWriteData entry. ApplicationID,
                    // chMask and SamplingRate are appended as stored text; the others are
                    // upper-case hex of two digits, except PortNo, which has four.
                    m_SendData = m_SendCmd + CMD_wt + AC24 + Device.DeviceWriteData[m_ComDeviceNo].ApplicationID;
                    break;
                case 1:
                    m_SendData = m_SendCmd + CMD_wt + CM24 + Device.DeviceWriteData[m_ComDeviceNo].chMask;
                    break;
                case 2:
                    // For example, a DeviceID of 10 is written as 0A.
                    m_SendData = m_SendCmd + CMD_wt + ID24 + Device.DeviceWriteData[m_ComDeviceNo].DeviceID.ToString("X2");
                    break;
                case 3:
                    m_SendData = m_SendCmd + CMD_wt + SGP92 + Device.DeviceWriteData[m_ComDeviceNo].sendGroupNo.ToString("X2");
                    break;
                case 4:
                    m_SendData = m_SendCmd + CMD_wt + GP92 + Device.DeviceWriteData[m_ComDeviceNo].GroupNo.ToString("X2");
                    break;
                case 5:
                    m_SendData = m_SendCmd + CMD_wt + ID92 + Device.DeviceWriteData[m_ComDeviceNo].DeviceID_920.ToString("X2");
                    break;
                case 6:
                    m_SendData = m_SendCmd + CMD_wt + SMP + Device.DeviceWriteData[m_ComDeviceNo].SamplingRate;
                    break;
                case 7:
                    // PortNo uses four hex digits, so a value of 300 is sent as 012C.
                    m_SendData = m_SendCmd + CMD_wt + PORT + Device.DeviceWriteData[m_ComDeviceNo].PortNo.ToString("X4");
                    break;
                case 8:
                    m_SendData = m_SendCmd + CMD_wt + UN24 + Device.DeviceWriteData[m_ComDeviceNo].UnitID.ToString("X2");
                    break;
                case 9:
                    m_SendData = m_SendCmd + CMD_wt + UN92 + Device.DeviceWriteData[m_ComDeviceNo].UnitID_920.ToString("X2");
                    break;
                default:
                    break;
            }

            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;


        }

        /// <summary>
        /// 計測指令電文作成（計測モード開始用）
        /// </summary>
        /// <returns></returns>
        public string MadeCM_Meas(string id)
        {

            //SN（シリアル番号）
            string strCount = COUNT.ToString("X2");
            ID = id;

            // The serial number runs from 0 to 255. The value for this frame is formatted first,
            // then COUNT advances and wraps, so a COUNT of 255 sends FF and the next frame sends
            // 00. All serial-numbered builders share this counter, so each call uses up one
            // number.
            COUNT++;
            if (COUNT == 0x100)
            {
                COUNT = 0;
            }

            //指令及び固定
            m_SendCmd = CMD_CM;
            // Frame layout: ID, cmd, serial, OP, serial again, command code, mode code and fin,
            // with the checksum added last. ResponseConfirmation later compares the reply's first
            // two characters with the ID stored above.
            m_SendData = ID + cmd + strCount + OP + strCount + m_SendCmd + CM_MODE_MEASURE + fin;


            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }

        /// <summary>
        /// 計測指令電文作成（設定モード開始用）
        /// 
        /// </summary>
        /// <returns></returns>
        public string MadeCM_Setting(string id)
        {

            //SN（シリアル番号）
            string strCount = COUNT.ToString("X2");
            ID = id;
            COUNT++;
            if (COUNT == 0x100)
            {
                COUNT = 0;
            }

            //指令及び固定
            m_SendCmd = CMD_CM;
            // Same as MadeCM_Meas except that the mode code selects setting mode; the serial
            // counter still advances.
            m_SendData = ID + cmd + strCount + OP + strCount + m_SendCmd + CM_MODE_SETTING + fin;


            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }


        //////////////////////////////////////////////
        ///                                        ///
        ///   設定モード１　電文作成　処理　
        ///　設定モード２も同じ
        //////////////////////////////////////////////
        ///


        /// <summary>
        /// R1指令電文作成（設定データ１全部出力用）
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public string MadeR1(string id)
        {

            //SN（シリアル番号）
            string strCount = COUNT.ToString("X2");
            ID = id;
            COUNT++;
            if (COUNT == 0x100)
            {
                COUNT = 0;
            }

            //指令及び固定
            m_SendCmd = CMD_R1;
            // R1 carries no payload after the command code. The device's reply is parsed by
            // Mode1Get under ReadMode1.
            m_SendData = ID + cmd + strCount + OP + strCount + m_SendCmd + fin;


            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;

        }




        public string MadeW1(string id)
        {

            //SN（シリアル番号）
            string strCount = COUNT.ToString("X2");
            ID = id;
            COUNT++;
            if (COUNT == 0x100)
            {
                COUNT = 0;
            }

            //指令及び固定
            m_SendCmd = CMD_W1;

            // The payload is first built as plain text in the same field order and widths that
            // Mode1Get reads back. Widths come from the format strings; for example, a
            // KnPipingRadius of 25 becomes 0025.
            m_SendData = Mode.Mode1WriteData.Mode3TremNo.ToString() +
            Mode.Mode1WriteData.Mode3Sensor.ToString() +
            Mode.Mode1WriteData.Unit.ToString() +
            Mode.Mode1WriteData.Decimalpoint.ToString() +
            Mode.Mode1WriteData.Type.ToString() +
            Mode.Mode1WriteData.KnPipingRadius.ToString("D4") +
            Mode.Mode1WriteData.ScaleEnable.ToString() +
            Mode.Mode1WriteData.U_Decimalpoint.ToString();
            // A non-negative value gets an explicit plus sign. A negative value already starts
            // with a minus from D4, so -12 becomes -0012 and the field is five characters either
            // way.
            if (Mode.Mode1WriteData.ScaleZero >= 0)
            {
                m_SendData = m_SendData + "+";
            }
            m_SendData = m_SendData +
            Mode.Mode1WriteData.ScaleZero.ToString("D4");
            m_SendData = m_SendData + Mode.Mode1WriteData.ScaleFull.ToString("D4");

            // ScaleMinus takes signs differently: a positive value gets a plus, zero gets a minus
            // and is sent as -0000, and a negative value carries its own minus from D4.
            if (Mode.Mode1WriteData.ScaleMinus > 0)
            {
                m_SendData = m_SendData + "+";
            }
            else if (Mode.Mode1WriteData.ScaleMinus == 0)
            {
                m_SendData = m_SendData + "-";
            }

            m_SendData = m_SendData + Mode.Mode1WriteData.ScaleMinus.ToString("D4");
            m_SendData = m_SendData +
            Mode.Mode1WriteData.U_Unit.ToString() +
            Mode.Mode1WriteData.U_Type.ToString();
            // CompHi and CompLo follow the same sign rule as ScaleZero.
            if (Mode.Mode1WriteData.CompHi >= 0)
            {
                m_SendData = m_SendData + "+";
            }
            m_SendData = m_SendData +
            Mode.Mode1WriteData.CompHi.ToString("D4");

            if (Mode.Mode1WriteData.CompLo >= 0)
            {
                m_SendData = m_SendData + "+";
            }
            // The remaining settings are single characters or zero-padded numbers two, three or
            // four digits wide, as their format strings show, and they must stay in this order for
            // the receiver.
            m_SendData = m_SendData +
            Mode.Mode1WriteData.CompLo.ToString("D4") +
            Mode.Mode1WriteData.CompDirHi.ToString() +
            Mode.Mode1WriteData.CompHystHi.ToString("D4") +
            Mode.Mode1WriteData.CompOutHi.ToString() +
            Mode.Mode1WriteData.CompDirLo.ToString() +
            Mode.Mode1WriteData.CompHystLo.ToString("D4") +
            Mode.Mode1WriteData.CompOutLo.ToString() +
            Mode.Mode1WriteData.CompOutGo.ToString() +
            Mode.Mode1WriteData.CompDelay.ToString() +
            Mode.Mode1WriteData.CompDelayTime.ToString("D4") +
            Mode.Mode1WriteData.CompOut.ToString() +
            Mode.Mode1WriteData.Blink.ToString() +
            Mode.Mode1WriteData.ForcedZero.ToString() +
            Mode.Mode1WriteData.LowCutRate.ToString("D2") +
            Mode.Mode1WriteData.SamplingRate.ToString("D2") +
            Mode.Mode1WriteData.DisplayRate.ToString("D2") +
            Mode.Mode1WriteData.ZeroSuppression.ToString() +
            Mode.Mode1WriteData.FixNumberDigits.ToString() +
            Mode.Mode1WriteData.Protect.ToString() +
            Mode.Mode1WriteData.AnalogOut.ToString() +
            Mode.Mode1WriteData.AnalogCA.ToString() +
            Mode.Mode1WriteData.MoveAverage.ToString("D3") +
            Mode.Mode1WriteData.OutputTiming.ToString() +
            Mode.Mode1WriteData.LogExec.ToString() +
            Mode.Mode1WriteData.LogType.ToString();

            m_SendData = m_SendData +
            Mode.Mode1WriteData.Mode3Decimalpoint.ToString();

            // The Mode3 scale fields follow the same sign rules as ScaleZero and ScaleMinus above.
            if (Mode.Mode1WriteData.Mode3ScaleZero >= 0)
            {
                m_SendData = m_SendData + "+";
            }
            m_SendData = m_SendData +
            Mode.Mode1WriteData.Mode3ScaleZero.ToString("D4");
            m_SendData = m_SendData + Mode.Mode1WriteData.Mode3ScaleFull.ToString("D4");

            if (Mode.Mode1WriteData.Mode3ScaleMinus > 0)
            {
                m_SendData = m_SendData + "+";
            }
            else if (Mode.Mode1WriteData.Mode3ScaleMinus == 0)
            {
                m_SendData = m_SendData + "-";
            }

            m_SendData = m_SendData +
            Mode.Mode1WriteData.Mode3ScaleMinus.ToString("D4") +
            Mode.Mode1WriteData.Mode3SelctCompoundGauge.ToString();

            // Only after the payload is complete is it hex-encoded with StrToAsc and wrapped in
            // the usual header, so each payload character becomes two hex characters in the frame.
            m_SendData = ID + cmd + strCount + OP + strCount + m_SendCmd +
            StrToAsc(m_SendData, m_SendData.Length) +
            fin;

            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }


        /// <summary>
        /// Turns the first len characters of data into hex text, one ASCII byte at a time, so 12
        /// becomes 3132. If len exceeds the byte count, the indexing throws.
        /// </summary>
        public string StrToAsc(string data, int len)
        {
            byte[] bytes;
            string strTemp = "";
            bytes = System.Text.Encoding.ASCII.GetBytes(data);
            for (int i = 0; i < len; i++)
            {
                strTemp = strTemp + bytes[i].ToString("X");
            }
            return strTemp;
        }




        /// <summary>
        /// SD指令電文作成（時刻設定用）
        /// </summary>
        /// <returns></returns>
        public string MadeSD(string id)
        {
            //SN（シリアル番号）
            string strCount = COUNT.ToString("X2");
            ID = id;

            COUNT++;
            if (COUNT == 0x100)
            {
                COUNT = 0;
            }

            //指令及び固定
            m_SendCmd = CMD_SD;
            // The timestamp is sent as 14 ASCII digits from year to second, which StrToAsc turns
            // into 28 hex characters.
            m_SendData = ID + cmd + strCount + OP + strCount + m_SendCmd + StrToAsc(Mode.dtDateTime.ToString("yyyyMMddHHmmss"), 14) + fin;


            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }

        /// <summary>
        /// GL指令電文作成（データログ取得START用）
        /// </summary>
        /// <returns></returns>
        public string MadeGL(string id)
        {

            //SN（シリアル番号）
            string strCount = COUNT.ToString("X2");
            // Unlike the other builders, this one hex-encodes the ID. ID keeps this encoded form
            // until the next builder call, including for any ResponseConfirmation check.
            ID = StrToAsc(id, id.Length);
            COUNT++;
            if (COUNT == 0x100)
            {
                COUNT = 0;
            }

            //指令及び固定
            m_SendCmd = CMD_GL;
            // GL frames start with a fixed prefix in place of ID and cmd, and end with a fixed
            // two-byte tail whose last byte equals fin. MadeGLEND differs only in that tail and in
            // taking the ID unencoded.
            m_SendData = "78A0" + strCount + OP + strCount + m_SendCmd + ID + "315C";

            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }

        /// <summary>
        /// GL指令電文作成（データログ取得END用）
        /// </summary>
        /// <returns></returns>
        public string MadeGLEND(string id)
        {

            //SN（シリアル番号）
            string strCount = COUNT.ToString("X2");
            ID = id;
            COUNT++;
            if (COUNT == 0x100)
            {
                COUNT = 0;
            }

            //指令及び固定
            m_SendCmd = CMD_GL;
            m_SendData = "78A0" + strCount + OP + strCount + m_SendCmd + ID + "305C";

            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }

        /// <summary>
        /// DL指令電文作成（データログ消去用）
        /// </summary>
        /// <returns></returns>
        public string MadeDL(string id)
        {

            //SN（シリアル番号）
            string strCount = COUNT.ToString("X2");
            ID = id;
            COUNT++;
            if (COUNT == 0x100)
            {
                COUNT = 0;
            }

            //指令及び固定
            m_SendCmd = CMD_DL;
            // Same frame shape as MadeR1 but with the DL code; the reply is checked by
            // ResponseConfirmation under LogClaer.
            m_SendData = ID + cmd + strCount + OP + strCount + m_SendCmd + fin;


            //BCCを作成して送信データに追加
            string strBcc = MadeSndBCC(m_SendData);
            m_SendData = m_SendData + strBcc;

            return m_SendData;
        }



        //////////////////////////////////////////////
        ///                                        ///
        ///   受信
        //////////////////////////////////////////////
        ///

        /// <summary>
        /// 受信データ処理
        /// </summary>
        /// <param name="rcvCmdData">受信データ</param>
        public bool RevCommandJob(string rcvCmdData, double collectionCycle)
        {

            bool flag = false;


            try
            {


                // Dispatch uses the mode set by CmdMode, so the mode has to be switched before the
                // matching reply is passed in.
                switch (m_enumCmdModeNo)
                {

                    case CmdModeNo.Meas:        // 計測
                        flag = AddMeasData(rcvCmdData, collectionCycle);
                        break;


                    case CmdModeNo.SettingStart:  // 指令計測・設定切替　計測→設定
                        // Both directions of the measure/setting switch check for the same CM
                        // acknowledgement. In SettingStart mode, ResponseConfirmation also skips
                        // logging when the reply's ID does not match.
                        flag = ResponseConfirmation(CMD_CM, rcvCmdData);
                        break;

                    case CmdModeNo.SettingEnd:     // 指令計測・設定切替　設定→計測
                        flag = ResponseConfirmation(CMD_CM, rcvCmdData);
                        break;

                    case CmdModeNo.ReadMode1:  // 設定データ１　読み出し
                        flag = Mode1Get(rcvCmdData);
                        break;

                    case CmdModeNo.WriteMode1:  // 設定データ１　送信
                        flag = ResponseConfirmation(CMD_W1, rcvCmdData);
                        break;

                    case CmdModeNo.AdjTime:  // 時刻設定
                        flag = ResponseConfirmation(CMD_SD, rcvCmdData);
                        break;

                    // LogGet and LogGet2 both parse with AddLogData, so the same header and record
                    // handling applies to both.
                    case CmdModeNo.LogGet:   // データログ取得 ( ログor ミリ秒ログ)
                        flag = AddLogData(rcvCmdData);
                        break;

                    case CmdModeNo.LogClaer:     // データログ消去
                        flag = ResponseConfirmation(CMD_DL, rcvCmdData);
                        break;
                    case CmdModeNo.DeviceSet:     // 呼出コード・RFデータ取得
                        flag = DevicedataGet(rcvCmdData);
                        break;

                    case CmdModeNo.None:
                        // In None mode, any reply except the NAK character as a one-character
                        // string counts as success.
                        if (rcvCmdData != Const.CODE_NAK.ToString())
                            flag = true;
                        break;




                    case CmdModeNo.LogGet2:   // データログ取得 ( ログor ミリ秒ログ)
                        flag = AddLogData(rcvCmdData);
                        break;
                }
            }
            catch (Exception E)
            {
                // Exceptions are written to the console and the method returns false; the parsers
                // below catch their own errors as well.
                Console.WriteLine("ERROR(RevCommandJob):" + E.Message + ", " + E.Source + ", " + E.TargetSite);
            }
            return flag;
        }


        /// <summary>
        /// 送信データのBCC作成（データ内容のチェックサム作成）
        /// </summary>
        /// <param name="cmdData">送信指令（SumコードPからは除く）</param>
        /// <returns>送信データ</returns>
        private string MadeSndBCC(string sndCmdData)
        {
            // Works out a one-byte checksum over a frame held as hex text, so that all bytes plus
            // the checksum add up to a multiple of 256.
            int intCmdDataLen = sndCmdData.Length;    //指令データの個数
            int intTotal = 0;       //加算した値
            string strBccData = "00";  //戻り値用文字列


            // Negating the sum leaves, in its low byte, the value that brings the byte total to
            // zero modulo 256. For DB F3 70 the sum is 0x23E; -0x23E prints in hex as FFFFFDC2,
            // and the last two characters give C2, since 0x23E plus 0xC2 is 0x300.
            try
            {

                //文字列を上２けたを抜き出して2文字の配列に格納し、加算
                for (int i = 0; i < intCmdDataLen; i = i + BCC_DATA_LEN)
                {

                    // Each pair of characters is read as one hex byte and added. With an
                    // odd-length frame the last Substring throws, and the catch returns the
                    // initial 00.
                    intTotal = intTotal + Convert.ToInt32(sndCmdData.Substring(i, BCC_DATA_LEN), 16);

                }

                //オール０計算
                intTotal = intTotal * -1;

                //文字列に変換

                strBccData = intTotal.ToString("X");


                //下二桁取得
                strBccData = strBccData.Substring(strBccData.Length - 2, 2);
            }
            catch (Exception E)
            {
                Console.WriteLine("ERROR(MadeBCC):" + E.Message + ", " + E.Source + ", " + E.TargetSite);
            }
            return strBccData;

        }





        /// <summary>
        /// Parses one measurement reply, finds the channel whose ID matches the reply's first byte,
        /// updates that channel's statistics and stores the reading through StructMeasData. Returns
        /// true only when a channel matched and the work finished without an exception.
        /// </summary>
        private bool AddMeasData(string measCmdData, double collectionCycle)
        {
            bool flg = false;
            int chcnt = 0;
            int kanrinum;
            int sn=0;
            int unitid;
            int counter=0;
            int sCnt=0;
            double measdata;               //データ格納
            double ave;                // 平均値
            double max;                 // 最大値
            double min;                 // 最小値

            string unitname;
            string battvlt;
            DateTime dtTime;
            int i;
            bool check = false;
            string str="";

            try
            {
                // Def.m_flg marks a new run. The file counters and the type 0 folder flag are
                // reset once, so the next row of either CSV type opens file number 1, and type 0
                // also gets a new folder.
                if(Def.m_flg)
                {
                    csv_cnt = 0;
                    csv_No = 0;
                    csv0_cnt = 0;
                    csv0_No = 0;
                    csv0_fold = false;
                    Def.m_flg = false;
                }


                // The first byte, read from two hex characters, is the sender number that is
                // matched against Def.g_chan_id_list below. The byte at characters 22 to 23 is
                // kept as sn.
                kanrinum = Convert.ToInt32(measCmdData.Substring(00, 2), 16);  //原本番号
                sn = Convert.ToInt32(measCmdData.Substring(22, 2), 16);
                

                // Searches even offsets below 40 for a 30 byte followed by the 2D or 2B byte that
                // the sign test below examines; i stops at the 30 byte.
                for (i = 0; i < 40;)        //ヘッダー　前情報 4~　B,D
                {
                    if ((measCmdData.Substring(i, 4) == "302D") || measCmdData.Substring(i, 4) == "302B")
                    {
                        break;
                    }
                    else
                    {
                        i = i + 2;
                    }

                }

                // If the marker is not found in the first 40 characters, the frame is treated as
                // not being a measurement and false is returned without touching any channel.
                if(i>=40)
                {
                    return false;
                }


                // i now points at the sign byte; 2D gives a minus and anything else a plus.
                i = i + 2;      //+-判別 6~

                if (measCmdData.Substring(i, 2) == "2D")

                {
                    str = "-";
                }
                else
                {
                    str = "+";
                }
                // The unit counter is the byte just before the 30 byte, which is four characters
                // before the sign.
                unitid = Convert.ToInt32(measCmdData.Substring(i - 4, 2), 16);    // ユニットid ROMの対応する場所を格納する
                i = i + 2;      // データ部分 8~
                // Reads up to five bytes. A byte of 0x30 or more adds its second hex character,
                // which is the digit itself, and 2E adds a decimal point. For 31 32 2E 33 34 the
                // text becomes +12.34.
                for (; i < 80; i += 2)     // 数値を抜き出して文字列に格納
                {
                    if (Convert.ToInt32(measCmdData.Substring(i, 2), 16) >= 0x30)
                    {
                        str = str + measCmdData.Substring(i + 1, 1);
                    }
                    else if (measCmdData.Substring(i, 2) == "2E")
                    {
                        str = str + ".";
                    }
                    sCnt++;
                    if (sCnt == 5)
                    {
                        break;
                    }
                }
                // Skips the sign and parses exactly five characters, point included, then applies
                // the sign, giving 12.34 or -12.34.
                measdata = double.Parse(str.Substring(1, 5));
                if (str.Substring(0, 1) == "-")
                {
                    measdata = -measdata;

                }

                // The byte right after the last value byte is the unit code, converted to a
                // character for Def.GetUnitName.
                i = i + 2;     // 単位の最初のデータtにいどう
                unitname = Def.GetUnitName((char)Convert.ToInt32(measCmdData.Substring(i, 2), 16)) ;
                // The battery field starts three bytes after the unit byte.
                i = i + 6;      // バッテリ部分までインデックスを進める

                // A leading 2D means no voltage and gives --. Otherwise the second characters of
                // the first, second and fourth bytes are joined, so 32 34 2E 30 gives 240, which
                // the next step divides by 10 to get 24.0.
                battvlt = measCmdData.Substring(i, 2) == "2D" ? "--" : measCmdData.Substring(i + 1, 1) + measCmdData.Substring(i + 3, 1) + measCmdData.Substring(i + 7, 1);    // "--.-"は電圧なし
                if (battvlt != "--")
                {
                    battvlt = (double.Parse(battvlt) / 10).ToString("F1");
                    // A parsed voltage of 0.0 is recorded as 24.0.
                    if (battvlt == "0.0" ) battvlt = "24.0";
                }
                dtTime = System.DateTime.Now;

                // The channel lookup runs over indexes 0 to g_maxChannel inclusive and leaves
                // chcnt at the matching index. With no match, check stays false and the reading is
                // not stored.
                while (chcnt < (Def.g_maxChannel + 1))
                {
                    if (kanrinum == Def.g_chan_id_list[chcnt])
                    {
                        check = true;
                        break;
                    }
                    else chcnt++;
                }
                if (check)
                {
                // The per-channel averaging count rises by one per reading up to g_ave_max. Once
                // it reaches that value, AveDataAdd gets 0 on every later reading, because ave_cnt
                // is not reset here.
                if (ave_cnt[chcnt] >= Def.g_ave_max) counter = 0;
                else counter = ++ave_cnt[chcnt];
                ave=StructAveData.AveDataAdd(chcnt, measdata, counter);
                

                //ユニット別の設定情報を読み込む
                max = Common.Data.StructMeasData.MaxVal[chcnt];
                // The extremes are read before the new value is compared. Unless the channel's
                // unit menu is fixed, the received unit name is then stored as the menu unit;
                // otherwise the menu unit replaces the received one in everything recorded below.
                min = Common.Data.StructMeasData.MinVal[chcnt];

                //データ取得直後から単位表示するようにした。
                //自動以外の場合、自動にチェックが入っている時
                if (Def.g_AutoTaniChecked[chcnt] || (Def.g_strMenuTani[chcnt] == "自動")) Def.g_strMenuTani[chcnt] = unitname;
                else unitname = Def.g_strMenuTani[chcnt];

                //機器からデータがおくられてきた場合
                if (measdata > max)
                {
                    //新しい最大値 
                    max = measdata;
                    // New extremes are written straight back to the shared arrays, so they carry
                    // over to the channel's later readings.
                    Common.Data.StructMeasData.MaxVal[chcnt] = max;
                }

                if (measdata < min)
                {
                    //新しい最小値
                    min = measdata;
                    Common.Data.StructMeasData.MinVal[chcnt] = measdata;
                }


                // CSV type 0 uses the device counter to place each reading as current, past or
                // future for the per-tick rows of AddCsvRow. Type 1 stores every reading as
                // current and writes its own CSV line.
                if (Def.g_Csv_type == 0)
                {
                    //CSVタイプ0の場合(従来方式)

                    //１件目の場合
                    if (Def.rcv_flg[chcnt] == false)
                    {
                        // The first reading of a channel uses its own value as both maximum and
                        // minimum, with a drop of 1, and seeds the expected counter from the unit
                        // counter.
                        Def.rcv_flg[chcnt] = true;
                        StructMeasData.addNow(chcnt, sn, measdata, ave, unitname, battvlt, dtTime, measdata, measdata, 1);
                        StructMeasData.idealcount[chcnt] = unitid;


                    }
                    else
                    {

                        //データ欠落数をカウント
                        drop = unitid - rcv_cnt[chcnt];
                        // drop is the counter step since the previous reading. A step above 1
                        // means readings were skipped, so the expected counter moves ahead by the
                        // number skipped. For example, with an expected counter of 6, a previous
                        // counter of 5 and a new counter of 8, drop is 3, the expected counter
                        // becomes 8 and the reading goes to addNow.
                        if (drop > 1)
                        {

                            StructMeasData.idealcount[chcnt] += (drop - 1);
                        }


                        // The five branches cover every difference between the unit counter and
                        // the expected counter: equal, one behind, one ahead, or further apart.
                        if (StructMeasData.idealcount[chcnt] == unitid)//時間的に現在データの場合
                        {
                            StructMeasData.addNow(chcnt, sn, measdata, ave, unitname, battvlt, dtTime, max, min, drop);

                        }
                        else if ((StructMeasData.idealcount[chcnt] - 1) == unitid)//1カウント前の抜けを補完した場合
                        {
                            // One below the expected counter: the reading fills the gap just
                            // behind and goes to addPast.
                            StructMeasData.addPast(chcnt, sn, measdata, ave, unitname, battvlt, dtTime, max, min, drop);

                        }
                        else if ((StructMeasData.idealcount[chcnt] + 1) == unitid)//1カウント未来に抜けを発見した場合
                        {
                            // One above the expected counter: the reading arrived ahead and goes
                            // to addFuture, which takes no maximum or minimum.
                            StructMeasData.addFuture(chcnt, sn, measdata, ave, unitname, battvlt, dtTime, drop);

                        }
                        else if (((unitid - StructMeasData.idealcount[chcnt]) > 1) || ((unitid - StructMeasData.idealcount[chcnt]) < -1))//抜けのデータに対する補完を全て行った場合。もしくは、有り得ない程離れた数値が入った場合
                        {
                            // More than one away in either direction: the reading is stored as
                            // current, the expected counter is resynchronized to it, and
                            // idealcountReset is raised.
                            StructMeasData.addNow(chcnt, sn, measdata, ave, unitname, battvlt, dtTime, max, min, drop);
                            StructMeasData.idealcount[chcnt] = unitid;
                            idealcountReset = 1;
                        }

                    }


                }
                else
                {


                    //CSVタイプ1の場合(全データCSV書き出し方式)

                    //１件目の場合
                    if (Def.rcv_flg[chcnt] == false)
                    {
                        Def.rcv_flg[chcnt] = true;
                        // The first type 1 reading also seeds the maximum and minimum with its own
                        // value.
                        StructMeasData.addNow(chcnt, sn, measdata, ave, unitname, battvlt, dtTime, measdata, measdata, 1);

                    }
                    else
                    {
                        StructMeasData.addNow(chcnt, sn, measdata, ave, unitname, battvlt, dtTime, max, min, drop);

                    }

                    // SetValue runs before the save check, so any conversion it applies is stored
                    // in StructMeasData even when CSV saving is off.
                    string chklimit = SetValue(chcnt);

                    if (Def.g_csv_save == 1)
                    {
                        // A new file is opened when csv_cnt becomes 1, and csv_cnt returns to 0 at
                        // g_RecordMax. With g_RecordMax at 1000, rows 1 to 1000 go to file 1 and
                        // the 1001st reading opens file 2.
                        csv_cnt++;                          // CSV書き出しカウンターを１プラス。１または、書き出し時間になったら(指定データ数になったら）ファイル書き出しを行う
                        if (csv_cnt == 1)
                        {
                            csv_No = csv_No + 1;
                            l_strFileName = CreateCsvFile(csv_No, ref l_strFolderName, ref create_fold);
                        }




                            //データを連記
                            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                            // Registering the code pages provider makes Shift-JIS available. The
                            // file is opened in append mode and closed again for every reading.
                            using (StreamWriter writer = new StreamWriter(l_strFileName, true, Encoding.GetEncoding("Shift-JIS")))
                            {
                                // Row layout: ID with the sender number, receive time, raw value,
                                // unit, battery, serial number and the status from SetValue.
                                writer.WriteLine("ID" + kanrinum.ToString() + "," + dtTime +"," + measdata.ToString() + "," + unitname + "," + battvlt + "," + sn.ToString() + "," + chklimit);


                            } // StreamWriter を閉じる

                            if (csv_cnt == Def.g_RecordMax) csv_cnt = 0;


                    } 






                }

                // Stored for both CSV types so that the next type 0 reading on this channel can
                // work out drop.
                rcv_cnt[chcnt] = unitid;       //カウンター格納

                flg = true;

                }
                else flg = false;


            
            /////////////////////////
            }
            catch (Exception e)
            {
                // An out-of-memory HResult sets Data.MeasDataLimitCount. Every exception is
                // written to the console and the method returns false.
                if (e.HResult == Data.E_OUTOFMEMORY)
                {
                    Data.MeasDataLimitCount = true;
                }
                Console.WriteLine("ERROR(AddMeasData):" + e.Message + ", " + e.Source + ", " + e.TargetSite);
            }        //      エラー時のカウント

            return flg;         //正常時のカウント
        }

        /// <summary>
        /// Returns the status code for a channel, based on either the raw value or the average as
        /// chosen by Def.g_ave_disp.
        /// </summary>
        private string SetValue(int ch)
        {
            double dsp;

            // With a coefficient of 1, both offsets at 0 and no decimal limit (-1), the stored
            // value is used as it is. Otherwise it is converted, and the converted value replaces
            // the stored one before the limit check.
            if (Def.g_sglKeisuVal[ch] == 1.0 & Def.g_sglOff1Val[ch] == 0.0 & Def.g_sglOff2Val[ch] == 0.0 & Def.g_intDispPoint[ch] == -1)
            {
                if (Def.g_ave_disp == 0)
                {

                    dsp = StructMeasData.MeasData[ch];
                }
                else
                {
                    dsp = StructMeasData.Ave[ch];
                }
            }
            else
            {
                if (Def.g_ave_disp == 0)
                {
                    StructMeasData.MeasData[ch] = ConvertValue(ch, StructMeasData.MeasData[ch]);
                    dsp = StructMeasData.MeasData[ch];
                }
                else
                {
                    StructMeasData.Ave[ch] = ConvertValue(ch, StructMeasData.Ave[ch]);
                    dsp = StructMeasData.Ave[ch];
                }
            }

            return CheckLimit(ch, dsp);
        }

        /// <summary>
        /// 係数・オフセット・小数制限による換算
        /// </summary>
        public static double ConvertValue(int ch, double value)
        {
            // Computes (value + offset1) * coefficient + offset2 in decimal and converts the
            // result back to double. For a value of 10, offset1 of 2, coefficient of 0.5 and
            // offset2 of 1, the result is 7.
            value = (double)((decimal)(value + Def.g_sglOff1Val[ch]) * (decimal)Def.g_sglKeisuVal[ch] + (decimal)Def.g_sglOff2Val[ch]);
            // A decimal limit other than -1 rounds half away from zero, so 1.25 at one place
            // becomes 1.3.
            if (Def.g_intDispPoint[ch] != -1) value = Math.Round(value, Def.g_intDispPoint[ch], MidpointRounding.AwayFromZero);
            return value;
        }

        /// <summary>
        /// エラーステータス（1:上限 2:下限 3:低電圧 4:感度不足、なければ0）
        /// </summary>
        public static string CheckLimit(int ch, double dsp)
        {
            // The upper and lower checks apply only when enabled with 1. The checks run in order
            // and each match overwrites the status, so the later one wins: an upper-limit breach
            // with low battery reports 3, and a high radio level reports 4 over all the others.
            string ChkLmt = "0";

            //計測データが上限値を超えていたか
            if (Def.g_chkUpperLimit[ch] == 1 && Def.g_sglUpperLimit[ch] < dsp)
            {
                ChkLmt = "1";
            }

            //計測データが下限値を超えていたか
            if (Def.g_chkLowerLimit[ch] ==1 && dsp < Def.g_sglLowerLimit[ch])
            {
                ChkLmt = "2";
            }

            //バッテリ電圧が警告値より小さかったか
            if (Common.Data.StructMeasData.Battery[ch] != "--" && float.Parse(Common.Data.StructMeasData.Battery[ch]) < Def.g_sglBattLevelLimit[ch])
            {
                // Battery text of -- means no voltage and is skipped; any other text is parsed as
                // a number and compared with the channel's warning level.
                ChkLmt = "3";
            }

            //電波感度が警告値よりおおきかったか
            if (Def.g_sglRFlevelLimit < StructMeasData.rfLevel[ch])
            {
                // The radio level is compared against one limit shared by all channels; a level
                // above it gives 4.
                ChkLmt = "4";
            }

            return ChkLmt;

        }


        /// <summary>
        /// CSVタイプ0の書き出し　表示タイマー1回分を1行に（データの来なかったchは空欄）
        /// </summary>
        public static void AddCsvRow()
        {
            // Builds four groups of cells — values, battery, radio level and status — with one
            // cell per channel in each group.
            string data = "", batt = "", level = "", err = "";
            bool rcv = false;

            // Every channel adds a comma to each group even when it has no data, so the columns
            // line up with CreateHeader's four channel lists. A channel is filled only if it has
            // received data before and StructMeasData.rcv_now is set.
            for (int ch = 0; ch <= Def.g_maxChannel; ch++)
            {
                if (Def.rcv_flg[ch] && StructMeasData.rcv_now[ch])
                {
                    rcv = true;
                    // The converted value is worked out here without writing it back into
                    // StructMeasData.
                    double dsp = ConvertValue(ch, Def.g_ave_disp == 0 ? StructMeasData.MeasData[ch] : StructMeasData.Ave[ch]);
                    string chklimit = CheckLimit(ch, dsp);
                    // If the drop count minus one reaches g_intDropCnt, the status is overridden
                    // with 5. With g_intDropCnt at 3, a dropcount of 4 gives 5.
                    if (StructMeasData.dropcount[ch] - 1 >= Def.g_intDropCnt) chklimit = "5";    // 連続欠落数が検出回数以上
                    data += dsp.ToString();
                    batt += StructMeasData.Battery[ch];
                    level += StructMeasData.rfLevel[ch].ToString();
                    err += chklimit;
                }
                data += ",";
                batt += ",";
                level += ",";
                err += ",";
            }
            // If no channel had data, no row is written and no counter changes.
            if (!rcv) return;

            // Same rotation as type 1: a new file opens when csv0_cnt becomes 1, and the counter
            // resets at g_RecordMax. The row number written is csv0_cnt, so it restarts at 1 in
            // each file.
            csv0_cnt++;
            if (csv0_cnt == 1)
            {
                csv0_No++;
                csv0_FileName = CreateCsvFile(csv0_No, ref csv0_FolderName, ref csv0_fold);
            }
            using (StreamWriter writer = new StreamWriter(csv0_FileName, true, Encoding.GetEncoding("Shift-JIS")))
            {
                // Row layout: row number, current time, then the four groups, each of which
                // already ends in a comma.
                writer.WriteLine(csv0_cnt.ToString() + "," + DateTime.Now + "," + data + batt + level + err);
            }
            if (csv0_cnt == Def.g_RecordMax) csv0_cnt = 0;
        }

        /// <summary>
        /// 計測CSVファイルの作成（フォルダ・ファイル名は計測開始日時と通し番号）とヘッダー書き込み
        /// </summary>
        private static string CreateCsvFile(int no, ref string folderName, ref bool created)
        {
            // Returns the path of a new CSV file with its header already written. The folder is
            // created only while created is false; the caller's flag is then set so later files
            // share that folder.
            string str, str2 = "";

            // The date and time parts are joined without zero padding, so the stamp has no fixed
            // width.
            str = Def.DateNow.Year.ToString() +
            Def.DateNow.Month.ToString() +
            Def.DateNow.Day.ToString();
            str = str + "-" +
            Def.DateNow.Hour.ToString() +
            Def.DateNow.Minute.ToString() +
            Def.DateNow.Second.ToString();
            // The file number ends the stamp, which keeps file names distinct within a folder; the
            // folder name keeps the stamp of the file that created it.
            str = str + "-" + no.ToString();
            // str2 is the last path segment of the save path and becomes the file name prefix; if
            // the path has no backslash, it stays empty.
            int index2 = Def.g_strSaveDirPath.LastIndexOf(@"\");
            if (index2 >= 0) str2 = Def.g_strSaveDirPath.Substring(index2 + 1);

            if (created == false)
            {
                folderName = Def.g_strSaveDirPath + "-" + str;
                Directory.CreateDirectory(folderName);
                created = true;
            }

            // File name: prefix, a dash with spaces around it, the stamp and .CSV.
            string fileName = folderName + @"\" + str2 + " - " + str + ".CSV";
            CreateHeader(fileName);
            return fileName;
        }

        /// <summary>
        /// Writes the run settings, the status legend and the column lines that match the CSV type
        /// in use.
        /// </summary>
        private static void CreateHeader(string filename)
        {
            string id;
            string id2;
            string id3;
            string id4;
            string id5;

            id = "";
            id2 = "";
            id3 = "";
            id4 = "";
            id5 = "";


            // Builds one column name per channel for each group, from ch1 upward, plus the unit
            // labels kPa, V, LQI and err.
            for (int i = 0; i < Def.g_maxChannel + 1; i++)
            {
               id = id + "ch" + (i + 1).ToString() + ",";
                id2 = id2 + "kPa,";
                id3 = id3 + "V,";
                id4 = id4 + "LQI,";
                id5 = id5 + "err,";
            }
        
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            // The file is opened in append mode, so the header follows anything already in the
            // file.
            using (StreamWriter writer = new StreamWriter(filename, true, Encoding.GetEncoding("Shift-JIS")))
            {
                writer.WriteLine("計測開始時間," + Def.startTime);
                writer.WriteLine("ch数," + (Def.g_maxChannel + 1).ToString());
                writer.WriteLine("電波警告," + Def.g_sglRFlevelLimit.ToString() );
                writer.WriteLine("データ連続欠落検出," + Def.g_intDropCnt.ToString());
                writer.WriteLine("エラーステータス");
                writer.WriteLine("上限オーバー,1");
                writer.WriteLine("下限オーバー,2");
                writer.WriteLine("低電圧,3");
                writer.WriteLine("感度不足,4");
                writer.WriteLine("データ落ち,5");


                // Type 1 gets one column line matching its per-reading rows. Type 0 gets a blank
                // line, then the channel names repeated for the four groups after two empty cells,
                // then the unit line starting with No and the time column.
                if (Def.g_Csv_type == 1)
                {
                    writer.WriteLine("装置番号,日時,データ,単位,V,LQI,err");
                }
                else
                {
                    writer.WriteLine("");
                    writer.WriteLine(",," + id + id + id + id);
                    writer.WriteLine("No,日時," + id2 + id3 + id4 + id5);
                }



            } // StreamWriter を閉じる

        }



        /// <summary>
        /// Writes the log file's start time, sampling code and column names from StructLogData,
        /// which AddLogData fills from the header frame before calling this.
        /// </summary>
        private void CreateLogHeader(string filename)
        {
            // ヘッダーの作成


            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
            using (StreamWriter writer = new StreamWriter(filename, true, Encoding.GetEncoding("Shift-JIS")))
            {
                writer.WriteLine("計測開始時間," + Common.Data.StructLogData.MeasTime);
                writer.WriteLine("サンプリング," + Common.Data.StructLogData.Sampling);
                writer.WriteLine("データ番号,日時,データ,単位,V");

            } // StreamWriter を閉じる

        }

        /// <summary>
        /// Advances measTime by the interval given in each case comment. Codes without a case, such
        /// as 0 or 1, leave it unchanged, so consecutive records share a timestamp.
        /// </summary>
        private void AddLogTime()
        {

            switch (Common.Data.StructLogData.Sampling)
            {
                case 2:        //100ms
                    measTime = measTime.AddMilliseconds(100);
                    break;
                case 3:         // 200ms;
                    measTime = measTime.AddMilliseconds(200);
                    break;
                case 4:         // 500ms
                    measTime = measTime.AddMilliseconds(500);
                    break;
                case 5:         // 1s
                    measTime = measTime.AddMilliseconds(1000);
                    break;
                case 6:         // 2s
                    measTime = measTime.AddMilliseconds(2000);
                    break;
                case 7:         // 5s
                    measTime = measTime.AddMilliseconds(5000);
                    break;
                case 8:         // 10s
                    measTime = measTime.AddSeconds(10);
                    break;
                case 9:         // 20s
                    measTime = measTime.AddSeconds(20);
                    break;
                case 10:         // 30s
                    measTime = measTime.AddSeconds(30);
                    break;
                case 11:         // 1m
                    measTime = measTime.AddSeconds(60);
                    break;
                case 12:         // 3m
                    measTime = measTime.AddSeconds(180);
                    break;
                case 13:         // 5m
                    measTime = measTime.AddSeconds(300);
                    break;
                case 14:         // 10m
                    measTime = measTime.AddSeconds(600);
                    break;
                case 15:         // 30m
                    measTime = measTime.AddSeconds(1800);
                    break;
                case 16:         // 60m
                    measTime = measTime.AddSeconds(3600);
                    break;



                default:
                    break;
            }

        }




        /// <summary>
        /// Handles log transfer replies. A lone ACK returns true, a lone NAK is logged and returns
        /// false, and every other frame returns false after it is processed. While Def.log_cnt is 0
        /// the header is expected; after that, frames carry records.
        /// </summary>
        private bool AddLogData(string rcvCmdData)
        {
            bool flg = false;
            string measstr = "";        //データ抽出用
            double measdata;               //データ格納
            string unitname;
            string status;
            int i, j;
            string str = "", str2 = "", str3, str4;

            try
            {
                if (rcvCmdData.Length == 1)
                {
                    if (rcvCmdData[0] == Const.CODE_ACK)
                    {
                        return true;
                    }
                    else if (rcvCmdData[0] == Const.CODE_NAK)
                    {
                        Common.Log.Write("ERROR:NAK Error, CMD_No:" + m_enumCmdModeNo.ToString());
                        return false;
                    }
                }
                // A log_cnt of 0 means no header has been seen yet; a frame that is not a header
                // in this state is ignored.
                if (Common.Def.log_cnt == 0)
                {
                    // The byte at character 40 gives the frame kind: 35 for the header and 36 for
                    // records, as the comments state.
                    if (rcvCmdData.Substring(40, 2) == "35")     // ヘッダー
                    {

                        // ヘッダー取得　計測時刻　　　
                        create_fold = false;
                         // create_fold is cleared just before the check below, so every header
                         // starts a new folder stamped with the current time.
                         Def.DateNow  = System.DateTime.Now;

                        // The start time is six ASCII fields — a four-digit year, then two digits
                        // each for month through second — each hex-encoded. They are decoded with
                        // AscToStr and parsed as yyyyMMddHHmmss.
                        str4 = AscToStr((rcvCmdData.Substring(42, 8)), 8) +
                        AscToStr((rcvCmdData.Substring(50, 4)), 4) +
                        AscToStr((rcvCmdData.Substring(54, 4)), 4) +
                        AscToStr((rcvCmdData.Substring(58, 4)), 4) +
                        AscToStr((rcvCmdData.Substring(62, 4)), 4) +
                        AscToStr((rcvCmdData.Substring(66, 4)), 4);
                        Common.Data.StructLogData.MeasTime = DateTime.ParseExact(str4, "yyyyMMddHHmmss", null);


                        // The sampling code is two ASCII digits; AddLogTime and the row format
                        // below both depend on it.
                        Common.Data.StructLogData.Sampling = int.Parse(AscToStr((rcvCmdData.Substring(70, 4)), 4));

                        //ファイル名修正
                        Def.log_cnt++;
                        

                        // The stamp is built like CreateCsvFile's, but with csv_No, which this
                        // method does not change, and with the log save path.
                        str = Def.DateNow.Year.ToString() +
                        Def.DateNow.Month.ToString() +
                        Def.DateNow.Day.ToString();
                        str = str + "-" +
                        Def.DateNow.Hour.ToString() +
                        Def.DateNow.Minute.ToString() +
                        Def.DateNow.Second.ToString();
                        str = str + "-" + csv_No.ToString();

                        int index2 = Def.LogDirPath.LastIndexOf(@"\");
                        if (index2 >= 0) str2 = Def.LogDirPath.Substring(index2 + 1);

                        str3 = Def.LogDirPath + "-" + str;

                        if (create_fold == false)
                        {
                            l_strFolderName = str3;
                            Directory.CreateDirectory(l_strFolderName);
                            create_fold = true;
                        }

                        // The log file is named prefix, dash, stamp and .CSV inside the new
                        // folder.
                        l_strFileName=l_strFolderName + @"\" + str2 + " - " + str;
                        l_strFileName = l_strFileName + ".CSV";


                        str=l_strFileName;
                        //csv_headder作成
                        CreateLogHeader(str);

                        // Record timestamps start at the logged start time. Log_cmp on the Com
                        // object is cleared after the header and again after each record.
                        measTime = Common.Data.StructLogData.MeasTime;
                        m_Com.Log_cmp = false;

                    }

                }
                else if (rcvCmdData.Substring(40, 2) == "36")     // ログデータ
                {

                    int count = 0;
                    // Records are 30 hex characters each, starting at offset 40, so a frame of 40
                    // + 90 characters holds three. A partial tail is ignored, and each slot is
                    // processed only if it starts with 36.
                    for (i = 0; i < (rcvCmdData.Length-40)/30; i++)
                    {
                        count = 40+30*i;
                        if (rcvCmdData.Substring(count, 2) == "36")
                        {

                            measstr = "";

                            // A sign byte comes first, then five value bytes decoded as in
                            // AddMeasData, so 30 31 2E 35 30 becomes +01.50 and parses to 1.5.
                            if (rcvCmdData.Substring(count+ 2, 2) == "2D")

                            {
                                measstr = "-";
                            }
                            else
                            {
                                measstr = "+";
                            }
                            for (j = (count + 4); j < (count+14); j += 2)     // 数値を抜き出して文字列に格納
                            {
                                if (Convert.ToInt32(rcvCmdData.Substring(j, 2), 16) >= 0x30)
                                {
                                    measstr = measstr + rcvCmdData.Substring(j + 1, 1);
                                }
                                else if (rcvCmdData.Substring(j, 2) == "2E")
                                {
                                    measstr = measstr + ".";
                                }
                            }
                            measdata = double.Parse(measstr.Substring(1, 5));
                            if (measstr.Substring(0, 1) == "-")
                            {
                                measdata = -measdata;

                            }

                            // The unit byte follows the five value bytes.
                            unitname = Def.GetUnitName((char)Convert.ToInt32(rcvCmdData.Substring(count+14, 2), 16)) ;

                            // The status is the digit characters of the bytes at record offsets 18
                            // and 20, joined with a point; for example, 33 and 35 give 3.5.
                            status = rcvCmdData.Substring(count + 19, 1)+ "." + rcvCmdData.Substring(count + 21, 1);

                            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);
                            using (StreamWriter writer = new StreamWriter(l_strFileName, true, Encoding.GetEncoding("Shift-JIS")))
                            {
                                // Codes above 4 (one second or slower) use the default date-time
                                // text. Faster codes write milliseconds after a colon.
                                if(Common.Data.StructLogData.Sampling > 4)
                                {
                                writer.WriteLine(Common.Def.log_cnt.ToString() + "," + measTime + "," + measdata.ToString() + "," + unitname + "," + status );
                                }
                                else
                                {
                                writer.WriteLine(Common.Def.log_cnt.ToString() + "," + measTime.ToString("yyyy/MM/dd HH:mm:ss:fff") + "," + measdata.ToString() + "," + unitname + "," + status);
                                }
                            } // StreamWriter を閉じる
                            // The row number and the timestamp advance once for each record
                            // written.
                            Def.log_cnt++;
                            AddLogTime();

                            m_Com.Log_cmp = false;
                        }
                    }
                    
                }



                /////////////////////////
            }
            catch (Exception e)
            {
                // Failures, such as a frame too short for a field or a value that does not parse,
                // are written to the console and the log; the method returns false.
                string logstr = "ERROR(AddLogData):" + e.Message + ", " + e.Source + ", " + e.TargetSite;
                Console.WriteLine(logstr);
                Common.Log.Write(logstr);
            }        //      エラー時のカウント

            return flg;
        }

        /// <summary>
        /// Stores one register value from a read reply into this device's Device.DeviceReadData
        /// entry; returns true only when a value was stored.
        /// </summary>
        private bool DevicedataGet(string rcvCmdData)
        {
            bool flg = false;
            string comcmd = "";
            string datalen = "";
            try
            {
                // Replies of 7 characters or fewer, or without the DB read prefix that
                // MadeDeviceRead sends, return false.
                if(rcvCmdData.Length>7)
                {
                    if (rcvCmdData.Substring(0, 4) == "DBF3")
                    {
                        // The register code sets how many characters follow: eight for
                        // ApplicationID, chMask and SamplingRate, four for PortNo and DVIF, two
                        // for the rest. Numeric fields are parsed as hex, so 012C gives a PortNo
                        // of 300; an unlisted code stores nothing and returns false.
                        comcmd = rcvCmdData.Substring(4, 2);
                        switch (comcmd)
                        {
                            case AC24:
                                datalen = rcvCmdData.Substring(6, 8);
                                Device.DeviceReadData[m_ComDeviceNo].ApplicationID = datalen;
                                flg = true;
                                break;
                            case CM24:
                                datalen = rcvCmdData.Substring(6, 8);
                                Device.DeviceReadData[m_ComDeviceNo].chMask = datalen;
                                flg = true;
                                break;
                            case ID24:
                                datalen = rcvCmdData.Substring(6, 2);
                                Device.DeviceReadData[m_ComDeviceNo].DeviceID = Convert.ToInt32(datalen, 16);
                                flg = true;
                                break;
                            case GP92:
                                datalen = rcvCmdData.Substring(6, 2);
                                Device.DeviceReadData[m_ComDeviceNo].GroupNo = Convert.ToInt32(datalen, 16);
                                flg = true;
                                break;
                            case SGP92:
                                datalen = rcvCmdData.Substring(6, 2);
                                Device.DeviceReadData[m_ComDeviceNo].sendGroupNo = Convert.ToInt32(datalen, 16);
                                flg = true;
                                break;
                            case ID92:
                                datalen = rcvCmdData.Substring(6, 2);
                                Device.DeviceReadData[m_ComDeviceNo].DeviceID_920 = Convert.ToInt32(datalen, 16);
                                flg = true;
                                break;
                            case SMP:
                                datalen = rcvCmdData.Substring(6, 8);
                                Device.DeviceReadData[m_ComDeviceNo].SamplingRate = datalen;
                                flg = true;
                                break;
                            case PORT:
                                datalen = rcvCmdData.Substring(6, 4);
                                Device.DeviceReadData[m_ComDeviceNo].PortNo = Convert.ToInt32(datalen, 16);
                                flg = true;
                                break;
                            case UN24:
                                datalen = rcvCmdData.Substring(6, 2);
                                Device.DeviceReadData[m_ComDeviceNo].UnitID = Convert.ToInt32(datalen, 16);
                                flg = true;
                                break;
                            case UN92:
                                datalen = rcvCmdData.Substring(6, 2);
                                Device.DeviceReadData[m_ComDeviceNo].UnitID_920 = Convert.ToInt32(datalen, 16);
                                flg = true;
                                break;
                            case DVIF:
                                datalen = rcvCmdData.Substring(6, 4);
                                Device.DeviceReadData[m_ComDeviceNo].Device_Code = datalen;
                                flg = true;
                                break;
                            case ERR:
                                // An error code leaves the stored data as it is, calls
                                // DVread_Setting2 on the Com object and returns false.
                                m_Com.DVread_Setting2();

                                break;
                            // DVIF2 fills the same Device_Code field as DVIF, but with two
                            // characters instead of four.
                            case DVIF2:
                                datalen = rcvCmdData.Substring(6, 2);
                                Device.DeviceReadData[m_ComDeviceNo].Device_Code = datalen;
                                flg = true;
                                break;


                        }
                    }
                    else
                    {
                        flg = false;
                    }

                }
                else
                {
                    flg = false;
                }
            }
            catch (Exception e)
            {
                Console.WriteLine("ERROR(DevicedataGet):" + e.Message + ", " + e.Source + ", " + e.TargetSite);
            }

            return flg;
        }

        private string asconv(string redata)
        {
            return "";
        }

        private bool Mode1Get(string rcvCmdData)
        {
            // Every R1 reply is logged before it is parsed.
            Common.Log.Write("R1-RCV=" + rcvCmdData);

            try
            {
                bool fflag = false;

                if (rcvCmdData.Contains("5231") == false)
                {
                    return false;
                }

                // The reply is cut at the first occurrence of the last four characters of CMD_R1.
                // What remains, marker included, must be exactly R1_DATA_LEN characters; a longer
                // or shorter reply returns false with nothing changed.
                string R1rcv = rcvCmdData.Substring(rcvCmdData.IndexOf("5231"));                                                             //R1データ内の文字を抜き出す

                if (R1rcv.Length == R1_DATA_LEN)
                {
                    // Offsets are hex character positions after the four-character marker. Each
                    // field is decoded by AscToStr and parsed, in the same order and widths that
                    // MadeW1 writes.
                    Common.Mode.Mode1ReadData.Mode3TremNo = short.Parse(AscToStr(R1rcv.Substring(0x4, 2), 2));
                    Common.Mode.Mode1ReadData.Mode3Sensor = short.Parse(AscToStr(R1rcv.Substring(0x6, 2), 2));
                    Common.Mode.Mode1ReadData.Unit = char.Parse(AscToStr(R1rcv.Substring(0x8, 2), 2));
                    Common.Mode.Mode1ReadData.Decimalpoint = short.Parse(AscToStr(R1rcv.Substring(0xA, 2), 2));
                    Common.Mode.Mode1ReadData.Type = char.Parse(AscToStr(R1rcv.Substring(0xC, 2), 2));
                    Common.Mode.Mode1ReadData.KnPipingRadius = uint.Parse(AscToStr(R1rcv.Substring(0xE, 8), 8));
                    Common.Mode.Mode1ReadData.ScaleEnable = short.Parse(AscToStr(R1rcv.Substring(0x16, 2), 2));
                    Common.Mode.Mode1ReadData.U_Decimalpoint = short.Parse(AscToStr(R1rcv.Substring(0x18, 2), 2));

                    // Ten-character fields hold a sign byte and four digits, so 2D 30 31 32 33
                    // decodes to -0123 and parses as -123.
                    Common.Mode.Mode1ReadData.ScaleZero = int.Parse(AscToStr(R1rcv.Substring(0x1A, 0xA), 0xA));
                    Common.Mode.Mode1ReadData.ScaleFull = uint.Parse(AscToStr(R1rcv.Substring(0x24, 8), 8));
                    Common.Mode.Mode1ReadData.ScaleMinus = int.Parse(AscToStr(R1rcv.Substring(0x2C, 0xA), 0xA));

                    Common.Mode.Mode1ReadData.U_Unit = char.Parse(AscToStr(R1rcv.Substring(0x36, 2), 2));
                    Common.Mode.Mode1ReadData.U_Type = char.Parse(AscToStr(R1rcv.Substring(0x38, 2), 2));

                    Common.Mode.Mode1ReadData.CompHi = int.Parse(AscToStr(R1rcv.Substring(0x3A, 0xA), 0xA));
                    Common.Mode.Mode1ReadData.CompLo = int.Parse(AscToStr(R1rcv.Substring(0x44, 0xA), 0xA));
                    Common.Mode.Mode1ReadData.CompDirHi = short.Parse(AscToStr(R1rcv.Substring(0x4E, 2), 2));
                    Common.Mode.Mode1ReadData.CompHystHi = uint.Parse(AscToStr(R1rcv.Substring(0x50, 8), 8));

                    Common.Mode.Mode1ReadData.CompOutHi = short.Parse(AscToStr(R1rcv.Substring(0x58, 2), 2));
                    Common.Mode.Mode1ReadData.CompDirLo = short.Parse(AscToStr(R1rcv.Substring(0x5A, 2), 2));
                    Common.Mode.Mode1ReadData.CompHystLo = uint.Parse(AscToStr(R1rcv.Substring(0x5C, 8), 8));
                    Common.Mode.Mode1ReadData.CompOutLo = short.Parse(AscToStr(R1rcv.Substring(0x64, 2), 2));
                    Common.Mode.Mode1ReadData.CompOutGo = short.Parse(AscToStr(R1rcv.Substring(0x66, 2), 2));
                    Common.Mode.Mode1ReadData.CompDelay = short.Parse(AscToStr(R1rcv.Substring(0x68, 2), 2));
                    Common.Mode.Mode1ReadData.CompDelayTime = uint.Parse(AscToStr(R1rcv.Substring(0x6A, 8), 8));
                    Common.Mode.Mode1ReadData.CompOut = short.Parse(AscToStr(R1rcv.Substring(0x72, 2), 2));
                    Common.Mode.Mode1ReadData.Blink = short.Parse(AscToStr(R1rcv.Substring(0x74, 2), 2));
                    Common.Mode.Mode1ReadData.ForcedZero = short.Parse(AscToStr(R1rcv.Substring(0x76, 2), 2));
                    Common.Mode.Mode1ReadData.LowCutRate = uint.Parse(AscToStr(R1rcv.Substring(0x78, 4), 4));
                    Common.Mode.Mode1ReadData.SamplingRate = int.Parse(AscToStr(R1rcv.Substring(0x7C, 4), 4));

                    Common.Mode.Mode1ReadData.DisplayRate = int.Parse(AscToStr(R1rcv.Substring(0x80, 4), 4));
                    Common.Mode.Mode1ReadData.ZeroSuppression = short.Parse(AscToStr(R1rcv.Substring(0x84, 2), 2));
                    Common.Mode.Mode1ReadData.FixNumberDigits = short.Parse(AscToStr(R1rcv.Substring(0x86, 2), 2));
                    Common.Mode.Mode1ReadData.Protect = short.Parse(AscToStr(R1rcv.Substring(0x88, 2), 2));
                    Common.Mode.Mode1ReadData.AnalogOut = short.Parse(AscToStr(R1rcv.Substring(0x8A, 2), 2));
                    Common.Mode.Mode1ReadData.AnalogCA = short.Parse(AscToStr(R1rcv.Substring(0x8C, 2), 2));
                    Common.Mode.Mode1ReadData.MoveAverage = uint.Parse(AscToStr(R1rcv.Substring(0x8E, 6), 6));
                    Common.Mode.Mode1ReadData.OutputTiming = int.Parse(AscToStr(R1rcv.Substring(0x94, 2), 2));
                    Common.Mode.Mode1ReadData.LogExec = short.Parse(AscToStr(R1rcv.Substring(0x96, 2), 2));
                    Common.Mode.Mode1ReadData.LogType = short.Parse(AscToStr(R1rcv.Substring(0x98, 2), 2));

                    Common.Mode.Mode1ReadData.Mode3Decimalpoint = short.Parse(AscToStr(R1rcv.Substring(0x9A, 2), 2));
                    Common.Mode.Mode1ReadData.Mode3ScaleZero = int.Parse(AscToStr(R1rcv.Substring(0x9C, 0xA), 0xA));
                    Common.Mode.Mode1ReadData.Mode3ScaleFull = uint.Parse(AscToStr(R1rcv.Substring(0xA6, 8), 8));
                    Common.Mode.Mode1ReadData.Mode3ScaleMinus = int.Parse(AscToStr(R1rcv.Substring(0xAE, 10), 10));
                    Common.Mode.Mode1ReadData.Mode3SelctCompoundGauge = short.Parse(AscToStr(R1rcv.Substring(0xB8, 2), 2));

                    fflag = true;
                }
                else
                {
                    fflag = false;
                }


                return fflag;

            }
            catch (Exception E)
            {
                // A parse failure is logged and returns false, but fields assigned before the
                // failure keep their new values.
                string logstr = "ERROR(Mode1Get):" + E.Message + ", " + E.Source + ", " + E.TargetSite;
                Console.WriteLine(logstr);
                Common.Log.Write(logstr);
                return false;
            }        //      エラー時のカウント
        }



        /// <summary>
        /// Decodes hex text back into characters, the reverse of StrToAsc, reading len characters.
        /// For fields longer than three characters, a leading 2B or 2D becomes + or - and decoding
        /// continues after it.
        /// </summary>
        private string AscToStr(string data, int len)
        {
            string retStr = "";
            int itemp = 0;
            if (len > 3)
            {
                if (data.Substring(0, 2) == "2B")
                {
                    retStr = "+";
                    itemp = itemp + 2;
                }
                else if (data.Substring(0, 2) == "2D")
                {
                    retStr = "-";
                    itemp = itemp + 2;
                }
            }

            // Each pair becomes one character, so 3132 gives 12.
            for (int i = itemp; i < len; i = i + 2)
            {
                retStr = retStr + ((char)Convert.ToInt32(data.Substring(i, 2), 16)).ToString();
            }
            return retStr;
        }

        /// <summary>
        /// 受信データ処理
        /// </summary>
        /// <param name="rcvCmdData">受信データ</param>
        private bool ResponseConfirmation(string cmd, string rcvCmdData)
        {
            // Checks replies to commands that only need an acknowledgement. Success needs the
            // reply to start with the ID from the last frame built and to contain the command code
            // followed by 3030; every reply is logged first.
            Common.Log.Write(cmd + "-RCV=" + rcvCmdData);

            try
            {
                bool fflag = false;
                // A reply shorter than two characters makes Substring throw, and the catch returns
                // false.
                if (rcvCmdData.Substring(0, 2) == ID)
                {

                    if (rcvCmdData.Contains(cmd + "3030"))
                    {
                        fflag = true;
                    }
                    else if (rcvCmdData.Contains(cmd))
                    {
                        // The command code followed by anything else is logged as a NAK, and the
                        // method returns false.
                        Common.Log.Write("ERROR:NAK Error, CMD_No:" + m_enumCmdModeNo.ToString());
                    }
                    else
                    {
                        Common.Log.Write("ERROR:other Error(" + rcvCmdData + "), CMD_No:" + m_enumCmdModeNo.ToString());
                    }

                }
                else if (m_enumCmdModeNo != CmdModeNo.SettingStart)
                {
                    // An ID mismatch is logged, except in SettingStart mode, where it returns
                    // false without a log entry.
                    Common.Log.Write("ERROR:other Error(" + rcvCmdData + "), CMD_No:" + m_enumCmdModeNo.ToString());
                }

                return fflag;
            }
            catch (Exception E)
            {
                string logstr = "ERROR(ResponseConfirmation):" + E.Message + ", " + E.Source + ", " + E.TargetSite;
                Console.WriteLine(logstr);
                Common.Log.Write(logstr);
                return false;
            }        //      エラー時のカウント

        }


    }

}
