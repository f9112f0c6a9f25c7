/*
 * The receivers' settings, one entry per COM slot: what was read (DBF3 replies) and what is to be
 * written (DBF2 commands).
 */
namespace FenmeLia.Common
{
    class Device
    {
        public struct DeviceInfo
        {
            public string ApplicationID;    // AC24
            public string chMask;           // CM24
            public int DeviceID;            // ID24
            public int sendGroupNo;         // SGP92
            public int GroupNo;             // GP92
            public int DeviceID_920;        // ID92
            public string SamplingRate;     // SMP
            public int PortNo;              // PORT
            public int UnitID;              // UN24
            public int UnitID_920;          // UN92
            public string Device_Code;      // DVIF
        }

        public static DeviceInfo[] DeviceReadData = new DeviceInfo[Const.COM_MAX];
        public static DeviceInfo[] DeviceWriteData = new DeviceInfo[Const.COM_MAX];

        public static void DeviceReadToWrite()
        {
            DeviceWriteData = (DeviceInfo[])DeviceReadData.Clone();
        }
    }
}
