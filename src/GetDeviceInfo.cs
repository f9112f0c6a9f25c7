/*
 * Reads the receivers' settings off the UI thread: from each configured port the device code and
 * the ten items, one request at a time, each waited for until Com leaves START. Stat is WAIT while
 * reading, then END when every request was answered, or ERROR at the first NAK or TIMEOUT.
 */
using System.Threading;
using System.Threading.Tasks;
using FenmeLia.Common;

namespace FenmeLia
{
    class GetDeviceInfo
    {
        public enum STATE
        {
            WAIT,
            END,
            ERROR
        }

        public STATE Stat;

        // デバイス情報の読み込み開始
        public void GetInfo(Com[] com)
        {
            Stat = STATE.WAIT;
            Task.Run(() => Stat = ReadInfo(com));
        }

        private STATE ReadInfo(Com[] com)
        {
            for (int i = 0; i < Def.ComPortName.Count; i++)
            {
                // 呼出コード
                if (!WaitAnswer(com[i], com[i].DVread_Setting()))
                {
                    return STATE.ERROR;
                }
                for (int j = 0; j < 10; j++)
                {
                    if (!WaitAnswer(com[i], com[i].Send_DeviceRead(j)))
                    {
                        return STATE.ERROR;
                    }
                }
            }
            return STATE.END;
        }

        // 送信できたら応答を待ち、応答があればtrueを返します。
        public static bool WaitAnswer(Com com, bool sent)
        {
            while (sent && com.Send_Status() == Com.SEND_STAT.START)
            {
                Thread.Sleep(10);
            }
            return sent && com.Send_Status() == Com.SEND_STAT.END;
        }
    }
}
