/*
 * Holds the gauge's three setup modes as paired static read and write copies, and derives the
 * sampling interval, unit name, decimal point and scale ends from the write copies. Each mode
 * struct is copied whole between its read and write field, so one copy can change while the other
 * keeps the earlier values. Sampling methods branch on OutputTiming. Scale and decimal-point
 * methods choose between mode 1 and mode 2 values by Mode3TremNo and mode 2's ScaleEnable. Every
 * getter reads only the write copies, so read data must be copied across by the ReadToWrite
 * methods before the getters reflect it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace FenmeLia.Common
{
	class Mode
	{
		/// <summary>
		/// Values match the Mode3Sensor field's 0 analog and 1 digital codes.
		/// </summary>
		public const int SENSOR_ANALOG = 0;
		public const int SENSOR_DIGITAL = 1;

		/// <summary>
		/// Static value-type fields start with every number at zero until assigned, and assigning
		/// one to another copies all fields at once.
		/// </summary>
		public static Mode1Info Mode1ReadData;  //モード1：読込・書込データ
		public static Mode1Info Mode1WriteData;  //モード1：読込・書込データ
		public static Mode2Info Mode2ReadData;  //モード2：読込・書込データ
		public static Mode2Info Mode2WriteData;  //モード2：読込・書込データ
		public static Mode3Info Mode3ReadData;  //モード3：読込・書込データ
		public static Mode3Info Mode3WriteData;  //モード3：読込・書込データ

		// 現在日時取得用
		public static DateTime     dtDateTime;

		public static string       ADCdata;       // ADCデータ

		/// <summary>
		/// Entries are in the same order as the OutPutMode ordinals 0 to 2 that OutputTiming holds.
		/// </summary>
		public static List<string> ListOutputTiming = new List<string>  //OUTPUT_TIMING
		{
			"SAP","diSP","ASPL",
		};

		#region ストラクチャー

		/// <summary>
		/// Ordinals are compared with the int OutputTiming through casts, so NONE (3) and any other
		/// number reach the default branches of the sampling methods.
		/// </summary>
		public enum OutPutMode : ushort
		{
			SAPL,
			diSP,
			ASPL,
			NONE
		};
		/****** Mode 1 ******/
		public struct Mode1Info
		{
			/// <summary>
			/// Only 0 and 2 are tested below: 0 makes Decimalpoint govern scaling, and 2 with mode
			/// 2 ScaleEnable set to 1 makes mode 2 govern scale and decimal point. Any other value
			/// falls back to the Mode3 fields.
			/// </summary>
			public short	Mode3TremNo;		// ﾊｰﾄﾞｳｪｱ切替0:単位/ﾚﾝｼﾞ/小数点位置 1:差圧 2:圧力

#pragma warning disable CS0414
			public short Mode3Sensor;		// 圧力ｾﾝｻ種 0:ｱﾅﾛｸﾞ 1:ﾃﾞｼﾞﾀﾙ
#pragma warning restore CS0414
			
			public char Unit;				// 単位
			public short Decimalpoint;		// 小数点位置
			public char Type;				// 0:相対圧 1:絶対圧

			public uint KnPipingRadius;		// 管路口径

			public short ScaleEnable;		// ｽｹｰﾙ入力

			public short U_Decimalpoint;	// ｻﾌﾞ小数点位置
			public int ScaleZero;			// ｽｹｰﾙ入力ｾﾞﾛ
			public uint ScaleFull;			// ｽｹｰﾙ入力ﾌﾙｽｹｰﾙ

			public int ScaleMinus;			// ｽｹｰﾙ入力側のﾏｲﾅｽ方向

			public char U_Unit;				// ｻﾌﾞ単位
			public char U_Type;				// 0:相対圧 1:絶対圧

			public int CompHi;				// 比較ﾓｰﾄﾞ 上限設定値
			public int CompLo;				// 比較ﾓｰﾄﾞ 下限設定値
			public short CompDirHi;			// 比較ﾓｰﾄﾞ 上限ﾋｽﾃﾘｼｽ方向
			public uint CompHystHi;			// 比較ﾓｰﾄﾞ 上限ﾋｽﾃﾘｼｽ値
			public short CompOutHi;			// 比較ﾓｰﾄﾞ 上限動作出力

			public short CompDirLo;			// 比較ﾓｰﾄﾞ 下限ﾋｽﾃﾘｼｽ方向
			public uint CompHystLo;			// 比較ﾓｰﾄﾞ 下限ﾋｽﾃﾘｼｽ値

			public short CompOutLo;			// 比較ﾓｰﾄﾞ 下限動作出力

			public short CompOutGo;			// 比較ﾓｰﾄﾞ 良出力動作

			public short CompDelay;			// 比較ﾓｰﾄﾞ 動作時遅延
			public uint CompDelayTime;		// 比較ﾓｰﾄﾞ 動作時遅延時間
			public short CompOut;			// 比較ﾓｰﾄﾞ 動作時出力

			public short Blink;				// 圧力表示部の点滅
			public short ForcedZero;		// 強制ｾﾞﾛ
			public uint LowCutRate;			// 流量ｶｯﾄ割合値
			public int SamplingRate;		// ｻﾝﾌﾟﾘﾝｸﾞ高速化
			public int DisplayRate;			// 表示高速化
			public short ZeroSuppression;	// ｾﾞﾛｻﾌﾟﾚｯｼｮﾝ
			public short FixNumberDigits;	// 表示桁自動調整固定数

			public short Protect;			// 設定値の読出し専用
			public short AnalogOut;			// ｱﾅﾛｸﾞ出力の選択
			public short AnalogIV;			// ｱﾅﾛｸﾞ出力[IV出力]
			public short AnalogCA;			// ｱﾅﾛｸﾞ出力[CA出力]
			public uint MoveAverage;		// 移動平均ｻﾝﾌﾟﾘﾝｸﾞ
			/// <summary>
			/// At its default of zero this selects the SAPL branch and therefore SamplingRate.
			/// </summary>
			public int OutputTiming;        // OUTPUT_TIMING
			public short LogExec;			// 計測ﾛｸﾞｽﾀｰﾄ
			public short LogType;			// ﾛｸﾞｼｰｹﾝｽ選択

			/// <summary>
			/// These Mode3 scale fields are the fallback source for the scale ends and the decimal
			/// point when no override applies.
			/// </summary>
			public short Mode3Decimalpoint;	// 小数点位置
			public int Mode3ScaleZero;	// ｽｹｰﾙ入力ｾﾞﾛ
			public uint Mode3ScaleFull;		// ｽｹｰﾙ入力ﾌﾙｽｹｰﾙ
			public int Mode3ScaleMinus;	// ｽｹｰﾙ入力側のﾏｲﾅｽ方向
			/// <summary>
			/// Only the value 1 has an effect, in GetScaleLo, where it replaces the lower end for
			/// mode 1 and mode 2 sources alike.
			/// </summary>
			public short Mode3SelctCompoundGauge;//複合ｾﾝｻ設定
		}

		public struct Mode2Info
		{
			public short BacklightOnTime;
			public short DispLCD;
			public short AutoPwerOff;
			public short PeakValleySetting;		// ﾋﾟｰｸ&ﾊﾞﾚｰ設定
			public short PeakValleyDipsContinue;// ﾋﾟｰｸ&ﾊﾞﾚｰ出力保持
			public int PeakData;			// 計測中の最大値
			public int ValleyData;			// 計測中の最小値
			public short PeakOut;			// ﾘｾｯﾄ後の最大せっと値
			public short ValleyOut;			// ﾘｾｯﾄ後の最小せっと値
			public short SelectIV;
			public short ScaleEnable;
			public short Decimalpoint;
			public int ScaleZero;
			public uint ScaleFull;
			public int ScaleMinus;
			public short CarbEnable;
			public string CarbZero;
			public string CarbFull;
			public string CarbMinus;
		}

		public struct Mode3Info
		{
			public string AdValueNow;		// 補正前:測定値
			public string SaDisp;			// 補正前:表示値
			public short Type;				// タイプ 0:相対圧 1:絶対圧
			public short P_Point;			// 0:負圧レンジ​ 1:正圧（+）レンジ​

			public short M_Point;			// 0:正圧（-）レンジ​ 1:負圧レンジ​
			public string Range;            // 正圧負圧レンジ

			public short Decimalpoint;		// 小数点位置
			public int ScaleZero;		// ｽｹｰﾙ入力ｾﾞﾛ
			public uint ScaleFull;			// ｽｹｰﾙ入力ﾌﾙｽｹｰﾙ
			public int ScaleMinus;		// ｽｹｰﾙ入力側のﾏｲﾅｽ方向

			public string CarbZero;
			public string CarbP2;
			public string CarbP3;
			public string CarbP4;
			public string CarbFull;
			public string CarbM2;
			public string CarbM3;
			public string CarbM4;
			public string CarbMinus;
			public string Version;
			public string AdValue;
		}
		#endregion ストラクチャー

		//画面参照用のステータス
		public const int PLUS_PRESS = 0;
		public const int MINUS_PRESS = 1;
		/// <summary>
		/// Whole-struct copies run in one direction each, so calling the wrong one overwrites the
		/// copy that was meant to be kept.
		/// </summary>
		static public void Mode1ReadToWrite()
		{
			Mode1WriteData = Mode1ReadData;
			return;
		}
		static public void Mode2ReadToWrite()
		{
			Mode2WriteData = Mode2ReadData;
			return;
		}
		static public void Mode3ReadToWrite()
		{
			Mode3WriteData = Mode3ReadData;
			return;
		}
		static public void Mode1WriteToRead()
		{
			Mode1ReadData = Mode1WriteData;
			return;
		}
		static public void Mode2WriteToRead()
		{
			Mode2ReadData = Mode2WriteData;
			return;
		}
		static public void Mode3WriteToRead()
		{
			Mode3ReadData = Mode3WriteData;
			return;
		}

		/// <summary>
		/// OUTPUT_TIMINGが0(SAP)の場合はサンプリングレートの設定値を返す
		/// OUTPUT_TIMINGが1(diSP)の場合は表示レートの設定値を返す
		/// OUTPUT_TIMINGが2(ASPL)の場合はサンプリングレートの設定値を返す
		/// その他の場合は既定のサンプリングレートを返す
		/// </summary>
		/// <returns>サンプリング時間</returns>
		public static Double GetSamplingTime()
		{
			// ASPL and SAPL share the SamplingRate code and diSP uses the DisplayRate code, each
			// turned into a time by Def.GetSamplingRate. Any other OutputTiming ignores both codes
			// and uses Def.SamplingRate.
			Double ret = 0.0;
			switch (Mode1WriteData.OutputTiming)
			{
				case (int)OutPutMode.ASPL:
				case (int)OutPutMode.SAPL:  //SAPL
					ret = Def.GetSamplingRate(Mode1WriteData.SamplingRate);
					break;
				case (int)OutPutMode.diSP:  //diSP
					ret = Def.GetSamplingRate(Mode1WriteData.DisplayRate);
					break;
				default:
					ret = Def.SamplingRate;
					break;
			}
			return ret;
		}
		public static int GetSamplingCode()
		{
			// Returns the raw rate code, not a time. Its default branch returns the SamplingRate
			// code, whereas GetSamplingTime falls back to Def.SamplingRate there.
			int ret = 1;
			switch (Mode1WriteData.OutputTiming)
			{
				case (int)OutPutMode.ASPL:
				case (int)OutPutMode.SAPL:  //SAPL
											//データの取得サンプリング周期

					ret = Mode1WriteData.SamplingRate;
					break;
				case (int)OutPutMode.diSP:  //diSP
											//データの取得サンプリング周期
					ret = Mode1WriteData.DisplayRate;
					break;
				default:
					ret = Mode1WriteData.SamplingRate;
					break;
			}
			return ret;
		}

        ///<summary>
        ///ScaleHiを取得
        ///</summary>
        ///<returns>Scale目盛りのメモリ値</returns>
        public static Double GetScaleHi()
		{
			Double ret = 0.0;

			//mode1
			ret = Mode1WriteData.Mode3ScaleFull;
			//RangeTermがPressAndCarbでScaleの表示がEnabledならmode2の値を使う
			if ((Mode1WriteData.Mode3TremNo == 2) && (Mode2WriteData.ScaleEnable == 1))
			{
				//mode2
				ret = Mode2WriteData.ScaleFull;
			}
			// Scaling comes after the source is chosen so one factor, picked by the same rules,
			// applies to whichever raw value was kept.
			ret *= DecimalpointUnderMagnification();

			return ret;
		}

		///<summary>
		///ScaleLoを取得
		///</summary>
		///<returns>Scale目盛りのメモリ値</returns>
		public static Double GetScaleLo()
		{
			Double ret = 0.0;

			//mode1
			ret = Mode1WriteData.Mode3ScaleZero;
			// The lower end is the smaller of the zero and minus settings. Example: zero 0 and
			// minus -200 give -200, then -0.2 at decimal point 1.
			if (Mode1WriteData.Mode3ScaleMinus < ret)
			{
				ret = Mode1WriteData.Mode3ScaleMinus;
			}

			// When set, the compound gauge flag overrides the lower end just chosen and derives it
			// from the full-scale setting instead.
			if (Mode1WriteData.Mode3SelctCompoundGauge == 1)
			{
				ret = 0 - (Double)Mode1WriteData.Mode3ScaleFull;
			}

			//RangeTermがPressAndCarbでScaleの表示がEnabledならmode2の値を使う
			if ((Mode1WriteData.Mode3TremNo == 2) && (Mode2WriteData.ScaleEnable == 1))
			{
				//mode2
				ret = Mode2WriteData.ScaleZero;
				// The mode 2 branch repeats the same minimum choice and compound override on mode
				// 2 values, but still reads the compound flag from mode 1.
				if (Mode2WriteData.ScaleMinus < ret)
				{
					ret = Mode2WriteData.ScaleMinus;
				}
				if (Mode1WriteData.Mode3SelctCompoundGauge == 1)
				{
					ret = 0 - (Double)Mode2WriteData.ScaleFull;
				}
			}
			ret *= DecimalpointUnderMagnification();

			return ret;
		}

		/// <summary>
		/// 単位名称文字列定義より単位名称文字列を返す
		/// </summary>
		/// <returns></returns>
		public static string GetUnitName()
		{
			return Def.GetUnitName(Mode1WriteData.Unit);
		}

		/// <summary>
		/// Uses the same selection rules as the magnification methods, so the digit count reported
		/// matches the factor applied to the scale ends.
		/// </summary>
		public static int GetDecimalpoint()
		{
			// The else-if order means Mode3TremNo 0 always takes mode 1 Decimalpoint, whatever
			// mode 2's ScaleEnable is.
			int ret = Mode1WriteData.Mode3Decimalpoint;
			//PressOnlyの場合は、小数点に関するScale関連のパラメタはMode1。
			if (Mode1WriteData.Mode3TremNo == 0)
			{
				ret = Mode1WriteData.Decimalpoint;
			}
			//PressAndCarbの場合は、小数点に関するScale関連のパラメタはMode2。
			else if ((Mode1WriteData.Mode3TremNo == 2) && (Mode2WriteData.ScaleEnable == 1))
			{
				ret = Mode2WriteData.Decimalpoint;
			}
			return ret;
		}

		/// <summary>
		/// 小数点位置から倍率計算を行う
		/// </summary>
		/// <returns></returns>
		public static Double DecimalpointUnderMagnification()
		{
			// The Mode3 result is the fallback and is overwritten when either branch below
			// matches.
			Double ret = 1.0;

			//mode1初期化
			ret = CalcDecimalpointUnderMagnification(Mode1WriteData.Mode3Decimalpoint);
			//PressOnlyの場合は、小数点に関するScale関連のパラメタはMode1。
			if (Mode1WriteData.Mode3TremNo == 0)
			{
				ret = CalcDecimalpointUnderMagnification(Mode1WriteData.Decimalpoint);
			}
			//PressAndCarbの場合は、小数点に関するScale関連のパラメタはMode2。
			else if ((Mode1WriteData.Mode3TremNo == 2) && (Mode2WriteData.ScaleEnable == 1))
			{
				ret = CalcDecimalpointUnderMagnification(Mode2WriteData.Decimalpoint);
			}
			return ret;
		}

		/// <summary>
		/// 小数点位置から倍率計算を行う
		/// </summary>
		/// <returns></returns>
		public static Double DecimalpointOverMagnification()
		{
			// Gives the reciprocal of DecimalpointUnderMagnification's factor, chosen by the same
			// source rules.
			Double ret = 1.0;

			//mode1初期化
			ret = CalcDecimalpointOverMagnification(Mode1WriteData.Mode3Decimalpoint);
			//PressOnlyの場合は、小数点に関するScale関連のパラメタはMode1。
			if (Mode1WriteData.Mode3TremNo == 0)
			{
				ret = CalcDecimalpointOverMagnification(Mode1WriteData.Decimalpoint);
			}
			//PressAndCarbの場合は、小数点に関するScale関連のパラメタはMode2。
			else if ((Mode1WriteData.Mode3TremNo == 2) && (Mode2WriteData.ScaleEnable == 1))
			{
				ret = CalcDecimalpointOverMagnification(Mode2WriteData.Decimalpoint);
			}
			return ret;
		}

		/// <summary>
		/// サブ小数点位置から、倍率計算を行う
		/// </summary>
		/// <returns></returns>
		public static Double DecimalpointOverMagnification2()
		{
			// Uses the sub decimal point directly, with no mode 2 or Mode3TremNo switch.
			return CalcDecimalpointOverMagnification(Mode1WriteData.U_Decimalpoint);
		}

		/// <summary>
		/// 小数点位置から倍率計算を行う
		/// </summary>
		/// <param name="decimalpoint"></param>
		/// <returns></returns>
		private static Double CalcDecimalpointUnderMagnification(short decimalpoint)
		{
			Double ret = 1.0;
			// Zero or negative positions skip the division and keep 1.0. Positions above 3 also
			// end at 1.0, because the over factor is 1. Example: position 2 gives 1 / 100 = 0.01.
			if (0 < decimalpoint)
			{
				ret = 1 / CalcDecimalpointOverMagnification(decimalpoint);
			}
			return ret;
		}

		/// <summary>
		/// 小数点位置から倍率計算を行う
		/// </summary>
		/// <param name="decimalpoint"></param>
		/// <returns></returns>
		private static Double CalcDecimalpointOverMagnification(short decimalpoint)
		{
			// Maps position 1 to 1000, 2 to 100 and 3 to 10. Any other value, including 0, keeps
			// 1.0.
			Double ret = 1.0;
			if (0 < decimalpoint)
			{
				switch (decimalpoint)
				{
					case 1:
						//小数点位置によってscaleの数値(メモリ値)を調整する
						ret = Math.Pow(10, 3);
						break;
					case 2:
						ret = Math.Pow(10, 2);
						break;
					case 3:
						ret = Math.Pow(10, 1);
						break;
				}
			}
			return ret;
		}
	}
}
