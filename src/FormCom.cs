/*
 * Serial-port window: on load it lists the system's port names and fills the baud-rate and
 * handshake combo boxes with items that show a display name but carry the real value. The connect
 * button opens a port through m_Com and enables the start button. Start and stop swap which of the
 * two is enabled, and stop also ends measurement on m_Com. The connect button's own caption tells
 * it whether to connect or to close the port again. The send
 * button checks that the port is open, sends the typed text followed by its two-hex-digit
 * checksum through m_Com, then clears it.
 */
using FenmeLia.Common;
using System;
using System.IO.Ports;
using System.Windows.Forms;

namespace FenmeLia
{
    public partial class FormCom : Form
    {
        /// <summary>
        /// Filled by InitCom from SerialPort.GetPortNames and read by MadePortList, so it stays
        /// null until InitCom has run.
        /// </summary>
        public string[] PortList;
        private Common.Com m_Com;				// モニタクラスインスタンス

        /// <summary>
        /// COMコンボボックスの要素を定義するクラス
        /// </summary>
        private class BaudRateItem
        {
            private string m_name = "";
            private int m_value = 0;

            /// <summary>
            /// 表示名
            /// </summary>
            public string NAME
            {
                get { return m_name; }
                set { m_name = value; }
            }

            /// <summary>
            /// COMのボーレート値
            /// </summary>
            public int BAUDRATE
            {
                get { return m_value; }
                set { m_value = value; }
            }

            /// <summary>
            /// COMのボーレートを表示名に置き換えて返却
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // ComboBox displays items through ToString, so the list shows this name while
                // SelectedItem still carries BAUDRATE.
                return m_name;
            }
        }

        /// <summary>
        /// HandShakeコンボボックスの要素を定義する
        /// </summary>
        private class HandShakeItem
        {
            private string m_name = "";
            private Handshake m_value;

            /// <summary>
            /// 表示名
            /// </summary>
            public string NAME
            {
                get { return this.m_name; }
                set { this.m_name = value; }
            }

            /// <summary>
            /// シリアル通信ハンドシェイクのキー
            /// </summary>
            public Handshake HANDSHAKE
            {
                get { return this.m_value; }
                set { this.m_value = value; }
            }

            /// <summary>
            /// ハンドシェイクを表示名に置き換えて返却
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Same pattern as BaudRateItem: the combo box shows the name, and the Handshake
                // value travels with the item.
                return this.m_name;
            }
        }

        /// <summary>
        /// COM初期設定
        /// </summary>
        public void InitCom()
        {
            System.Console.WriteLine("FormCom:InitCom");

            // ポート名取得
            this.PortList = SerialPort.GetPortNames();

            // 通信速度一覧(表示名と通信速度を登録)
            this.CmbBaudRate.Items.Clear();

            {
                // Items go in a fixed order, so index 0 is 4800, 1 is 9600, 2 is 19200 and 3 is
                // 115200.
                BaudRateItem item = new BaudRateItem { NAME = "4800bps", BAUDRATE = 4800 };
                this.CmbBaudRate.Items.Add(item);
            }

            {
                BaudRateItem item = new BaudRateItem { NAME = "9600bps", BAUDRATE = 9600 };
                this.CmbBaudRate.Items.Add(item);
            }
            {
                BaudRateItem item = new BaudRateItem { NAME = "19200bps", BAUDRATE = 19200 };
                this.CmbBaudRate.Items.Add(item);
            }
            {
                BaudRateItem item = new BaudRateItem { NAME = "115200bps", BAUDRATE = 115200 };
                this.CmbBaudRate.Items.Add(item);
            }

            // Index 3 makes 115200bps the default, so reordering the items above changes the
            // default.
            this.CmbBaudRate.SelectedIndex = 3;

            // ハンドシェイク一覧(表示名とシリアルポートのハンドシェイク値を登録)
            this.CmbHandShake.Items.Clear();

            {
                HandShakeItem item = new HandShakeItem { NAME = "なし", HANDSHAKE = Handshake.None };
                this.CmbHandShake.Items.Add(item);
            }
            {
                HandShakeItem item = new HandShakeItem { NAME = "XON/XOFF制御", HANDSHAKE = Handshake.XOnXOff };
                this.CmbHandShake.Items.Add(item);
            }
            {
                HandShakeItem item = new HandShakeItem { NAME = "RTS/CTS制御", HANDSHAKE = Handshake.RequestToSend };
                this.CmbHandShake.Items.Add(item);
            }
            {
                HandShakeItem item = new HandShakeItem { NAME = "XON/XOFF + RTS/CTS制御", HANDSHAKE = Handshake.RequestToSendXOnXOff };
                this.CmbHandShake.Items.Add(item);
            }

            // Index 0 is the first entry, so the default handshake is Handshake.None.
            this.CmbHandShake.SelectedIndex = 0;

            // 送受信データクリア
            this.SndTextBox.Clear();
            this.RcvTextBox.Clear();
        }

        /// <summary>
        /// COMポートコンボボックス再構築
        /// </summary>
        private void MadePortList()
        {
            //  ポート構成コンボボックスのリセット
            this.CmbPortName.Items.Clear();

            //  ポート構成コンボボックスの作成
            foreach (string port in this.PortList)
            {
                // Ports appear in the order GetPortNames returned them.
                this.CmbPortName.Items.Add(port);
            }

            // With no ports found the list stays empty and nothing is selected.
            if (this.CmbPortName.Items.Count > 0)
            {
                //  リスト中から先頭が選択される
                this.CmbPortName.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// フォーム生成
        /// </summary>
        public FormCom()
        {
            InitializeComponent();
        }

        /// <summary>
        /// 通信クラスの設定
        /// </summary>
        /// <param name="com"></param>
        internal void SetComInfo(Common.Com[] com)
        {
            // 接続ボタンが Def.ComPortName[0] を開くので先頭を使う
            this.m_Com = com[0];
        }

        /// <summary>
        /// 画面表示時に実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_Load(object sender, System.EventArgs e)
        {
            //  ポート構成コンボボックスの作成
            InitCom();
            // Must come after InitCom, which fills PortList; run first, the foreach over a null
            // PortList would throw NullReferenceException.
            MadePortList();
        }

        /// <summary>
        /// フォームクローズ時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Form1_FormClosed(object sender, FormClosedEventArgs e)
        {
        }

        /// <summary>
        /// 終了ボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// 接続、切断ボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnConnect_Click(object sender, EventArgs e)
        {
            // While connected (the caption reads 切断), this click takes the disconnect path: it
            // closes the port, restores the caption, disables both start and stop, and returns.
            if (this.BtnConnect.Text == "切断")
            {
                this.m_Com.CloseCom();
                this.BtnConnect.Text = "接続";
                this.BtnEnable.Enabled = false;
                this.BtnDisable.Enabled = false;
                return;
            }

            // The port name comes from Def.ComPortName[0], not from the combo boxes.
            this.m_Com.OpenCom(FenmeLia.Common.Def.ComPortName[0]);

            this.BtnConnect.Text = "切断";

            // Only start is enabled here; stop becomes available after start is pressed.
            this.BtnEnable.Enabled = true;
        }

        /// <summary>
        /// 送信ボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnSend_Click(object sender, EventArgs e)
        {
            // Nothing is computed unless m_Com reports the port open, and empty text is ignored
            // below.
            if (!m_Com.ComOpenCheck())
            {
                return;
            }

            string strSend = this.SndTextBox.Text;

            if (string.IsNullOrEmpty(strSend))
            {
                return;
            }

            try
            {
                // MadeBCC returns the two-digit hex checksum (see its example); the text goes out
                // with it appended, and the box is cleared only after that.
                string bcc = MadeBCC(strSend);
                m_Com.SendCmd(strSend + bcc);

                this.SndTextBox.Clear();
            }
            catch (Exception ex)
            {
                // If an exception is thrown before Clear, the typed text stays in place after the
                // message is shown.
                System.Windows.Forms.MessageBox.Show(ex.Message);

                // エラーログ出力
                string msg = "ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite;
            }
        }

        /// <summary>
        /// 開始ボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnEnable_Click(object sender, EventArgs e)
        {
            // Start and stop are kept mutually exclusive.
            this.BtnEnable.Enabled = false;
            this.BtnDisable.Enabled = true;
        }

        /// <summary>
        /// 停止ボタン押下時の処理
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void BtnDisable_Click(object sender, EventArgs e)
        {
            this.BtnEnable.Enabled = true;
            this.BtnDisable.Enabled = false;

            // Measurement is ended on m_Com after the buttons have been swapped.
            m_Com.MeasermentEnd();
        }

        /// <summary>
        /// ポート名一覧変更時に実行
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CmbPortName_SelectedIndexChanged(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Adds the character code of every character, formats the sum as uppercase hex and keeps
        /// the last two digits, which is the low byte of the sum. Example: "MEAS" gives 77+69+65+83
        /// = 294 = 0x126, returned as "26"; "AB" gives 65+66 = 131 = 0x83, returned as "83".
        /// </summary>
        private string MadeBCC(string measCmdData)
        {
            int LEN = measCmdData.Length;
            int BCCSum = 0;
            string STR = "00";

            try
            {
                for (int i = 0; i < LEN; i++)
                {
                    // Char.Parse of a one-character substring yields that character, which adds to
                    // the int sum as its UTF-16 code.
                    BCCSum += Char.Parse(measCmdData.Substring(i, 1));
                }

                STR = BCCSum.ToString("X");
                STR = STR.Substring(STR.Length - 2, 2);
            }
            catch (Exception ex)
            {
                // On any exception the method writes to the console and returns whatever STR held
                // at that point, starting from "00".
                Console.WriteLine("ERROR:" + ex.Message + ", " + ex.Source + ", " + ex.TargetSite);
            }

            return STR;
        }
    }
}
