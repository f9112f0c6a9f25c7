/*
 * Lets the user edit, for every channel, the unit, unit comment, coefficient, two offsets, upper
 * and lower limits, low-battery level and shown decimal places, plus three warning colours.
 * SettingElse_Load builds the grid from the global Def arrays through GridDisp, with one row per
 * channel. Grid events and two overlay combo boxes change only the cell values, and the colour
 * buttons change only their own BackColor. Nothing reaches Def until cmdOk_Click reads every row
 * back, writes the Def arrays and colours, and calls Def.SetAutoTaniCheck. The fields l_cellRow
 * and l_cellCol hold the cell last clicked, entered or edited, and the handlers share them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;

using FenmeLia.Common;


namespace FenmeLia
{
    public partial class SettingElse : Form
    {
        private string[] PatxtBox = Enumerable.Repeat("0", 128).ToArray();
        private string[] VAtxtBox = Enumerable.Repeat("0", 128).ToArray();
        private int[] slct = Enumerable.Repeat(1, Def.CH_MAX).ToArray();

        /// <summary>
        /// Column indexes in the order the designer adds the columns: 0 is the channel label, 1
        /// unit, 2 comment, 3 coefficient, 4 and 5 offsets, 6 the scale button text, 7 upper limit,
        /// 8 lower limit, 9 low battery, 10 decimal places.
        /// </summary>
        private const int C_TANI = 1;
        private const int C_COMMENT = 2;
        private const int C_KEISU = 3;
        private const int C_OFF1 = 4;
        private const int C_OFF2 = 5;
        private const int C_SCALE = 6;

        /// <summary>
        /// C_COL_HI and C_COL_LO are the upper and lower limit value columns. They are not colour
        /// columns.
        /// </summary>
        private const int C_COL_HI = 7;
        private const int C_COL_LO = 8;
        private const int C_BAT_LOW = 9;

        private const int C_POINT = 10;
        /// <summary>
        /// The last column index, the same as C_POINT. GridDisp uses it as the inclusive bound when
        /// centring the headers.
        /// </summary>
        private const int C_MAX_COL = 10;

        /// <summary>
        /// The row and column of the cell last recorded by the click, enter, end-edit, scroll and
        /// content-click handlers. The combo and key handlers write to or test this cell, not
        /// always CurrentCell.
        /// </summary>
        public int l_cellRow = 0;
        public int l_cellCol = 0;
        public Color l_BkColor;
        /// <summary>
        /// Holds the text or marker last written back to a limit cell by dataGridView1_CellEndEdit.
        /// </summary>
        private string l_cellEdit = "";

        public SettingElse()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Loads the three warning colours from Def onto the buttons. It enables the controls,
        /// fills the grid and selects the first channel's unit cell.
        /// </summary>
        private void SettingElse_Load(object sender, EventArgs e)
        {

            // ラベルの色
            cmdUpperBkCol.BackColor = Def.g_col_UpperLimitBkCol;
            cmdLowerBkCol.BackColor = Def.g_col_LowerLimitBkCol;
            cmdLowBattCol.BackColor = Def.g_col_BattBkCol;

            // 条件でOk Cancel釦などの使用可、不可属性をセットする
            dataGridView1.ReadOnly = false;
            // ReadOnly is set to false just above, so chk comes out true here and all four buttons
            // are enabled.
            bool chk;
            if (dataGridView1.ReadOnly == true)
            {
                chk = false;
            }
            else
            {
                chk = true;
            }

            cmdUpperBkCol.Enabled = chk;
            cmdLowerBkCol.Enabled = chk;
            cmdLowBattCol.Enabled = chk;
            cmdOk.Enabled = chk;

            GridDisp();

            // The indexer takes the column first, so this selects column 1 (unit) of row 0.
            dataGridView1.CurrentCell = dataGridView1[1, 0];

        }

        /// <summary>
        /// Rebuilds every row from the Def arrays. The unit and decimal-place columns are locked
        /// against typing, so they can be changed only through the overlay combo boxes.
        /// </summary>
        private void GridDisp()
        {

            dataGridView1.Rows.Clear();

            dataGridView1.Columns[0].ReadOnly = true;
            
            dataGridView1.Columns[1].ReadOnly = true;
            dataGridView1.Columns[C_MAX_COL].ReadOnly = true;
            

            int i;

            // ヘッダー項目の位置調整
            for (i = 0; i <= C_MAX_COL; i++)
            {
                dataGridView1.Columns[i].HeaderCell.Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
            }

            // The loop bound is inclusive, so g_maxChannel + 1 rows are added. Row i always maps
            // to channel i, and cmdOk_Click relies on this when it reads the rows back.
            for (i = 0; i <= Def.g_maxChannel; i++)
            {
                string lowerText, battText, off1Text, off2Text;
                string upperText;
                // A check value of 0 shows the limit as "無効" instead of its number. The stored
                // number is kept in Def so it can be brought back later.
                if (Def.g_chkUpperLimit[i] == 0)
                {
                    upperText = "無効";
                }
                else
                {
                    upperText = Def.g_sglUpperLimit[i].ToString();
                }

                if (Def.g_chkLowerLimit[i] == 0)
                {
                    lowerText = "無効";
                }
                else
                {
                    lowerText = Def.g_sglLowerLimit[i].ToString();
                }

                battText = Def.g_sglBattLevelLimit[i].ToString();
                off1Text = Def.g_sglOff1Val[i].ToString();
                off2Text = Def.g_sglOff2Val[i].ToString();
                // A negative stored value shows as "無効", and other values show as numbers. For
                // example, -1 gives "無効" and 2 gives "2". cmdOk_Click turns "無効" back into -1.
                string pointText = Val(Def.g_intDispPoint[i].ToString()) < 0.0 ? "無効" : Val(Def.g_intDispPoint[i].ToString()).ToString();

                // The array order must match the column constants. The label is 1-based, so
                // channel index 0 shows as "ch1", and the scale column shows the fixed button
                // text.
                dataGridView1.Rows.Add(new object[] { 
                     "ch" + Strings.Format(i+1) , 
                     Def.g_strMenuTani[i],
                     Def.g_strTaniComment[i],
                     Def.g_sglKeisuVal[i],
                     off1Text,
                     off2Text, 
                     "変換...", 
                     upperText, 
                     lowerText,
                     battText ,
                     pointText

                });
                
            }

            // 単位
            ComboInit_Tani();
            // Both combos stay hidden until dataGridView1_CellClick places one over a cell.
            cmbTani.Visible = false;

            ComboInit_Point();
            cmbDispPoint.Visible = false;

        }

        /// <summary>
        /// A first click on a cell only records its position. A second click on the same recorded
        /// cell opens the overlay combo for the unit or decimal-place column. Other columns are
        /// edited by the grid itself.
        /// </summary>
        private void dataGridView1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // 1回目のクリック時の座標を取得する
            if (l_cellRow == dataGridView1.CurrentCell.RowIndex & l_cellCol == dataGridView1.CurrentCell.ColumnIndex)
            {

                // 単位
                if (l_cellCol == C_TANI & dataGridView1.ReadOnly == false)
                {                              
                    // The cell rectangle is relative to the grid, so the grid's own position is
                    // added to place the combo on the form.
                    System.Drawing.Rectangle cellRect = dataGridView1.GetCellDisplayRectangle(dataGridView1.CurrentCell.ColumnIndex, dataGridView1.CurrentCell.RowIndex, false);
                    this.cmbTani.Top = cellRect.Top + dataGridView1.Top;
                    this.cmbTani.Left = cellRect.Left + dataGridView1.Left;
                    this.cmbTani.Width = cellRect.Width;
                    this.cmbTani.Height = cellRect.Height;
                    // This copies the cell's current text into the combo, and the cell value must
                    // not be null here.
                    this.cmbTani.Text = dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value.ToString();
                    this.cmbTani.Visible = true;
                    this.cmbTani.Focus();
                    return;
                }

                if (l_cellCol == C_POINT & dataGridView1.ReadOnly == false)
                {
                    System.Drawing.Rectangle cellRect = dataGridView1.GetCellDisplayRectangle(dataGridView1.CurrentCell.ColumnIndex, dataGridView1.CurrentCell.RowIndex, false);
                    this.cmbDispPoint.Top = cellRect.Top + dataGridView1.Top;
                    this.cmbDispPoint.Left = cellRect.Left + dataGridView1.Left;
                    this.cmbDispPoint.Width = cellRect.Width;
                    this.cmbDispPoint.Height = cellRect.Height;
                    this.cmbDispPoint.Text = dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value.ToString();
                    this.cmbDispPoint.Visible = true;
                    this.cmbDispPoint.Focus();
                    return;
                }
                
            }
            else
            {
                l_cellRow = dataGridView1.CurrentCell.RowIndex;
                l_cellCol = dataGridView1.CurrentCell.ColumnIndex;
            }
        }


        /// <summary>
        /// 単位
        /// </summary>
        private void cmbTani_Leave(object sender, EventArgs e)
        {
            if (cmbTani.Visible)
            {
                dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = cmbTani.Text;
                this.cmbTani.Visible = false;
            }
        }

        /// <summary>
        /// データ点数表示
        /// </summary>
        private void cmbDispPoint_Leave(object sender, EventArgs e)
        {
            if (cmbDispPoint.Visible)
            {
                dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = cmbDispPoint.Text;
                this.cmbDispPoint.Visible = false;
            }
        }

        /// <summary>
        /// Fills the unit choices. The combo is not a drop-down list, so text not in this list can
        /// also be typed and saved.
        /// </summary>
        private void ComboInit_Tani()
        {
            this.cmbTani.Items.Clear();
            this.cmbTani.Items.Add("自動");
            this.cmbTani.Items.Add("Pa");
            this.cmbTani.Items.Add("hPa");
            this.cmbTani.Items.Add("kPa");
            this.cmbTani.Items.Add("kPaA");
            this.cmbTani.Items.Add("MPa");
            this.cmbTani.Items.Add("atm");
            this.cmbTani.Items.Add("toor");
            this.cmbTani.Items.Add("psi");
            this.cmbTani.Items.Add("mbar");
            this.cmbTani.Items.Add("bar");
            this.cmbTani.Items.Add("mmHg");
            this.cmbTani.Items.Add("cmHg");
            this.cmbTani.Items.Add("inchHg");
            this.cmbTani.Items.Add("mmH2O");
            this.cmbTani.Items.Add("cmH2O");
            this.cmbTani.Items.Add("inchH2OO");
            this.cmbTani.Items.Add("kgf/cm2");

        }

        /// <summary>
        /// "無効" leads the list and maps to -1 when saved. The rest are decimal place counts from 0
        /// to 4.
        /// </summary>
        private void ComboInit_Point()
        {
            this.cmbDispPoint.Items.Clear();
            this.cmbDispPoint.Items.Add("無効");
            this.cmbDispPoint.Items.Add("0");
            this.cmbDispPoint.Items.Add("1");
            this.cmbDispPoint.Items.Add("2");
            this.cmbDispPoint.Items.Add("3");
            this.cmbDispPoint.Items.Add("4");           
        }

        /// <summary>
        /// Asc("\r") is 13, the value of Keys.Enter, so only Enter commits. Column 1 is the unit
        /// column. Handled stops the key from being processed further.
        /// </summary>
        private void cmbTani_KeyDown(object sender, KeyEventArgs e)
        {
            if (Microsoft.VisualBasic.Strings.Asc("\r") == (int)e.KeyCode)
            {
                if (dataGridView1.CurrentCell.ColumnIndex == 1)
                {
                    dataGridView1.CurrentCell.Value = cmbTani.Text;
                    this.cmbTani.Visible = false;
                    e.Handled = true;
                }
                
            }
        }

        private void cmbDispPoint_KeyDown(object sender, KeyEventArgs e)
        {
            if (Microsoft.VisualBasic.Strings.Asc("\r") == (int)e.KeyCode)
            {
                if (dataGridView1.CurrentCell.ColumnIndex == C_POINT)
                {
                    dataGridView1.CurrentCell.Value = cmbDispPoint.Text;
                    this.cmbDispPoint.Visible = false;
                    e.Handled = true;
                }

            }
        }

        // グリッドが見えなくなったとき
        private void dataGridView1_Scroll(object sender, ScrollEventArgs e)
        {

            if (cmbTani.Visible) 
            {
                System.Drawing.Rectangle cellRect = dataGridView1.GetCellDisplayRectangle(dataGridView1.CurrentCell.ColumnIndex, dataGridView1.CurrentCell.RowIndex, false);
                this.cmbTani.Top = cellRect.Top + dataGridView1.Top;
                this.cmbTani.Left = cellRect.Left + dataGridView1.Left;
                this.cmbTani.Width = cellRect.Width;
                this.cmbTani.Height = cellRect.Height;
                l_cellRow = dataGridView1.CurrentCell.RowIndex;
                l_cellCol = dataGridView1.CurrentCell.ColumnIndex;
            }
            else if (cmbDispPoint.Visible) 
            { 
                System.Drawing.Rectangle cellRect = dataGridView1.GetCellDisplayRectangle(dataGridView1.CurrentCell.ColumnIndex, dataGridView1.CurrentCell.RowIndex, false);
                this.cmbDispPoint.Top = cellRect.Top + dataGridView1.Top;
                this.cmbDispPoint.Left = cellRect.Left + dataGridView1.Left;
                this.cmbDispPoint.Width = cellRect.Width;
                this.cmbDispPoint.Height = cellRect.Height;
                l_cellRow = dataGridView1.CurrentCell.RowIndex;
                l_cellCol = dataGridView1.CurrentCell.ColumnIndex;
            }
        }

        /// <summary>
        /// Copies every row back into the Def arrays and the three button colours into Def, then
        /// closes. Cancel closes without any of this, so grid changes are lost.
        /// </summary>
        private void cmdOk_Click(object sender, EventArgs e)
        {
            if (dataGridView1.ReadOnly == true)
            {
                return;
            }
            

            // ラベルの色
            Def.g_col_UpperLimitBkCol = cmdUpperBkCol.BackColor;
            Def.g_col_LowerLimitBkCol = cmdLowerBkCol.BackColor;
            Def.g_col_BattBkCol = cmdLowBattCol.BackColor;

            // テキスト   
            for (int i = 0; i <= Def.g_maxChannel; i++)
            {
                // The defaults cover empty or null cells. Unit falls back to "MPa", comment to
                // empty, and coefficient to 1.
                Def.g_strMenuTani[i] = ConvObjToString(dataGridView1.Rows[i].Cells[C_TANI].Value, "MPa");
                Def.g_strTaniComment[i] = ConvObjToString(dataGridView1.Rows[i].Cells[C_COMMENT].Value, "");
                Def.g_sglKeisuVal[i] = ConvObjToSingle(dataGridView1.Rows[i].Cells[C_KEISU].Value, 1);

                // A limit set to "無効" only clears its check flag. The old limit value stays in
                // Def, which dataGridView1_CellBeginEdit and dataGridView1_PreviewKeyDown read to
                // restore it.
                if (dataGridView1.Rows[i].Cells[C_COL_HI].Value.ToString() == "無効")
                {
                    Def.g_chkUpperLimit[i] = 0;
                }
                else
                {
                    Def.g_chkUpperLimit[i] = 1;
                    Def.g_sglUpperLimit[i] = (float)Val(dataGridView1.Rows[i].Cells[C_COL_HI].Value.ToString());
                }

                if (dataGridView1.Rows[i].Cells[C_COL_LO].Value.ToString() == "無効")
                {
                    Def.g_chkLowerLimit[i] = 0;
                }
                else
                {
                    Def.g_chkLowerLimit[i] = 1;
                    Def.g_sglLowerLimit[i] = (float)Val(dataGridView1.Rows[i].Cells[C_COL_LO].Value.ToString());
                }

                if (dataGridView1.Rows[i].Cells[C_POINT].Value.ToString() == "無効")
                {
                    Def.g_intDispPoint[i] = -1;
                }
                else
                {
                    // Non-numeric text gives 0 through Val. The (int) cast drops any fraction, so
                    // 2.7 is stored as 2.
                    Def.g_intDispPoint[i] = (int)Val(dataGridView1.Rows[i].Cells[C_POINT].Value.ToString());
                }

                // Battery level and both offsets fall back to 1 only when the cell is null or
                // empty. Numeric text is parsed by Conversion.Val.
                Def.g_sglBattLevelLimit[i] = ConvObjToSingle(dataGridView1.Rows[i].Cells[C_BAT_LOW].Value, 1);
                Def.g_sglOff1Val[i] = ConvObjToSingle(dataGridView1.Rows[i].Cells[C_OFF1].Value, 1);
                Def.g_sglOff2Val[i] = ConvObjToSingle(dataGridView1.Rows[i].Cells[C_OFF2].Value, 1);
            }

            // This runs after every channel's values are stored in Def.
            Def.SetAutoTaniCheck();
            this.Close();
        }

        // テキストから値を取得
        private float ConvObjToSingle(object p_obj, float p_val)
        {
            if (Information.IsNothing(p_obj))
            {
                return p_val;
            }

            if (p_obj.ToString() == "")
            {
                return p_val;
            }

            return (float)Conversion.Val(p_obj.ToString());
        }

        // テキストから値を取得
        private string ConvObjToString(object p_obj, string p_str)
        {
            if (Information.IsNothing(p_obj))
            {
                return p_str;
            }

            if (p_obj.ToString() == "")
            {
                return p_str;
            }

            return p_obj.ToString();

        }

        // 文字を数値に変換
        private double Val(string stTarget)
        {
            if (stTarget == null)
            {
                return 0;
            }

            int i;
            int len = stTarget.Length;

            for (i = 0; i < len; i++)
            {
                char c = stTarget[i];
                /*空白、TABはスルー*/
                if (c != ' ' && c != '　' && c != '\t' && c != '\n' && c != '\r')
                {
                    break;
                }
            }

            /*最後までいった*/
            if (i >= len) return 0;

            bool fMinus = false;
            // Only one sign is read, right after any leading blanks. A sign anywhere else ends the
            // number.
            switch (stTarget[i])
            {
                case '+':
                    i++;
                    break;
                case '-':
                    fMinus = true;
                    i++;
                    break;
            }

            int iIntDights = 0;                    /*整数部桁数*/
            int iFloatDigits = 0;                  /*小数部桁数*/
            double dNum = 0;                       /*変換後数値*/
            bool fPoint = false;                   /*.通過済みフラグ*/
            bool fEOrD = false;                    /*e|d通過済みフラグ*/
            bool fEnd = false;                     /*数値部終了フラグ*/



            while (i < len && !fEnd)
            {
                char c = stTarget[i];
                switch (c)
                {
                    case ' ':
                    case '　':
                    case '\t':
                    case '\n':
                    case '\r':
                        /*空白、TABはスルー*/
                        i++;
                        break;
                    case '0':
                        i++;
                        // Zeros before the first non-zero digit and before any point are not
                        // counted as digits. For "0.05": the first 0 is skipped, the point sets
                        // iFloatDigits = 0, then 0 and 5 give iIntDights = 2 and dNum = 5.
                        if (iIntDights != 0 || fPoint)
                        {
                            iIntDights++;
                            dNum = dNum * 10 + double.Parse(c.ToString());
                        }
                        break;
                    case '1':
                    case '2':
                    case '3':
                    case '4':
                    case '5':
                    case '6':
                    case '7':
                    case '8':
                    case '9':
                        i++;
                        iIntDights++;
                        dNum = dNum * 10 + double.Parse(c.ToString());
                        break;
                    case '.':
                        i++;
                        // A second point ends the number, so "1.2.3" gives 1.2.
                        if (fPoint)  /*.が2個出現したら終了*/
                        {
                            fEnd = true;
                            break;
                        }
                        fPoint = true;
                        // Stores how many digits came before the point. iIntDights minus this is
                        // later the number of digits after it.
                        iFloatDigits = iIntDights;
                        break;
                    case 'e':
                    case 'E':
                    // Both 'd' and 'e' mark an exponent. Whatever follows is read by the exponent
                    // loop below, not by this one.
                    case 'd':
                    case 'D':
                        fEOrD = true;
                        i++;
                        fEnd = true;
                        break;
                    default:
                        fEnd = true;
                        break;
                }
            }

            int iFDiff = 0;
            if (fPoint)
            {
                // This is the count of digits after the point. For "12.5": dNum = 125, iIntDights
                // = 3, iFloatDigits = 2, so iFDiff = 1.
                iFDiff = iIntDights - iFloatDigits;
            }
            if (fEOrD)
            {
                bool fPlMi = false;
                bool isMinus = false;
                bool fEEnd = false;
                double eNum = 0;                       /*変換後数値*/
                while (i < len && !fEEnd)
                {
                    char c = stTarget[i];
                    switch (c)
                    {
                        case ' ':
                        case '　':
                        case '\t':
                        case '\n':
                        case '\r':
                            /*空白、TABはスルー*/
                            i++;
                            break;

                        case '0':
                        case '1':
                        case '2':
                        case '3':
                        case '4':
                        case '5':
                        case '6':
                        case '7':
                        case '8':
                        case '9':
                            eNum = eNum * 10 + double.Parse(c.ToString());
                            i++;
                            break;

                        // One sign is taken in the exponent part. A second sign ends the exponent.
                        case '+':
                            if (fPlMi)
                            {
                                fEEnd = true;
                                break;
                            }
                            fPlMi = true;
                            i++;
                            break;

                        case '-':
                            if (fPlMi)
                            {
                                fEEnd = true;
                                break;
                            }
                            fPlMi = true;
                            isMinus = true;
                            i++;
                            break;

                        default:
                            fEEnd = true;
                            break;
                    }
                }

                // The decimal shift is folded into the exponent. For "1.5e3": dNum = 15 and iFDiff
                // = 1, so eNum = 3 - 1 = 2, giving 1500. For "1.5e-3": eNum = 3 + 1 = 4, giving 15
                // × 10^-4 = 0.0015.
                if (isMinus)
                {
                    eNum = eNum + iFDiff;
                    dNum = dNum * Math.Pow(10, -eNum);
                }
                else
                {
                    eNum = eNum - iFDiff;
                    dNum = dNum * Math.Pow(10, eNum);
                }

            }
            else if (fPoint && (iFDiff != 0))
            {
                // Without an exponent, the digit count after the point sets the divisor. For
                // example, 125 / 10^1 = 12.5.
                dNum = dNum / Math.Pow(10, iFDiff);
            }


            // A result too large for a double gives 0, not infinity.
            if (double.IsInfinity(dNum))
            {
                return 0;
            }

            if (fMinus)
            {
                return -dNum;
            }
            return dNum;
        }

        /// <summary>
        /// Takes a substring with a 1-based start. It throws when start is below 1 or len is
        /// negative, and returns "" when str is null or shorter than start. When too few characters
        /// remain, it returns the rest. For example, Mid("abc", 2, 5) gives "bc".
        /// </summary>
        private String Mid(String str, int start, int len)
        {
            if (start <= 0)
                throw new System.ArgumentException("引数'start'は1以上でなければなりません。");
            if (len < 0)
                throw new System.ArgumentException("引数'len'は0以上でなければなりません。");

            if ((str == null) || (str.Length < start))
                return "";
            if (str.Length < (start + len))
                return str.Substring(start - 1);

            return str.Substring(start - 1, len);
        }

        /// <summary>
        /// Entering a limit cell records it. It unlocks the whole limit column only when the cell
        /// holds a number, so a "無効" cell is changed with Space instead.
        /// </summary>
        private void dataGridView1_CellEnter(object sender, DataGridViewCellEventArgs e)
        {
            int columnIndex, rowIndex;
            columnIndex = e.ColumnIndex;
            rowIndex = e.RowIndex;

            // 上限下限の上側けたにフォーカスが当たったとき編集可にする
            if (columnIndex == C_COL_LO | columnIndex == C_COL_HI)
                {
                    
                l_cellCol = columnIndex;
                l_cellRow = rowIndex;

                if (dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value.ToString() != "無効")
                    {
                        dataGridView1.Columns[l_cellCol].ReadOnly = false;
                    }
                }
        }

        /// <summary>
        /// Normalises a cell after typing. The column decides the default used for empty input, and
        /// failures fall back to "無効" or to a number.
        /// </summary>
        private void dataGridView1_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {

            int i = e.ColumnIndex;
            int j = e.RowIndex;


            if (i < 0) return;
            if (j < 0) return;

            if ((i == C_COL_LO) | (i == C_COL_HI))
            {
                l_cellCol = i; 
                l_cellRow = j;

                try
                {
                    // An emptied limit cell, or one starting with a space, becomes "無効", which
                    // switches the limit off. Other text is stored as the double from
                    // Conversion.Val, so "abc" becomes 0.
                    if(dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value == null)
                    {
                        l_cellEdit = "無効";
                        dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = l_cellEdit;
                    }
                    else if (Mid(dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value.ToString(), 1, 1) == " ")
                    {
                        l_cellEdit = "無効";
                        dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = l_cellEdit;
                    }
                    else
                    {
                        l_cellEdit = dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value.ToString();
                        dataGridView1.Rows[l_cellRow].Cells[i].Value = Conversion.Val(l_cellEdit);
                    }
                }
                catch (Exception)
                {
                    l_cellEdit = "無効";
                    dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = l_cellEdit;
                }

            }
            else if (i == C_KEISU)
            {
                object keisu = dataGridView1.Rows[j].Cells[i].Value;
                float keisuVal = ConvObjToSingle(keisu, 1);
                dataGridView1.Rows[j].Cells[i].Value = keisuVal;
            }
            else if (i == C_COMMENT)
            {
                object strTaniComment = dataGridView1.Rows[j].Cells[i].Value;
                string taniComment = ConvObjToString(strTaniComment, "");
                dataGridView1.Rows[j].Cells[i].Value = taniComment;
            }
            else if (i == C_OFF1 | i == C_OFF2)
            {
                object offset = dataGridView1.Rows[j].Cells[i].Value;
                // Offsets default to 0 here when emptied, while the coefficient above defaults to
                // 1.
                float offsetVal1 = ConvObjToSingle(offset, 0);
                dataGridView1.Rows[j].Cells[i].Value = offsetVal1;
            }
            else if (i == C_POINT)
            {
                object intDispPoint = dataGridView1.Rows[j].Cells[i].Value;
                // The decimal-place value is stored as a float. Typed "無効" parses to 0, not to the
                // "無効" marker.
                float Point = ConvObjToSingle(intDispPoint, 0);
                dataGridView1.Rows[j].Cells[i].Value = Point;
            }
            else if (i == C_BAT_LOW)
            {
                object btry = dataGridView1.Rows[j].Cells[i].Value;
                float btryLow = ConvObjToSingle(btry, 0);
                // A battery level that is empty or parses to 0 is replaced with 7. For example,
                // typing "" stores 7.
                if(btryLow == 0)
                {
                    btryLow = 7;
                }
                dataGridView1.Rows[j].Cells[i].Value = btryLow;
            }

        }

        /// <summary>
        /// Before a limit or decimal-place cell showing "無効" opens for editing, the stored Def
        /// value replaces the marker. The user then edits a number instead of the marker.
        /// </summary>
        private void dataGridView1_CellBeginEdit(object sender, DataGridViewCellCancelEventArgs e)
        {

            int i, j;
            float res = 0;              // 仮のパ値

            i = e.ColumnIndex;
            j = e.RowIndex;

            if(i < 0) return;
            if(j < 0) return;

            if((i == C_COL_HI | i == C_COL_LO | i == C_POINT) && dataGridView1.Rows[j].Cells[i].Value.ToString() == "無効")
            {

                // 無効の場合は有効値を取得して変えやすくするため再設定しておく
                if (i == C_COL_HI)
                {
                    res = Def.g_sglUpperLimit[j];
                }
                else if (i == C_COL_LO)
                {
                    res = Def.g_sglLowerLimit[j];
                }
                else if (i == C_POINT)
                {
                    res = Def.g_intDispPoint[j];
                }

                dataGridView1.Rows[j].Cells[i].Value = res;
            }
        }

        /// <summary>
        /// In a limit column, Space switches the recorded cell between "無効" and the value stored in
        /// Def. Any other key unlocks the column again for normal typing.
        /// </summary>
        private void dataGridView1_PreviewKeyDown(object sender, PreviewKeyDownEventArgs e)
        {

            // 上限値下限値のオフ有効スペースバー入力
            if ((l_cellCol == C_COL_LO | l_cellCol == C_COL_HI) && dataGridView1.ReadOnly == false)
            {
                // スペースバー押下時
                if (e.KeyValue == (int)Keys.Space)
                {

                    // Locking the column first means the Space press is only used as a toggle and
                    // does not open an edit on the cell.
                    dataGridView1.Columns[l_cellCol].ReadOnly = true;

                    // 上限値下限値無効値設定
                    // TrueFalse反転：無効の時
                    if (dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value.ToString() == "無効")
                        {

                            // 下限値
                            if (l_cellCol == C_COL_LO)
                            {
                                dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = Def.g_sglLowerLimit[l_cellRow];
                            }
                            // 上限値
                            else if (l_cellCol == C_COL_HI)
                            {
                                dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = Def.g_sglUpperLimit[l_cellRow];
                            }
                            // データ点数
                            else if (l_cellCol == C_POINT)
                            {
                                dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = Def.g_intDispPoint[l_cellRow];
                            }
                        }
                        else
                        {
                            dataGridView1.Rows[l_cellRow].Cells[l_cellCol].Value = "無効";
                        }
                }
                else
                {
                    dataGridView1.Columns[l_cellCol].ReadOnly = false;
                }
            }

        }



       /// <summary>
       /// Records the clicked cell. A click on the scale column opens frmAutoCalc as a modal
       /// dialog, passing this form so its public fields and grid can be reached.
       /// </summary>
       private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex >= 0 & e.RowIndex >= 0)
            {

                // クリックしたcell位置を取得
                this.l_cellCol = e.ColumnIndex;
                this.l_cellRow = e.RowIndex;

                // 変換
                if (l_cellCol == C_SCALE & dataGridView1.ReadOnly == false)
                {
                    frmAutoCalc f = new frmAutoCalc(this);
                    f.ShowDialog();
                    // A form shown with ShowDialog is not disposed when it closes, so it is
                    // disposed here.
                    f.Dispose();
                }

            }
        }

        /// <summary>
        /// The dialog starts from the colour saved in Def, not from the button's current colour. A
        /// chosen colour stays only on the button until OK copies it into Def.
        /// </summary>
        private void cmdUpperBkCol_Click(object sender, EventArgs e)
        {


            ColorDialog1.Color = Def.g_col_UpperLimitBkCol;
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
            {
                cmdUpperBkCol.BackColor = ColorDialog1.Color;
            }


        }

        private void cmdLowerBkCol_Click(object sender, EventArgs e)
        {

            ColorDialog1.Color = Def.g_col_LowerLimitBkCol;
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
            {
                cmdLowerBkCol.BackColor = ColorDialog1.Color;
            }


        }

        private void cmdLowBattCol_Click(object sender, EventArgs e)
        {

            ColorDialog1.Color = Def.g_col_BattBkCol;
            if (ColorDialog1.ShowDialog() == DialogResult.OK)
            {
                cmdLowBattCol.BackColor = ColorDialog1.Color;
            }

        }

        /// <summary>
        /// Closes without writing anything to Def, so all grid and colour changes are dropped.
        /// </summary>
        private void cmdCancel_Click(object sender, EventArgs e)
        {
            this.Close();

        }

    }
}
