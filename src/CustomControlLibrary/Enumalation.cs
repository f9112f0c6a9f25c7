using System;

namespace FenmeLia.CustomControlLibrary
{
	/// <summary>
	/// 入力文字制限区分
	/// </summary>
	public enum InputCheckedKind:uint
	{
		/// <summary>
		/// 制限無し
		/// </summary>
		None,
		/// <summary>
		/// 全角文字制限
		/// </summary>
		FullSize,
		/// <summary>
		/// 整数値制限
		/// </summary>
		Integer,
		/// <summary>
		/// 全角カタカナ文字制限
		/// </summary>
		FullSizeKatakana,
		/// <summary>
		/// 半角カタカナ文字制限
		/// </summary>
		HalfSizeKatakana,
		/// <summary>
		/// ひらがな文字制限
		/// </summary>
		Hiragana,
		/// <summary>
		/// 郵便番号制限
		/// </summary>
		ZipCode,
		/// <summary>
		/// 小数値制限
		/// </summary>
		Decimal,
		/// <summary>
		/// 電話番号制限
		/// </summary>
		Tel,
		/// <summary>
		/// 通貨制限
		/// </summary>
		Currency,
	}
	/// <summary>
	/// 入力文字制限のチェックを行うタイミング
	/// </summary>
	public enum InputCheckedTiming:uint
	{
		/// <summary>
		/// チェック無し
		/// </summary>
		None,
		/// <summary>
		/// バリデート時にチェックを行う
		/// </summary>
		Validating,
	}
}
