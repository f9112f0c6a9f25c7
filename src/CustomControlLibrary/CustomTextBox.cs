/*
 * A TextBox that restricts and checks what the user types, according to the kind chosen in
 * CheckedKind. OnKeyPress drops keys that the kind cannot accept, and WndProc drops paste requests
 * when CanPaste is false. InputCheck applies the full rule set for the kind. OnValidating calls
 * InputCheck only when CheckedTiming is Validating, shows the result through an ErrorProvider that
 * it creates on first use, and keeps focus in the box on failure. For Currency, OnLeave turns
 * plain digits into the current culture's currency text and OnEnter turns it back, so the user
 * edits raw digits while the field shows a formatted amount.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;

namespace FenmeLia.CustomControlLibrary
{
    /// <summary>
    /// 入力支援機能付きのTexBox
    /// </summary>
    public partial class CustomTextBox : TextBox
    {
        /// <summary>
        /// Win32 message number for a paste request, whether from a shortcut key or the context
        /// menu; WndProc compares incoming messages against it.
        /// </summary>
        private const int WM_PASTE = 0x302;
        /// <summary>
        /// Stays null until the first check in OnValidating. This control owns it, so Dispose
        /// releases it.
        /// </summary>
        private ErrorProvider errorProvider;
        private InputCheckedKind checkedKind;
        private InputCheckedTiming checkedTiming;
        private bool allowMinus;
        private int decimalPlace;
        private bool usedLimit;
        /// <summary>
        /// Starts as true to match the DefaultValue(true) on CanEmpty; with it, empty text passes
        /// every kind.
        /// </summary>
        private bool canEmpty = true;
        /// <summary>
        /// With UsedLimit on, both bounds are inclusive and both start at 0, so until they are set
        /// only a value of 0 passes.
        /// </summary>
        private decimal maxValue;
        private decimal minValue;
        /// <summary>
        /// Starts as true to match CanPaste's DefaultValue, so pasting is allowed until it is
        /// turned off.
        /// </summary>
        private bool canPaste = true;

        public CustomTextBox()
            : base()
        {
        }

        #region オーバーライドメソッド

        /// <summary>
        /// Runs the check only when CheckedTiming is Validating; any other timing passes straight
        /// to the base handler without touching the error icon.
        /// </summary>
        protected override void OnValidating(System.ComponentModel.CancelEventArgs e)
        {
            if (checkedTiming != InputCheckedTiming.Validating)
            {
                base.OnValidating(e);
                return;
            }
            string errMsg;
            bool result = InputCheck(out errMsg);
            if (errorProvider == null)
            {
                errorProvider = new ErrorProvider();
            }
            // This also runs on success, when errMsg is empty, which clears an icon left by an
            // earlier failure.
            errorProvider.SetError(this, errMsg);
            if (result)
            {
                base.OnValidating(e);
                return;
            }
            // The base handler is skipped on failure, so Validating subscribers only see input
            // that passed, and cancelling keeps focus in the box until the text is fixed.
            e.Cancel = true;
        }

        protected override void OnLeave(System.EventArgs e)
        {
            if (CheckedKind == InputCheckedKind.Currency)
            {
                // The default integer style accepts only digits with an optional sign, so text
                // that is already formatted is left as it is. For example, under a culture with a
                // prefix symbol and digit grouping, "1500" becomes the symbol followed by "1,500".
                if (int.TryParse(this.Text, out int value))
                {
                    this.Text = value.ToString("C");
                }
            }
            base.OnLeave(e);
        }

        protected override void OnEnter(System.EventArgs e)
        {
            if (CheckedKind == InputCheckedKind.Currency)
            {
                // 通貨記号・桁区切り・小数部は今のカルチャの通貨書式による
                if (int.TryParse(this.Text, NumberStyles.Currency, null, out int value))
                {
                    // Only whole amounts come back. A fraction of zeros such as ".00" still
                    // parses, while a non-zero fraction fails, and that text is left unchanged.
                    this.Text = value.ToString();
                }
            }
            base.OnEnter(e);
        }

        /// <summary>
        /// Setting Handled to true discards the character before the base control inserts it.
        /// Backspace (0x08) is always let through so deletion still works. Kinds other than
        /// Currency, Integer and Decimal are not filtered here and are caught only by InputCheck.
        /// </summary>
        protected override void OnKeyPress(System.Windows.Forms.KeyPressEventArgs e)
        {
            if (CheckedKind == InputCheckedKind.Currency)
            {
                // 数字以外は無効にする
                if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    if (e.KeyChar != 0x08) //BackSpace
                    {
                        e.Handled = true;
                    }
                }

            }
            else if (CheckedKind == InputCheckedKind.Integer)
            {
                // A minus sign is accepted only with the caret at position 0 and only once: with
                // "12" and the caret at 0 it gives "-12", and with the caret at 1 it is dropped.
                // When AllowMinus is false, '-' falls to the digit test and is dropped.
                if (allowMinus && e.KeyChar == '-')
                {
                    if (this.SelectionStart != 0
                        || this.Text.IndexOf("-") >= 0)
                    {
                        e.Handled = true;
                    }
                }
                else if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    if (e.KeyChar != 0x08) //BackSpace
                    {
                        e.Handled = true;
                    }
                }
            }
            else if (CheckedKind == InputCheckedKind.Decimal)
            {
                //マイナスを入力した場合
                if (allowMinus && e.KeyChar == '-')
                {
                    if (this.SelectionStart != 0
                        || this.Text.IndexOf("-") >= 0)
                    {
                        e.Handled = true;
                    }
                }
                else if (e.KeyChar == '.')
                {
                    //小数点を入力した場合
                    //既に小数点があるときは無効
                    if (this.Text.StartsWith("-"))
                    {
                        // With a leading minus, a point needs a digit after the sign. "-" alone,
                        // or a caret at index 0 or 1, is rejected; "-3" with the caret at 2 gives
                        // "-3.".
                        if (this.Text.IndexOf(".") >= 0 || this.Text.Length == 1 || this.SelectionStart <= 1)
                        {
                            e.Handled = true;
                        }
                    }
                    else if (this.Text.IndexOf(".") >= 0 || this.Text.Length == 0 || this.SelectionStart <= 0)
                    {
                        e.Handled = true;
                    }
                }
                else if (e.KeyChar < '0' || e.KeyChar > '9')
                {
                    if (e.KeyChar != 0x08) //BackSpace
                    {
                        e.Handled = true;
                    }
                }
            }
            base.OnKeyPress(e);
        }

        protected override void Dispose(bool disposing)
        {
            if (errorProvider != null)
            {
                errorProvider.Dispose();
            }

            base.Dispose(disposing);
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            //Pasteイベントの追加
            //これが無いと、キー入力規制を変更した際に、貼り付けだけは漏れてしまい規制できず
            if (m.Msg == WM_PASTE)
            {
                // Returning without calling base.WndProc swallows the message, so nothing is
                // inserted. When pasting is allowed, pasted text bypasses OnKeyPress and is
                // checked only by InputCheck.
                if (!canPaste)
                {
                    return;
                }
            }
            base.WndProc(ref m);
        }

        #endregion

        #region 追加プロパティの作成

        /// <summary>
        /// 入力チェックの種類
        /// </summary>
        [Category("追加プロパティ 入力チェック")]
        [Description("入力チェックの種類")]
        [Bindable(true)]
        [DefaultValue(InputCheckedKind.None)]
        public InputCheckedKind CheckedKind
        {
            get { return this.checkedKind; }
            set { this.checkedKind = value; }
        }

        /// <summary>
        /// 入力チェックを実施するタイミング
        /// </summary>
        [Category("追加プロパティ 入力チェック")]
        [Description("入力チェックの種類")]
        [Bindable(true)]
        [DefaultValue(InputCheckedTiming.None)]
        public InputCheckedTiming CheckedTiming
        {
            get { return this.checkedTiming; }
            set { this.checkedTiming = value; }
        }

        /// <summary>
        /// 空白の許可
        /// </summary>
        [Category("追加プロパティ 入力制限")]
        [Description("空白の許可")]
        [Bindable(true)]
        [DefaultValue(true)]
        public bool CanEmpty
        {
            get { return this.canEmpty; }
            set { this.canEmpty = value; }
        }

        /// <summary>
        /// 貼り付けの許可
        /// </summary>
        [Category("追加プロパティ 入力制限")]
        [Description("貼り付けの許可")]
        [Bindable(true)]
        [DefaultValue(true)]
        public bool CanPaste
        {
            get { return this.canPaste; }
            set { this.canPaste = value; }
        }


        /// <summary>
        /// マイナスの許容
        /// InputCheckedがIntegerまたはDecimalのときのみ
        /// </summary>
        [Category("追加プロパティ 入力制限")]
        [Description("マイナスの許容\nInputCheckedがIntegerまたはDecimalのときのみ")]
        [Bindable(true)]
        [DefaultValue(false)]
        public bool AllowMinus
        {
            get { return this.allowMinus; }
            set { this.allowMinus = value; }
        }

        /// <summary>
        /// 小数点以下の桁数
        /// InputCheckedがDecimalのときのみ
        /// </summary>
        [Category("追加プロパティ 入力制限")]
        [Description("小数点以下の桁数\nInputCheckedがDecimalのときのみ")]
        [Bindable(true)]
        [DefaultValue(true)]
        public int DecimalPlace
        {
            get { return this.decimalPlace; }
            set { this.decimalPlace = value; }
        }

        /// <summary>
        /// InputCheck applies the MinValue/MaxValue range to the Integer kind as well as to
        /// Decimal.
        /// </summary>
        [Category("追加プロパティ 入力制限")]
        [Description("上限値、下限値を使用するか\nInputCheckedがDecimalのときのみ")]
        [DefaultValue(false)]
        [Bindable(true)]
        public bool UsedLimit
        {
            set { this.usedLimit = value; }
            get { return usedLimit; }
        }

        /// <summary>
        /// Compared inclusively: with MinValue 1 and MaxValue 10, "10" passes and "11" fails.
        /// </summary>
        [Category("追加プロパティ 入力制限")]
        [Description("入力上限値\nUsedLimitが有効かつInputCheckedがDecimalのときのみ")]
        [DefaultValue(true)]
        [Bindable(true)]
        public decimal MaxValue
        {
            set { this.maxValue = value; }
            get { return maxValue; }
        }

        [Category("追加プロパティ 入力制限")]
        [Description("入力下限値\nUsedLimitが有効かつInputCheckedがDecimalのときのみ")]
        [DefaultValue(true)]
        [Bindable(true)]
        public decimal MinValue
        {
            set { this.minValue = value; }
            get { return minValue; }
        }

        /// <summary>
        /// 通貨形式になっていた場合
        /// テキストから数値を抜き出す
        /// </summary>
        [Browsable(false)]
        public int CurrencyValue
        {
            // Returns 0 for empty text or for any kind other than Currency.
            get
            {
                if (CheckedKind == InputCheckedKind.Currency)
                {
                    if (this.Text.Length != 0)
                    {
                        // Removes only the first backslash character and then every comma; the
                        // rest is parsed with the currency style. int.Parse throws FormatException
                        // on text that does not parse.
                        int index = this.Text.IndexOf("\\");
                        string strValue = string.Empty;
                        if (index >= 0)
                        {
                            strValue = this.Text.Remove(index, 1).Replace(",", string.Empty);
                        }
                        else
                        {
                            strValue = this.Text;
                        }
                        return int.Parse(strValue, NumberStyles.Currency);
                    }
                }
                return 0;
            }

            // Ignored unless the kind is Currency; otherwise the value is written as currency text
            // in the current culture.
            set
            {
                if (CheckedKind == InputCheckedKind.Currency)
                {
                    this.Text = value.ToString("C");
                }
            }
        }

        #endregion

        #region 入力チェック

        /// <summary>
        /// 入力チェックをする
        /// </summary>
        /// <param name="errorMessage">エラー内容(戻り値)</param>
        /// <returns>検査結果</returns>
        public bool InputCheck(out string errorMessage)
        {
            // On success errorMessage stays empty. The Decimal kind also rewrites Text to a fixed
            // number of decimals as a side effect, so calling this changes what the user sees.
            errorMessage = string.Empty;
            // Starts as false, so a kind that no case below handles fails with an empty message.
            bool returnValue = false;

            // 入力チェックなしの場合は警告しない
            if (checkedKind == InputCheckedKind.None)
            {
                return true;
            }

            // 空を許可する場合
            if (canEmpty && this.Text.Length == 0)
            {
                // テキストがない場合は警告しない
                returnValue = true;
            }
            else
            {
                string strPattern = string.Empty;

                switch (checkedKind)
                {
                    // 全角か判定
                    case InputCheckedKind.FullSize:
                        // Line breaks are removed before counting, so a multi-line value is judged
                        // only on its characters.
                        int nIndex = this.Text.Replace("\r\n", String.Empty).Length;
                        // In Shift_JIS, full-width characters take two bytes and half-width ones
                        // take one. The byte count equals twice the character count only when
                        // every character is full-width: "あい" gives 2 characters and 4 bytes and
                        // passes, while "あa" gives 2 characters and 3 bytes and fails.
                        if (System.Text.Encoding.GetEncoding("Shift_JIS").GetByteCount(this.Text.Replace("\r\n", String.Empty)) != nIndex * 2)
                        {
                            errorMessage = "全角で入力してください。";
                        }
                        else
                        {
                            returnValue = true;
                        }
                        break;
                    // 整数か判定
                    case InputCheckedKind.Integer:
                        if (allowMinus)
                        {
                            strPattern = @"^-?[0-9]+$";     //プラス又はマイナスの整数
                        }
                        else
                        {
                            strPattern = @"^[0-9]+$";       //プラスの整数
                        }
                        System.Text.RegularExpressions.Regex regInteger = new System.Text.RegularExpressions.Regex(strPattern);
                        if (regInteger.IsMatch(this.Text) == false)
                        {
                            errorMessage = "整数のみ入力してください";
                        }
                        else
                        {
                            if (usedLimit)
                            {
                                // Convert.ToDecimal also handles digit strings too long for int.
                                // The break skips setting returnValue, so an out-of-range value
                                // fails with the range message.
                                if (Convert.ToDecimal(this.Text) > maxValue || Convert.ToDecimal(this.Text) < minValue)
                                {
                                    errorMessage = string.Format("入力範囲は {0} ～ {1} です。", minValue, maxValue);
                                    break;
                                }
                            }
                            returnValue = true;
                        }
                        break;
                    // カタカナか判定
                    case InputCheckedKind.FullSizeKatakana:
                        // Accepts ァ through ヴ plus the long-vowel mark ー.
                        System.Text.RegularExpressions.Regex regFullKana = new System.Text.RegularExpressions.Regex(@"^[ァ-ヴー]+$");
                        if (regFullKana.IsMatch(this.Text) == false)
                        {
                            errorMessage = "全角カタカナのみ入力してください";
                        }
                        else
                        {
                            returnValue = true;
                        }
                        break;
                    // 半角カタカナか判定
                    case InputCheckedKind.HalfSizeKatakana:
                        // The range ｦ to ﾟ covers half-width katakana together with the half-width
                        // voiced and semi-voiced marks.
                        System.Text.RegularExpressions.Regex regHalfKana = new System.Text.RegularExpressions.Regex(@"^[ｦ-ﾟ]+$");
                        if (regHalfKana.IsMatch(this.Text) == false)
                        {
                            errorMessage = "半角カタカナのみ入力してください";
                        }
                        else
                        {
                            returnValue = true;
                        }
                        break;
                    // ひらがなか判定
                    case InputCheckedKind.Hiragana:
                        // Accepts ぁ through ん plus ー.
                        System.Text.RegularExpressions.Regex regHiragana = new System.Text.RegularExpressions.Regex(@"^[ぁ-んー]+$");
                        if (regHiragana.IsMatch(this.Text) == false)
                        {
                            errorMessage = "ひらがなのみ入力してください";
                        }
                        else
                        {
                            returnValue = true;
                        }
                        break;
                    // 郵便番号か判定
                    case InputCheckedKind.ZipCode:
                        // Exactly three digits, a hyphen, then four digits; the same seven digits
                        // with no hyphen fail.
                        System.Text.RegularExpressions.Regex regZipCode = new System.Text.RegularExpressions.Regex(@"^[0-9]{3}[-][0-9]{4}$");
                        if (regZipCode.IsMatch(this.Text) == false)
                        {
                            errorMessage = "郵便番号を入力してください";
                        }
                        else
                        {
                            returnValue = true;
                        }
                        break;
                    // 少数か判定
                    case InputCheckedKind.Decimal:
                        if (decimalPlace == 0)
                        {
                            strPattern = allowMinus ? @"^-?[0-9]+$" : @"^[0-9]+$";
                        }
                        else
                        {
                            // With DecimalPlace 2 and AllowMinus on, the pattern becomes
                            // ^-?[0-9]+([.]?[0-9]{0,2})?$. "12.3" passes and "12.345" fails.
                            strPattern = string.Format(@"^{0}{1}{2}{3}",
                                allowMinus ? "-?" : string.Empty,   //マイナスが入っていれば
                                "[0-9]+([.]?[0-9]{0,",      //整数部分と小数点
                                decimalPlace,               //小数の桁数
                                "})?$");                    //小数部分(なければOK)
                        }

                        System.Text.RegularExpressions.Regex regDecimal = new System.Text.RegularExpressions.Regex(strPattern);
                        if (regDecimal.IsMatch(this.Text) == false)
                        {
                            errorMessage = string.Format("小数点以下が{0}桁以下の実数を入力してください", decimalPlace);
                        }
                        else
                        {
                            //フォーマットの変更
                            //入力した値が違うので、再設定する
                            if (decimalPlace != 0)
                            {
                                string formatString = string.Format("F{0}", decimalPlace);
                                // Pads or rounds to the configured number of places, so "12.3"
                                // with 2 places becomes "12.30". The range check below reads this
                                // rewritten text.
                                this.Text = Convert.ToDecimal(this.Text).ToString(formatString);
                            }

                            if (usedLimit)
                            {
                                if (Convert.ToDecimal(this.Text) > maxValue || Convert.ToDecimal(this.Text) < minValue)
                                {
                                    errorMessage = string.Format("入力範囲は {0} ～ {1} です。", minValue, maxValue);
                                    break;
                                }
                            }
                            returnValue = true;
                        }
                        break;
                    // 電話番号か判定
                    case InputCheckedKind.Tel:
                        // Three hyphen-separated groups: 2 to 5 digits, 1 to 4 digits, then
                        // exactly 4 digits.
                        System.Text.RegularExpressions.Regex regTel = new System.Text.RegularExpressions.Regex(@"^[0-9]{2,5}-[0-9]{1,4}-[0-9]{4}$");
                        if (regTel.IsMatch(this.Text) == false)
                        {
                            errorMessage = "電話番号を入力してください";
                        }
                        else
                        {
                            returnValue = true;
                        }
                        break;
                    // 通貨か判定
                    case InputCheckedKind.Currency:
                        // Text with a backslash has it and its commas removed. Other text is
                        // parsed as currency text in the current culture and reduced to plain
                        // digits. Either way, the result must be digits only, so negative amounts
                        // fail, and unparsable text is tested as it stands.
                        int attIndex = this.Text.IndexOf("\\");
                        string tempStr = string.Empty;
                        if (attIndex >= 0)
                        {
                            tempStr = this.Text.Remove(attIndex, 1).Replace(",", string.Empty);
                        }
                        else
                        {
                            tempStr = int.TryParse(this.Text, NumberStyles.Currency, null, out int value) ? value.ToString() : this.Text;
                        }
                        System.Text.RegularExpressions.Regex regCurrency = new System.Text.RegularExpressions.Regex(@"^[0-9]+$");
                        if (regCurrency.IsMatch(tempStr) == false)
                        {
                            errorMessage = "通貨表記にしてください。";
                        }
                        else
                        {
                            returnValue = true;
                        }
                        break;
                }
            }
            return returnValue;
        }

        #endregion
    }
}
