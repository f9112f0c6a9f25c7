/*
 * Holds shared constants: the settings file path, selection codes for unit display and range
 * modes, ASCII control characters, bit flags, terminal types and a port count.
 */
namespace FenmeLia.Common
{
    class Const
    {
        // 各種定義
        public const string C_INI_FILE = @".\KRONE-Monitor MW.ini";   // iniファイル名

        /// <summary>
        /// Unit-display choices and range choices are separate sets, so the values 0 to 2 repeat
        /// between them.
        /// </summary>
        public const int SELECT_AUTO = 0;      // 単位自動表示
        public const int SELECT_MANUAL = 1;    // 単位切り換え手動
        public const int SELECT_INPUT = 2;    // 単位切り換え入力
        public const int SELECT_RANGE_DEVICE = 0;    // 本体設定
        public const int SELECT_RANGE_AUTORANGE = 1; // オートレンジ設定
        public const int SELECT_RANGE_MANUAL = 2;    // マニュアルレンジ設定

        public const char CODE_STX = (char)0x02;                  // 制御コード(STX)
        public const char CODE_ETX = (char)0x03;                  // 制御コード(ETX)
        public const char CODE_ACK = (char)0x06;                  // 制御コード(ACK)
        public const char CODE_NAK = (char)0x15;                  // 制御コード(NAK)

        /// <summary>
        /// Powers of two, so they can be combined with bitwise OR and tested one at a time.
        /// </summary>
        public const int SELECT_AVERAGE = 1;
        public const int SELECT_HI_LIMIT = 2;
        public const int SELECT_LO_LIMIT = 4;
        public const int SELECT_AUTO_SHRINK = 8;

        public enum TERM : ushort
        {
            KDM32,
            KS3200,
            KSM3200
        };

        public const int COM_MAX = 5;
    }
}
