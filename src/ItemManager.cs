/*
 * Holds static shop tables: names, descriptions, prices and effect values for special items, and
 * names, units, level caps, base values and base costs for the 13 normal items, with ratios for
 * per-level growth. Arrays indexed by normal item ID have 13 entries each. The nine-entry special
 * arrays follow SPECIAL_ITEM_INDEX order through the slot from GetSpecialItemIndexByID, while
 * SPECIAL_ITEM_ID holds only the first five. The helpers format costs and values for display and
 * map special item kinds to slot and icon indexes.
 */
using UnityEngine;

/// <summary>
/// スペシャルアイテムの種類。SpecialItemBtn のスロット 0〜8 の順。
/// </summary>
public enum SPECIAL_ITEM_INDEX {
	STARTER_SET,
	BOOST_400,
	BOOST_2000,
	CAMERA,
	KSK,
	DEBUG_RESET_CAPITAL,
	DEBUG_RESET_SPECIAL,
	DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION,
	DEBUG_ALL_ITEM_LEVEL_1_WITHOUT_PLANET
}

public class ItemManager {

/// <summary>
/// Equals the number of SPECIAL_ITEM_INDEX values; the next constant equals the length of
/// SPECIAL_ITEM_ID, the entries before the debug kinds.
/// </summary>
public const int SPECIAL_ITEM_SUM = 9;
public const int SPECIAL_ITEM_SUM_FOR_REAL = 5;
public const int NORMAL_ITEM_SUM = 13;
public const float ITEM_VALUE_RATIO_BY_LV = 0.015f;

public const int NEED_COUNTRY_LEVEL_BUYING_WORLD = 15;


public const float ITEM_COST_RATIO_BY_LV = 0.12f;
public const int ITEM_COST_JUMP_UP_LEVEL = 5;
public const float ITEM_COST_RATIO_BY_JUMP_UP_LEVEL = 1.30f;

	public static readonly string[] SPECIAL_ITEM_ID = { "okaidoku",		"magazine",					"tvcm",					"instantcamera","wairo"};
	/// <summary>
	/// These three tables have 11, 10 and 11 entries, so an index must be checked against each
	/// table on its own.
	/// </summary>
	public static readonly float[] BOOST_2000_AFFECT ={0.30f,			0.40f,						0.50f,					0.55f,			0.60f,0.65f,0.70f,0.75f,0.80f,0.90f,1.00f};
	public static readonly float[] BOOST_400_AFFECT ={0.03f,			0.04f,						0.05f,					0.06f,			0.07f,0.08f,0.09f,0.10f,0.11f,0.12f};
	public static readonly float[] CAMERA_AFFECT = {0.30f,				0.40f,						0.50f,					0.55f,			0.60f,0.65f,0.70f,0.75f,0.80f,0.90f,1.00f};
	public static readonly string[] SPECIAL_ITEM_NAME = { "(期間限定)割引セット！",		"雑誌に広告を出稿！",			"テレビCMをうつ！",			"監視カメラを購入！", "政治献金をする！","データ消去", "購入データ消去", "100億資本", "スーパーレベルアップ"};
	public static readonly string[] SPECIAL_ITEM_DESCRIPTION = { "雑誌広告と監視カメラセット！\n33％割引でお買い得です！",			"雑誌広告で知名度アップ！\nジワジワと売上が増える！",		"テレビCMで一発逆転！\n短時間だが売上が大幅増！",		"監視社会の闇…\n復帰時の損失が大幅に減少！",	"大先生に政治献金！\n困った時は公的資金だ！","資本とアイテムレベルをリセット。", "購入データをリセット。", "特別に100億円プレゼント。", "惑星以外のレベルを全て1にする"};
	public static readonly string[] SPECIAL_ITEM_VALUE ={ "72時間、自動売上3〜12％増加\n＋復帰時の売上損失が50〜0%に減少", "72時間、自動売上が3〜12％増加\n※他のアイテムと効果が重複します", "24時間、自動売上が40〜100％増加\n※他のアイテムと効果が重複します", "72時間、復帰時の売上損失が30〜0%に減少\n※他のアイテムと効果が重複します" ,"破産を一度だけ防いでくれます", "デバッグ", "デバッグ", "デバッグ", "デバッグ"};
	/// <summary>
	/// Unlike the other tables this one is not readonly, so its entries can be changed at runtime.
	/// </summary>
	public static  string[] SPECIAL_ITEM_COST = {"240円","120円",		"480円",		"240円","120円","デバッグ", "デバッグ", "デバッグ", "デバッグ"};

	public static readonly string[] NORMAL_ITEM_NAME 			= {"ビジネスセミナーに通う","アルバイトを雇う","正社員を雇う","店舗を改装する","新規に出店する","ライバル店を乗っ取る","自転車メーカーを買収","出版社を買収する","テレビ局を買収","自動車メーカーを買収","世界的IT企業を買収","国を乗っ取る","世界を支配する"};
	public static readonly string[] NORMAL_ITEM_UNIT 			= {"回","人","人","回","店舗","店舗","社","社","社","社","社","カ国",""};
	public static readonly string[] NORMAL_ITEM_DESCRIPTION 	= {"怪しいビジネスセミナーへ通う！\nまずは店先に立つ勇気を手に入れろ！","バイトがいれば働かなくても大丈夫！\nそんなわけないですよね…","正社員がいればお店も安心！\nそう思っていた時期がありました…","匠の力で綺麗な店に改装！\n汚くて良いのは老舗の飯屋だけだ。","全国にチェーン出店！\n目指せチャリ界のセブン◯レブン！","時は来た！\n目の上のたんこぶ！サトウを潰せ！","憧れの自社ブランド！\nパチもんが出るくらい有名になれ！","週刊少年チャリ創刊！\n「強面サドル」が毎週巻頭カラーだ！","ずっと思ってたんだよね…\n8って横にしたらチャリっぽいって…","これぞ神の閃き！自動車が無ければ、\nチャリに乗ればいいじゃない！","検索結果に「もしかしてチャリ？」\n毎回出すから覚悟しとけよ…","資本で国を乗っ取れ！\n国民の義務はただ1つ…チャリに乗れ！","圧倒的資本と国力で世界を牛耳れ！\nチャリこそ世界の共通言語！"};
	public static readonly int[] NORMAL_ITEM_MAX_LEVEL 			= {200,200,180,150,140,120,100,80,60,50,40,30,9999999};
	public static readonly double[] NORMAL_ITEM_DEFAULT_VALUE 	= {0.0,0.5,2.0,10.0,40.0,120.0,400.0,6000.0,110000.0,1000000.0,1e+8,1.1e+9,0.0};
	public static readonly double[] NORMAL_ITEM_DEFAULT_COST 	= {18.0, 130.0, 800.0, 5000.0, 20000.0, 150000.0, 2000000.0, 15000000.0, 250000000.0, 4000000000.0, 1e+11, 4.8e+12 , 2.5e+14 };

	/// <summary>
	/// ID 12, the last normal item, also needs the country count; a cost of 2.5e14 gives the number
	/// 250,000,000,000,000 followed by that requirement.
	/// </summary>
	public static string GetItemCostString(int ID, double cost){
		if(ID == 12){
			return string.Format("{0:#,0}",cost) + "C＋" + NEED_COUNTRY_LEVEL_BUYING_WORLD + "カ国";
		} else {	
			return string.Format("{0:#,0}",cost) + "C消費";
		}
	}
	
	/// <summary>
	/// IDs 0 and 12 return fixed text. Others show up to two decimals below 100 ("#,0.##" turns 2.5
	/// into 2.5 and 2.0 into 2), and whole numbers from 100 upward.
	/// </summary>
	public static string GetItemValueString(int ID, double value){
		if(ID == 0){
			return "タップ時の売上台数増加";
		} else if(ID == 12){
			return "世界を支配し新天地へ移動します";
		}	else {	
            if(value < 100){
                return "+" + string.Format("{0:#,0.##}",value) + "台/秒";
            } else {
                return "+" + string.Format("{0:#,0}",value) + "台/秒";
            }
		}
	}

	/// <summary>
	/// The slot equals the enum's value; STARTER_SET falls through to 0.
	/// </summary>
	public static int GetSpecialItemIndexByID(SPECIAL_ITEM_INDEX ID){
		if(ID == SPECIAL_ITEM_INDEX.BOOST_2000){
			return 2;
		} else if(ID == SPECIAL_ITEM_INDEX.BOOST_400){
			return 1;
		} else if(ID == SPECIAL_ITEM_INDEX.CAMERA){
			return 3;
		} else if(ID == SPECIAL_ITEM_INDEX.KSK){
			return 4;
		} else if(ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_CAPITAL){
			return 5;
		} else if(ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_SPECIAL){
			return 6;
		} else if(ID == SPECIAL_ITEM_INDEX.DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION){
			return 7;
		} else if(ID == SPECIAL_ITEM_INDEX.DEBUG_ALL_ITEM_LEVEL_1_WITHOUT_PLANET){
			return 8;
		}
		return 0;
	}

	/// <summary>
	/// All debug kinds and the fallback share icon 22.
	/// </summary>
	public static int GetSpecialIconIndexByID(SPECIAL_ITEM_INDEX ID){
		if(ID == SPECIAL_ITEM_INDEX.STARTER_SET){
			return 21;
		} else if(ID == SPECIAL_ITEM_INDEX.BOOST_2000){
			return 14;
		} else if(ID == SPECIAL_ITEM_INDEX.BOOST_400){
			return 13;
		} else if(ID == SPECIAL_ITEM_INDEX.CAMERA){
			return 15;
		} else if(ID == SPECIAL_ITEM_INDEX.KSK){
			return 16;
		}else if(ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_CAPITAL){
			return 22;
		} else if(ID == SPECIAL_ITEM_INDEX.DEBUG_RESET_SPECIAL){
			return 22;
		} else if(ID == SPECIAL_ITEM_INDEX.DEBUG_ADD_CAPITAL_A_HUNDRED_MILLION){
			return 22;
		} else if(ID == SPECIAL_ITEM_INDEX.DEBUG_ALL_ITEM_LEVEL_1_WITHOUT_PLANET){
			return 22;
		}
		return 22;
	}

}
