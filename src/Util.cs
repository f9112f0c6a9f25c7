/*
 * Reads settings from an INI file in the working directory into the static Def fields. It also
 * offers a line helper that receives the caller's member name and source file.
 */
using FenmeLia;
using FenmeLia.Common;
using System;
using System.Globalization;
using System.IO;
using System.Runtime.CompilerServices;

namespace FenmeLia
{

    class Util
    {
        /// <summary>
        /// Returns true only when every read completed. Only FormatException is caught, so other
        /// exceptions reach the caller.
        /// </summary>
        public static bool SetupIniFile()
        {
            Def.Initialize();
            var bRes = false;

            try
            {
                // A relative path, resolved against the current working directory rather than the
                // executable's folder.
                IniFile iniFile = new IniFile(".\\TORVOVAN-Monitor MW.ini");

                Def.CsvDirPath = iniFile.GetString("File", "SaveDir", "");
                Def.LogDirPath = iniFile.GetString("File", "SaveLogDir", "");
                Def.CsvFileName = iniFile.GetString("File", "CsvName", "");
                Def.LogFileName = iniFile.GetString("File", "LogName", "");

                // Reads the keys ComPort1 up to ComPort{COM_MAX} and skips empty ones, so if only
                // ComPort1 and ComPort3 are set the list holds two names with no gap.
                for (int i = 0; i < Const.COM_MAX; i++)
                {
                    string tempstr = iniFile.GetString("COM", $"ComPort{i + 1}", "");
                    if (tempstr != "") { Def.ComPortName.Add(tempstr); }
                }
                // The third argument is used when the key is missing, here a 1 timeout and 3
                // retries.
                Def.ComTimeOut = iniFile.GetInt("COM", "TimeOut", 1);
                Def.ComRetryCount = iniFile.GetInt("COM", "RetryCount", 3);

                Def.TermName = iniFile.GetString("MEAS", "Term", "KDM32");
                Def.RangeSelect = iniFile.GetInt("MEAS", "RangeSelect", 0);
                // Invariant culture makes "0.5" read the same on machines whose culture uses a
                // comma decimal. A value such as "0,5" throws FormatException, and fields assigned
                // before that point keep their new values.
                Def.RangeHi = double.Parse(iniFile.GetString("MEAS", "RangeHi", "0.0"), CultureInfo.InvariantCulture);
                Def.RangeLo = double.Parse(iniFile.GetString("MEAS", "RangeLo", "0.0"), CultureInfo.InvariantCulture);
                Def.UnitSelect = iniFile.GetInt("MEAS", "UnitSelect", 0);
                Def.UnitName = iniFile.GetString("MEAS", "UnitName", "");
                Def.UnitManualName = iniFile.GetString("MEAS", "UnitManualName", "");
                Def.SamplingSelect = iniFile.GetInt("MEAS", "SamplingSelect", 0);
                Def.SamplingRate = double.Parse(iniFile.GetString("MEAS", "Sampling", "1.0"), CultureInfo.InvariantCulture);
                Def.AverageCount = iniFile.GetInt("MEAS", "AveNum", 1);
                Def.Coefficient = double.Parse(iniFile.GetString("MEAS", "Coefficient", "1.0"), CultureInfo.InvariantCulture);
                Def.LimitHi = iniFile.GetInt("MEAS", "LimitHi", 0);
                Def.LimitLo = iniFile.GetInt("MEAS", "LimitLo", 0);

                Def.MaxData = iniFile.GetInt("ETC", "MaxDatas", 30000);
                Def.EtcConf = iniFile.GetInt("ETC", "EtcConf", 0);


                // ble
                Def.BleSelect = iniFile.GetInt("BLE", "BleSel", 0);
                Def.BleDeviceName = iniFile.GetString("BLE", "Name", "Rbt");
                Def.BleServiceUUID = iniFile.GetString("BLE", "ServiceUUID", "27ADC9CA-35EB-465A-9154-B8FF9076F3E8");
                Def.BleNotifyReadUUID = iniFile.GetString("BLE", "NotifyReadUUID", "27ADC9CB-35EB-465A-9154-B8FF9076F3E8");
                Def.BleWriteWithoutResponceUUID = iniFile.GetString("BLE", "WriteWithoutResponceUUID", "27ADC9CC-35EB-465A-9154-B8FF9076F3E8");
                Def.BleSelectedDeviceName = iniFile.GetString("BLE", "SelectedDevice", "");

                WriteLine($"Def.BleServiceUUID: {Def.BleServiceUUID}");
                WriteLine($"Def.BleNotifyReadUUID: {Def.BleNotifyReadUUID}");
                WriteLine($"Def.BleWriteWithoutResponceUUID: {Def.BleWriteWithoutResponceUUID}");

                bRes = true;
            }
            catch (FormatException fe)
            {
                Console.Write("ERROR:" + fe.Message + ", " + fe.Source + ", " + fe.TargetSite);
            }

            return bRes;
        }

        /// <summary>
        /// Callers pass only the message; the caller-info attributes supply the calling member and
        /// source path, and Path.GetFileName keeps just the file name.
        /// </summary>
        public static void WriteLine(string message, [CallerMemberName] string callerMemberName = "", [CallerFilePath] string callerFilePath = "")
        {
            _ = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff} [{Path.GetFileName(callerFilePath)} {callerMemberName}] {message}";
        }
    }
}
