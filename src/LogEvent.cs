/// <summary>
/// 位置存放埋点的key值
/// </summary>
public class LogEvent
{
	/// <summary>
	/// The event key sent is the string value, not the constant name, and the two differ here, so
	/// search recorded events by the value.
	/// </summary>
	public const string PopKaiTongGuangKai="PKaiTongGuangKa";
	public const string ClickBtn_KaiTongGuanKai="ClickBtn_KaiTongGuanKai";
	public const string ClickBtn_BuyGold="ClickBtn_BuyGold";
	public const string ClickBtn_BuyGold_TeJia="ClickBtn_BuyGold_TeJia";
	/// <summary>
	/// The value's spelling differs from the constant name, as with the first constant.
	/// </summary>
	public const string KaiTongGuanKaiSucess="KaiTongGuangKaSucess";
	public const string PopBuyGold="PBuyGold";
	public const string BuyGoldSucess="BuyGoldSucess";
	/// <summary>
	/// Recorded under the bare value, with no Play prefix.
	/// </summary>
	public const string PlayGuangKai="GuangKa";
	public const string PopHelp="PopHelp";
	public const string PopAbout="PopAbout";
	public const string PopEnd="PopEnd";
	public const string LoginBigMap="LoginBigMap";
	public const string DaoJu = "DaoJu";
}
