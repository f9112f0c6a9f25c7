/*
 * Holds the program's shared measurement state in static fields: per-channel current, past and
 * future readings, CSV text per channel, running averages and received log entries. The struct
 * types own arrays sized by Def.CH_MAX or Def.g_maxChannel, and their methods write one channel
 * index at a time. InitStructData and InitStructAve must run before the structs are used, because
 * default structs hold null arrays. Com clears the log list and stamps StartTime whenever it
 * starts receiving.
 */
using System;
using System.Linq;
using System.Collections.Generic;

namespace FenmeLia.Common
{
    class Data
    {
        /// <summary>
        /// Keeps three copies of each reading per channel, current, past and future, and assign_Now
        /// promotes the future copy to current. Because this struct holds arrays, copies of it
        /// share the same arrays.
        /// </summary>
        public struct MeasDataInfo
        {
            public int[] rfLevel;
            public int[] rfLevelPast;
            public int[] rfLevelFuture;

            public double[] MeasData;
            public double[] MeasDataPast;
            public double[] MeasDataFuture;

            public double[] Ave;
            public double[] AvePast;
            public double[] AveFuture;    

            public string[] Unit;
            public string[] UnitPast;
            public string[] UnitFuture;
            public string[] Battery;
            public string[] BatteryPast;
            public string[] BatteryFuture;

            public DateTime[] MeasTime;
            public DateTime[] MeasTimePast;
            public DateTime[] MeasTimeFuture;

            public double[] MaxVal;
            public double[] MinVal;
            public int[] dropcount;
            public int[] dropcountPast;
            public int[] dropcountFuture; 

            public int[] idealcount;

            public bool[] rcv_now;
            public bool[] rcv_future;

            /// <summary>
            /// Allocates every array with Def.CH_MAX entries, so channel indexes run from 0 to
            /// Def.CH_MAX - 1; both receive flags start false.
            /// </summary>
            public MeasDataInfo(int i)
            {
                rfLevel = new int[Def.CH_MAX];
                rfLevelPast = new int[Def.CH_MAX];
                rfLevelFuture = new int[Def.CH_MAX];

                Ave = new double[Def.CH_MAX];
                AvePast = new double[Def.CH_MAX];
                AveFuture = new double[Def.CH_MAX];

                MeasData = new double[Def.CH_MAX];
                MeasDataPast = new double[Def.CH_MAX];
                MeasDataFuture = new double[Def.CH_MAX];

                Unit = new string[Def.CH_MAX];
                UnitPast = new string[Def.CH_MAX];
                UnitFuture = new string[Def.CH_MAX];

                Battery = new string[Def.CH_MAX];
                BatteryPast = new string[Def.CH_MAX];
                BatteryFuture = new string[Def.CH_MAX];

                MaxVal = new double[Def.CH_MAX];
                MinVal = new double[Def.CH_MAX];

                MeasTime = new DateTime[Def.CH_MAX];
                MeasTimePast = new DateTime[Def.CH_MAX];
                MeasTimeFuture = new DateTime[Def.CH_MAX];

                dropcount = new int[Def.CH_MAX];
                dropcountPast = new int[Def.CH_MAX];
                dropcountFuture = new int[Def.CH_MAX];

                idealcount = new int[Def.CH_MAX];

                rcv_now = Enumerable.Repeat(false, Def.CH_MAX).ToArray();
                rcv_future = Enumerable.Repeat(false, Def.CH_MAX).ToArray();
            }
            /// <summary>
            /// Resets the past reading of channel i; its time and drop count keep their old values.
            /// </summary>
            public void InitPast(int i)
            {
                rfLevelPast[i] = 0;

                MeasDataPast[i] = 0D;
                AvePast[i] = 0D;

                UnitPast[i] = "";
                BatteryPast[i] = "";
            }
            /// <summary>
            /// MaxVal and MinVal have no past copy, so this writes the same entries that addNow
            /// writes.
            /// </summary>
            public void addPast(int i, int rfLevel, double MeasData, double AveData, string Unit, string Battery, System.DateTime dateTime, double MaxVal, double MinVal, int dropcount)
            {
                this.rfLevelPast[i] = rfLevel;

                this.MeasDataPast[i] = MeasData;
                this.AvePast[i] = AveData;

                this.UnitPast[i] = Unit;
                this.BatteryPast[i] = Battery;

                this.MeasTimePast[i] = dateTime;

                this.MaxVal[i] = MaxVal;
                this.MinVal[i] = MinVal;

                this.dropcountPast[i] = dropcount;
            }

            /// <summary>
            /// Stores the current reading of channel i and marks it received in rcv_now.
            /// </summary>
            public void addNow(int i, int rfLevel, double MeasData, double AveData, string Unit, string Battery, System.DateTime dateTime, double MaxVal, double MinVal, int dropcount)
            {
                this.rfLevel[i] = rfLevel;

                this.MeasData[i] = MeasData;
                this.Ave[i] = AveData;

                this.Unit[i] = Unit;
                this.Battery[i] = Battery;

                this.MeasTime[i] = dateTime;

                this.MaxVal[i] = MaxVal;
                this.MinVal[i] = MinVal;

                this.dropcount[i] = dropcount;

                this.rcv_now[i] = true;
            }

            /// <summary>
            /// Stores the next reading of channel i without touching MaxVal or MinVal, and marks it
            /// in rcv_future.
            /// </summary>
            public void addFuture(int i, int rfLevel, double MeasData, double AveData, string Unit, string Battery, System.DateTime dateTime, int dropcount)
            {
                this.rfLevelFuture[i] = rfLevel;

                this.MeasDataFuture[i] = MeasData;
                this.AveFuture[i] = AveData;

                this.UnitFuture[i] = Unit;
                this.BatteryFuture[i] = Battery;

                this.MeasTimeFuture[i] = dateTime;

                this.rcv_future[i] = true;
                this.dropcountFuture[i] = dropcount;
            }

            /// <summary>
            /// Copies channel i's future reading to current. rfLevel is copied only when the future
            /// level is above zero, so a future level of 0 keeps the last level. Drop count, MaxVal
            /// and MinVal are not copied, and rcv_now takes the future flag.
            /// </summary>
            public void assign_Now(int i)
            {
                if (this.rfLevelFuture[i] > 0)
                    this.rfLevel[i] = this.rfLevelFuture[i];

                this.MeasData[i] = this.MeasDataFuture[i];
                this.Ave[i] = this.AveFuture[i];

                this.Unit[i] = this.UnitFuture[i];
                this.Battery[i] = this.BatteryFuture[i];

                this.MeasTime[i] = this.MeasTimeFuture[i];

                this.rcv_now[i] = this.rcv_future[i];
            }
        };

        /// <summary>
        /// Text per channel for CSV output; CsvDataAdd fills the raw fields and CsvConvertDataAdd
        /// sets the converted value separately.
        /// </summary>
        public struct CsvDataInfo
        {
            public string[] CsvData;
            public string[] CsvConvertData;
            public string[] CsvBatt;
            public string[] CsvrfLevel;
            public string[] CsvErr;

            public CsvDataInfo(int i)
            {
                CsvData = new string[Def.CH_MAX];
                CsvConvertData = new string[Def.CH_MAX];
                CsvBatt = new string[Def.CH_MAX];
                CsvrfLevel = new string[Def.CH_MAX];
                CsvErr = new string[Def.CH_MAX];
            }

            public void CsvDataAdd(int i, string MeasData, string Batt, string Level, string err)
            {
                this.CsvData[i] = MeasData;
                this.CsvBatt[i] = Batt;
                this.CsvrfLevel[i] = Level;
                this.CsvErr[i] = err;
            }

            public void CsvConvertDataAdd(int i, string MeasData)
            {
                this.CsvConvertData[i] = MeasData;
            }
        };

        /// <summary>
        /// Running average per channel over a ring of samples; bp wraps at Def.g_ave_max, so only
        /// the first Def.g_ave_max columns of each AveData row are used.
        /// </summary>
        public struct AveDataInfo
        {
            public double[,] AveData;
            public int[] bp;
            public double[] Sum;

            public AveDataInfo(int i)
            {
                AveData = new double[Def.g_maxChannel + 2, Def.g_ave_max + 1];
                bp = new int[(Def.g_maxChannel + 1)];
                Sum = new double[(Def.g_maxChannel + 1)];
            }

            /// <summary>
            /// Takes the sample about to be overwritten out of Sum, stores and adds the new one,
            /// then advances the write position and wraps it to 0. The result is Sum divided by cnt
            /// when cnt is positive, otherwise by Def.g_ave_max, computed in decimal. For example,
            /// with g_ave_max 4 and an empty ring, adding 2 then 4 with cnt 2 gives Sum 6 and a
            /// result of 3; slots not yet written count as 0.
            /// </summary>
            public double AveDataAdd(int i, double MeasData, int cnt)
            {
                decimal result = 0m;

                Sum[i] = Sum[i] - AveData[i, bp[i]];
                AveData[i, bp[i]] = MeasData;
                Sum[i] = Sum[i] + MeasData;
                bp[i]++;
                if (bp[i] >= Def.g_ave_max)
                {
                    bp[i] = 0;
                }
                if (cnt > 0)
                {
                    result = (decimal)Sum[i] / (decimal)cnt;
                }
                else
                {
                    result = (decimal)Sum[i] / (decimal)Def.g_ave_max;
                }

                return (double)result;
            }
        };

        /// <summary>
        /// One logged sample with its unit, acquisition type, battery text and temperature.
        /// </summary>
        public struct LogDataInfo
        {
            public double MeasData;     // 測定値
            public string Unit;             // 単位
            public Char Type;               // 取得モード
            public string Battery;          // バッテリー状態
            public int Temperature;          // 温度データ 2024.09.12

            public LogDataInfo(Double MeasData, String Unit, Char Type, String Battery, int temperature)
            {
                this.MeasData = MeasData;
                this.Unit = Unit;
                this.Type = Type;
                this.Battery = Battery;
                this.Temperature = temperature;
            }
        };

        /// <summary>
        /// A log run: start time, sampling interval and the samples; LogData is null until
        /// InitStructData creates the list.
        /// </summary>
        public struct LogInfo
        {
            public DateTime MeasTime;       // 計測開始日時
            public double Sampling;        // 計測間隔
            public List<LogDataInfo> LogData;   // ログデータ
        }

        // カウントを扱う配列
        public static int[] RsvMeasDataCount = new int[4];
        public const int E_OUTOFMEMORY = -2147024882;

        public static MeasDataInfo StructMeasData;
        public static string BleMeasData;
        public static CsvDataInfo StructCsvData1;
        public static CsvDataInfo StructCsvData2;
        public static AveDataInfo StructAveData;
        public static LogInfo StructLogData;
        /// <summary>
        /// Cleared by Com.ComunicationStart whenever reception is enabled.
        /// </summary>
        public static bool MeasDataLimitCount = false;
        public static Int32 DaviceStatus = 0;

        /// <summary>
        /// Replaces the measurement and CSV structures with newly allocated ones and creates an
        /// empty log list; running averages are set up separately by InitStructAve.
        /// </summary>
        public static void InitStructData()
        {
            StructMeasData = new MeasDataInfo(1);
            StructLogData.LogData = new List<LogDataInfo>();
            StructCsvData1 = new CsvDataInfo(1);
            StructCsvData2 = new CsvDataInfo(1);
        }

        public static void InitStructAve()
        {
            StructAveData = new AveDataInfo(1);
        }

        // データクリア
        public static void ClearMeasData()
        {
            Data.RsvMeasDataCount[0] = 0;
            Data.RsvMeasDataCount[1] = 0;
            Data.RsvMeasDataCount[2] = 0;
            Data.RsvMeasDataCount[3] = 0;
        }

        public static void SetTestData()
        {
        }

        /// <summary>
        /// Throws NullReferenceException if InitStructData has not yet created the list.
        /// </summary>
        public static void ClearLogData()
        {
            StructLogData.LogData.Clear();
        }

        /// <summary>
        /// Set to the current time by Com.ComunicationStart each time reception starts.
        /// </summary>
        public static DateTime StartTime { get; set; }
    }
}
