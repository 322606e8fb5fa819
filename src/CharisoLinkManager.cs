/*
 * Holds catalog data for ITEM_SUM entries in parallel static arrays, where one index selects an
 * entry's name, free flag, description, iOS id and Android id, and turns an Android id into a
 * store URI. The single scene instance is reached through the singleton base, but the arrays and
 * GetLink are static and need no instance.
 */
using UnityEngine;

public class CharisoLinkManager : SingletonMonoBehaviour<CharisoLinkManager> {

	public const int ITEM_SUM = 12;
	public const int ANDROID_ITEM_SUM = 10;

	/// <summary>
	/// Sprites assigned in the Unity inspector; their count is not checked against ITEM_SUM here.
	/// </summary>
	public UnityEngine.Sprite[] Icons;

	public static readonly string[] NAME = new string[ITEM_SUM]{
		"チャリ走 3DII2nd",
		"元祖チャリ走",
		"チャリ走3rd RACE",
		"新チャリ走DX",
		"跳びだせ！！チャリ走３D",
		"チャリ走キューブに爆走スズキvsサトー",
		"チャリ走デス　ダウンヒルで即死レース",
		"チャリ走DX",
		"チャリ走DX2",
		"仮面ライダーウィザード×チャリ走",
		"仮面ライダーフォーゼ×チャリ走",
		"仮面ライダーフォーゼ×チャリ走(有料版)"
	};

	/// <summary>
	/// True marks a free entry and false a paid one, at the same index as NAME.
	/// </summary>
	public static readonly bool[] IS_FREE = new bool[ITEM_SUM]{
		true,
		true,
		true,
		true,
		true,	
		true,	
		true,	
		false,	
		true,	
		false,	
		true,	
		false
	};

	public static readonly string[] DESCRIPTION = new string[ITEM_SUM]{
		"ガラケー時代のチャリ走2ndが３D  で蘇る！扇風機やつり橋のギミックに加え、巨大化・3段ジャンプアイテムが登場！",
		"懐かしいガラケー時代のチャリ走が完全復活！プレイ感覚をそのままスマホに再現！ひたすら走り続けろ！",
		"白と黒の色使いと手書き風の世界観で誰でも気軽にプレイできるシリーズ史上最も変な内容のチャリ走。",
		"ニンテンドー3DSで売り上げナンバーワン！を獲得した、チャリ走DX〜３が１つのアプリに！すべて無料で遊べるぞ！",
		"チャリ走シリーズ初の３D化！立体で迫りくる崖や絶壁をジャンプで切り抜け走り続けろ！！",
		"キューブで描かれたコースに迫りくる崖や絶壁をジャンプで乗り越え、ライバルより速く走れ！落ちているコインをGETだ！",
		"シリーズ初のリアルなダウンヒルを7人同時に駆け下り、傾き操作で障害物を避けろ！最後まで生き残るのは誰だ！？",
		"走り出したら止まらない！ニンテンドー３DSで人気の爽快チャリアクション！",
		"宇宙に飛び出したチャリ走！特殊能力を持ったチャリを乗りこなし、難解なギミックをクリアしよう！",
		"さぁ、ショータイムだ！で人気の仮面ライダーウィザードとチャリ走が夢のコラボ！子供から大人まで楽しめるぞ！",
		"仮面ライダーフォーゼとチャリ走が奇跡のコラボ！大好評につき無料版を配信！",
		"仮面ライダーフォーゼとチャリ走が奇跡のコラボ！フォーゼに変身して宇宙をバイクでかけめぐれ！"
	};

	/// <summary>
	/// Store identifiers in "id" plus digits form, not full URLs; GetLink does not read this array.
	/// </summary>
	public static readonly string[] iOS_Link = new string[ITEM_SUM]{
		"id1123852253",
		"id1112058495",
		"id820801670",
		"id659230943",	
		"id1076163927",	
		"id1080229002",	
		"id1093371644",	
		"id501223895",	
		"id847251749",	
		"id580763506",	
		"id501891330",	
		"id481975612"	
	};

	public static readonly string[] Android_Link = new string[ITEM_SUM]{
		"com.solrefen.chariso3dsec",
		"com.solrefen.charisoOrigin",
		"com.solrefen.chariso3rdrace",
		"com.solrefen.charisodx",
		"com.solrefen.chariso3d",	
		"com.solrefen.chariso3dii",	
		"com.solrefen.chariso3diii",	
		"com.solrefen.charisodx",	
		"com.solrefen.charisodx2",	
		"com.solrefen.wizardchariso",	
		"仮面ライダーフォーゼ×チャリ走",	
		"仮面ライダーフォーゼ×チャリ走(有料版)"	
	};

	public static string GetLink(int index){
		return "market://details?id=" + Android_Link [index];
	}
}
