/*
 * Gauge settings window: sends Common.Com's gauge commands to the gauge chosen by port and ID
 * (two hex digits), waits for each answer without holding up the window and shows how it ended
 * (Send_Status). Mode 1's fields are listed by name and value; a successful read copies the read
 * data to the write data and shows it, and write sends the values as they stand in the list.
 */
using FenmeLia.Common;
using System;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace FenmeLia
{
    public partial class FormMode : Form
    {
        /// <summary>
        /// One Com per port, indexed by comboBoxPort.SelectedIndex, so it relies on SetComInfo
        /// adding the port names in the same order as this array.
        /// </summary>
        private Common.Com[] m_Com;

        // モード1の項目（宣言順、一覧の行と同じ並び）
        private static readonly FieldInfo[] Mode1Fields = typeof(Mode.Mode1Info).GetFields();

        public FormMode()
        {
            InitializeComponent();
            // Fills the list from the current write data before any port is known.
            ShowMode1();
        }

        /// <summary>
        /// Must run before any button is used, since SendWait indexes m_Com and reads the selected
        /// port and ID.
        /// </summary>
        internal void SetComInfo(Common.Com[] com)
        {
            m_Com = com;
            foreach (string port in Def.ComPortName)
            {
                comboBoxPort.Items.Add(port);
            }
            // The bound is inclusive, so g_maxChannel + 1 IDs are listed, each as two uppercase
            // hex digits (10 shows as "0A").
            for (int i = 0; i <= Def.g_maxChannel; i++)
            {
                comboBoxID.Items.Add(Def.g_chan_id_list[i].ToString("X2"));
            }
            // Selecting the first entries keeps SelectedIndex from being -1 when a button is
            // clicked.
            if (comboBoxPort.Items.Count > 0) comboBoxPort.SelectedIndex = 0;
            if (comboBoxID.Items.Count > 0) comboBoxID.SelectedIndex = 0;
        }

        // 書込データを一覧に表示
        private void ShowMode1()
        {
            // Held as object so that, if Mode1Info is a value type, SetValue changes this one
            // boxed copy, which SetMode1 then assigns back.
            object data = Mode.Mode1WriteData;
            dataGridView1.Rows.Clear();
            foreach (FieldInfo field in Mode1Fields)
            {
                dataGridView1.Rows.Add(field.Name, field.GetValue(data).ToString());
            }
        }

        // 一覧の値を書込データへ
        private void SetMode1()
        {
            object data = Mode.Mode1WriteData;
            for (int i = 0; i < Mode1Fields.Length; i++)
            {
                // Row i holds field i, as ShowMode1 added them; text that the field's type can't
                // parse makes ChangeType throw, so the write command is not sent.
                Mode1Fields[i].SetValue(data, Convert.ChangeType(Convert.ToString(dataGridView1.Rows[i].Cells[1].Value), Mode1Fields[i].FieldType));
            }
            // Assigning back makes the edits stick even when Mode1Info is a struct.
            Mode.Mode1WriteData = (Mode.Mode1Info)data;
        }

        /// <summary>
        /// 選択中のポート・ゲージIDへ送信し、応答を待って結果を表示する
        /// </summary>
        /// <returns>完了ならtrue</returns>
        private async Task<bool> SendWait(Func<Common.Com, string, bool> send)
        {
            Common.Com com = m_Com[comboBoxPort.SelectedIndex];
            labelStatus.Text = "送信中";
            // If the command can't be sent, no answer is awaited.
            if (!send(com, comboBoxID.Text))
            {
                labelStatus.Text = "送信失敗";
                return false;
            }
            // Polls every 50 ms with await, so the window keeps responding while Com is still in
            // START.
            while (com.Send_Status() == Common.Com.SEND_STAT.START)
            {
                await Task.Delay(50);
            }
            Common.Com.SEND_STAT stat = com.Send_Status();
            // Any end state other than END or NAK is shown as a timeout.
            labelStatus.Text = stat == Common.Com.SEND_STAT.END ? "完了" : stat == Common.Com.SEND_STAT.NAK ? "NAK" : "タイムアウト";
            return stat == Common.Com.SEND_STAT.END;
        }

        // 設定モード
        private async void buttonSetting_Click(object sender, EventArgs e)
        {
            await SendWait((com, id) => com.SendCM_Setting(id));
        }

        // 設定読込
        private async void buttonRead_Click(object sender, EventArgs e)
        {
            if (await SendWait((com, id) => com.Send_R1(id)))
            {
                // Only after a completed read is the read data copied to the write data and
                // redisplayed.
                Mode.Mode1ReadToWrite();
                ShowMode1();
            }
        }

        // 設定書込
        private async void buttonWrite_Click(object sender, EventArgs e)
        {
            // The list's values are stored first so that edits in the grid are what gets sent.
            SetMode1();
            await SendWait((com, id) => com.Send_W1(id));
        }

        // 時刻設定
        private async void buttonClock_Click(object sender, EventArgs e)
        {
            Mode.dtDateTime = DateTime.Now;
            await SendWait((com, id) => com.Send_SD(id));
        }

        // ログ取得（CSVはCmdProcが書き出す）
        private async void buttonLogGet_Click(object sender, EventArgs e)
        {
            // The log counter is reset before each log request.
            Def.log_cnt = 0;
            await SendWait((com, id) => com.Send_GL(id));
        }

        // ログ取得終了
        private async void buttonLogEnd_Click(object sender, EventArgs e)
        {
            await SendWait((com, id) => com.Send_GL_END(id));
        }

        // ログ消去
        private async void buttonLogClear_Click(object sender, EventArgs e)
        {
            await SendWait((com, id) => com.Send_DL(id));
        }

        // 計測モードへ戻し、そのポートで計測データの取り込みを始める
        private async void buttonMeas_Click(object sender, EventArgs e)
        {
            // The port is taken before awaiting, so measuring starts on the port chosen at the
            // click even if the selection changes meanwhile.
            Common.Com port = m_Com[comboBoxPort.SelectedIndex];
            await SendWait((com, id) => com.Send_CM_Meas(id));
            // Runs whether or not the command completed.
            port.MeasermentStart();
        }
    }
}
