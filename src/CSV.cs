/*
 * Reads a Shift-JIS CSV of measurements into a list of per-channel readings held in a CsvMeasInfo
 * struct passed by reference. The struct's list must be created by one of the Init methods before
 * a read, because each read first clears it. Each call to CsvMeasermentRead returns a
 * CsvReadResult instead of throwing, with the exception text in Message on failure.
 */
namespace FenmeLia;

internal class CSV
{
    #region 定義　構造体
    // CSVデータ保持構造体（センサー、ロガー）
    public struct CsvMeasDataInfo
    {
        /// <summary>
        /// Each entry allocates arrays of length CH_MAX but fills only slot i, so the channel of a
        /// reading is given by which slot is set; the other slots keep 0 and the default DateTime.
        /// </summary>
        public CsvMeasDataInfo(int i,double measData,DateTime measTime)
        {
            MeasData = new double[Common.Def.CH_MAX];  //按分しないデータを生で保存する
            MeasTime = new DateTime[Common.Def.CH_MAX];
            MeasData[i] = measData;
            MeasTime[i] = measTime;
        }
        public double[] MeasData; // 計測データ
        public DateTime[] MeasTime; //測定時間のデータ
    }
    // CSV読み込み結果を格納するための構造体
    public struct CsvReadResult
    {
        public CsvReadResult(bool result, string message)
        {
            Result = result;
            Message = message;
        }
        public bool Result;
        public string? Message;
    }
    // csvファイルから計測値および測定時間を取得するための構造体
    public struct CsvMeasInfo
    {
        public int ch_n;
        public string Unit;                // 単位
        public double Coefficient;         // 係数
        public char Type;                  // 信号種別
        public double Sampling;            // サンプリング期間[ms]
        public List<CsvMeasDataInfo> MeasData;//計測データを格納する対象
        public List<CsvMeasDataInfo> MeasTime;//計測時間を格納する対象
    }
    #endregion

    #region メンバ変数
    private CSV.CsvMeasInfo m_StructCsvMeasData;//MEAS用の構造体 csvファイルからのを逐次保存する
    private CSV.CsvMeasInfo m_StructCsvLogData;//LOG用の構造体　csvにつき
    #endregion

    #region メソッド(public)
    /// <summary>
    /// CSVパース用構造体の初期化（Meas用）
    /// </summary>
    public void  InitCsvMeasStructData()
    {
        // Without this the list is null, and the Clear call at the start of a read throws inside
        // the try, so the read is reported as failed.
        m_StructCsvMeasData.MeasData = new List<CsvMeasDataInfo>();
    }
    /// <summary>
    /// CSVパース用構造体の初期化（Log用）
    /// </summary>
    public void InitCsvLogStructData()
    {
        m_StructCsvLogData.MeasData = new List<CsvMeasDataInfo>();
    }

    /// <summary>
    /// MeasCsvデータのクリア
    /// </summary>
    /// <param name="structCsvData"></param>
    public void ClearCsvData(ref CsvMeasInfo structCsvData)
    {
        structCsvData.MeasData.Clear();
    }

    /// <summary>
    /// Meas一時保存用CSVファイルから計測値を取得
    /// </summary>
    /// <param name="fileName"></param>
    /// <param name="structCsvData"></param>
    /// <param name="DecimalPosition"></param>
    /// <returns></returns>
    public CsvReadResult CsvMeasermentRead(string fileName, ref CsvMeasInfo structCsvData, ref int DecimalPosition)
    {
        CsvReadResult rtn = new(false,"");//リザルト格納用

        try
        {
            //構造体初期化
            ClearCsvData(ref structCsvData);

            //Shift-JISのCSVの場合、CodePagesEncodingProviderを作成し、EncodingのRegisterProviderを実行
            System.Text.Encoding.RegisterProvider(System.Text.CodePagesEncodingProvider.Instance);

            using (StreamReader sr = new(fileName,System.Text.Encoding.GetEncoding("Shift-JIS")))
            {
                string? line;
                int i = 0;
                while((line = sr.ReadLine()) !=null)
                {
                    // i counts lines from zero, so the channel count comes from column 1 of the
                    // second line.
                    if(i==1)//CH数取得
                    {
                        string[] sa = line.Split(',');
                        structCsvData.ch_n = int.Parse(sa[1]);
                    }
                    else if (i > 12)//データ本体
                    {
                        string[] sa = line.Split(',');

                        if (sa[0] != "")
                        {
                            // Channel j reads column j+2, after the key column 0 and the time
                            // column 1; with ch_n=2 the row "x,t,1.5," adds only channel 0 with
                            // value 1.5, because channel 1's cell is empty.
                            for(int j=0;j<structCsvData.ch_n;j++)
                            {
                                if(sa[j+2]!="")
                                {
                                    double measData = double.Parse(sa[j+2]);
                                    // A parse error aborts the whole read, but entries already
                                    // added stay in the list.
                                    DateTime measTime= DateTime.Parse(sa[1]);
                                    structCsvData.MeasData.Add(new(j, measData,measTime));
                                }
                            }
                        }
                    }
                    i++;
                }
            }
            rtn.Result=true;
        }
        catch (Exception e)
        {
            string msg = "ERROR:" + e.Message + ", " + e.Source + ", " + e.TargetSite;
            rtn.Result = false;
            rtn.Message= msg;
        }

        return rtn;
    }
    #endregion
}
