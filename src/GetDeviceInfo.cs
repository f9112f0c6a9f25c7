namespace FenmeLia
{
    class GetDeviceInfo
    {
        public enum STATE { WAIT, END, ERROR }
        public STATE Stat;
        public void GatInfo(Common.Com[] com) { }
    }
}
