/*
 * Program-wide settings and measurement state: the values Util.SetupIniFile and
 * FormMain.IniFileWrite keep in the ini file, the per-channel arrays for the 32 channels, and
 * the unit-name and sampling-rate tables that the gauge's codes index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

namespace FenmeLia.Common
{
    /// <summary>
    /// Holds only static members, so every form reads and writes one shared copy of the settings
    /// and the per-channel state.
    /// </summary>
    class Def
    {
        /// <summary>
        /// Sets the size of every per-channel array below; the four-element arrays belong to the
        /// four graphs instead.
        /// </summary>
        public const int CH_MAX = 32;

        // ini: File / COM / MEAS / ETC / BLE
        public static string CsvDirPath = "";
        public static string LogDirPath = "";
        public static string CsvFileName = "";
        public static string LogFileName = "";
        public static List<string> ComPortName = new List<string>();
        public static int ComTimeOut = 1;
        public static int ComRetryCount = 3;
        public static string TermName = "KDM32";
        public static int RangeSelect;
        public static double RangeHi;
        public static double RangeLo;
        public static int UnitSelect;
        public static string UnitName = "";
        public static string UnitManualName = "";
        public static int SamplingSelect;
        public static double SamplingRate = 1.0;
        public static int AverageCount = 1;
        public static double Coefficient = 1.0;
        public static int LimitHi;
        public static int LimitLo;
        public static int MaxData = 30000;
        public static int EtcConf;
        public static int BleSelect;
        public static string BleDeviceName = "";
        public static string BleServiceUUID = "";
        public static string BleNotifyReadUUID = "";
        public static string BleWriteWithoutResponceUUID = "";
        public static string BleSelectedDeviceName = "";

        // チャンネル・グラフ設定
        public static string g_strSaveDirPath = "";
        /// <summary>
        /// Loops run from 0 up to and including this value, so 3 (the Initialize default) means
        /// four channels.
        /// </summary>
        public static int g_maxChannel;                     // チャンネル数 - 1
        public static int[] g_chan_id_list = new int[CH_MAX];
        /// <summary>
        /// Graph number from 1 to 4 for each channel; Initialize puts every channel on graph 1.
        /// </summary>
        public static int[] graph_list = new int[CH_MAX];  // 表示グラフ 1～4
        public static int g_Graph_Count;                    // グラフ数 - 1
        public static int g_Graph_DataCount;                // グラフ表示データ数
        public static int[] g_Graph_Scale = new int[4];
        public static double[] g_Graph_HighScale = new double[4];
        public static double[] g_Graph_LowScale = new double[4];
        public static int[] g_Graph_Limit = new int[4];
        public static double[] g_Graph_HighLimit = new double[4];
        public static double[] g_Graph_LowLimit = new double[4];
        public static string[] g_Graph_Ytext = new string[4];
        public static int g_maxPicture;
        public static float g_sglRFlevelLimit;
        public static bool g_chk_HoldDropVal;
        public static int g_intDropCnt;
        public static bool g_chk_ManuSamp;
        public static int g_Csv_type;                       // 0:従来方式 1:全データ
        public static int g_RecordMax;
        public static int g_csv_save;
        public static int g_ave_max;
        public static int g_ave_disp;                       // 0:計測値 1:移動平均値

        // チャンネル別設定
        public static bool[] g_AutoTaniChecked = new bool[CH_MAX];
        public static float[] g_sglUpperLimit = new float[CH_MAX];
        public static float[] g_sglLowerLimit = new float[CH_MAX];
        public static int[] g_chkUpperLimit = new int[CH_MAX];
        public static int[] g_chkLowerLimit = new int[CH_MAX];
        public static float[] g_sglOff1Val = new float[CH_MAX];
        public static float[] g_sglOff2Val = new float[CH_MAX];
        public static int[] g_intDispPoint = new int[CH_MAX];
        public static string[] g_strMenuTani = new string[CH_MAX];
        public static string[] g_strTaniComment = new string[CH_MAX];
        public static float[] g_sglKeisuVal = new float[CH_MAX];
        public static float[] g_sglBattLevelLimit = new float[CH_MAX];
        public static Color g_col_UpperLimitBkCol;
        public static Color g_col_LowerLimitBkCol;
        public static Color g_col_BattBkCol;

        // 計測状態
        public static bool[] rcv_flg = new bool[CH_MAX];
        public static bool m_flg;
        public static DateTime startTime;
        public static DateTime DateNow;
        public static int log_cnt;

        // 単位コード '0'～'9','A'～'G' の順
        private static readonly string[] UnitNames =
        {
            "Pa", "hPa", "kPa", "kPaA", "MPa", "atm", "toor", "psi", "mbar", "bar",
            "mmHg", "cmHg", "inchHg", "mmH2O", "cmH2O", "inchH2OO", "kgf/cm2",
        };

        // サンプリングコード 2～16 の間隔[s]
        private static readonly double[] SamplingRates =
        {
            0.1, 0.2, 0.5, 1, 2, 5, 10, 20, 30, 60, 180, 300, 600, 1800, 3600,
        };

        /// <summary>
        /// Restores defaults for the directory paths, graph layout, limits, colours and all 32
        /// channel slots. It finishes with SetAutoTaniCheck, so the auto-unit flags match the reset
        /// unit names. Fields not listed here, such as the ini-backed COM and BLE values, keep
        /// their current values; ComPortName is emptied.
        /// </summary>
        public static void Initialize()
        {
            ComPortName.Clear();
            g_strSaveDirPath = @".\data";
            LogDirPath = @".\log";
            g_maxChannel = 3;
            g_Graph_Count = 0;
            g_Graph_DataCount = 100;
            g_maxPicture = 1;
            g_sglRFlevelLimit = 200;
            g_intDropCnt = 3;
            g_Csv_type = 0;
            g_RecordMax = 10000;
            g_ave_max = 10;
            g_ave_disp = 0;
            g_col_UpperLimitBkCol = Color.Red;
            g_col_LowerLimitBkCol = Color.Blue;
            g_col_BattBkCol = Color.Yellow;
            for (int i = 0; i < 4; i++)
            {
                g_Graph_Scale[i] = 0;
                g_Graph_HighScale[i] = 100;
                g_Graph_LowScale[i] = 0;
                g_Graph_Limit[i] = 0;
                g_Graph_HighLimit[i] = 0;
                g_Graph_LowLimit[i] = 0;
                g_Graph_Ytext[i] = "";
            }
            for (int i = 0; i < CH_MAX; i++)
            {
                // Channel IDs are 1-based: slot 0 gets ID 1 and slot 31 gets ID 32.
                g_chan_id_list[i] = i + 1;
                graph_list[i] = 1;
                g_sglKeisuVal[i] = 1;
                g_sglOff1Val[i] = 0;
                g_sglOff2Val[i] = 0;
                g_intDispPoint[i] = -1;
                // "自動" is the value that SetAutoTaniCheck tests, so every channel starts in the
                // automatic-unit state.
                g_strMenuTani[i] = "自動";
                g_strTaniComment[i] = "";
                g_chkUpperLimit[i] = 0;
                g_chkLowerLimit[i] = 0;
                g_sglUpperLimit[i] = 0;
                g_sglLowerLimit[i] = 0;
                g_sglBattLevelLimit[i] = 3.0f;
            }
            SetAutoTaniCheck();
        }

        /// <summary>
        /// Maps a single gauge code character to a unit name. Digits give 0 to 9 and upper-case 'A'
        /// to 'G' give 10 to 16, matching the 17 table entries. Example: 'B' gives 11, which is
        /// "cmHg". Any other character, lower case included, returns an empty string.
        /// </summary>
        public static string GetUnitName(char code)
        {
            int n = code >= '0' && code <= '9' ? code - '0' : code >= 'A' && code <= 'G' ? code - 'A' + 10 : -1;
            return n < 0 ? "" : UnitNames[n];
        }

        /// <summary>
        /// Codes 2 to 16 index the 15 intervals in seconds. Example: 5 gives SamplingRates[3] = 1
        /// s. Any code outside that range returns the current SamplingRate field instead.
        /// </summary>
        public static double GetSamplingRate(int code)
        {
            return code >= 2 && code <= 16 ? SamplingRates[code - 2] : SamplingRate;
        }

        /// <summary>
        /// Derives each channel's auto-unit flag from its menu unit text, so it must be called
        /// again after g_strMenuTani changes.
        /// </summary>
        public static void SetAutoTaniCheck()
        {
            for (int i = 0; i < CH_MAX; i++)
            {
                g_AutoTaniChecked[i] = g_strMenuTani[i] == "自動";
            }
        }
    }
}
