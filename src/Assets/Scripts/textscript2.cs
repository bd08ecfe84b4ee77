/*
 * Sets the font and text of one UI Text when the object starts. The saved "Language" preference
 * picks a font from Resources and a block of strings, and the game object's own name picks the
 * string within that block. Some entries also change the Text's size or best-fit setting, at times
 * depending on the active scene or on whether another named object exists. The chosen font and
 * string are written to the Text component together at the end of Start.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class textscript2 : MonoBehaviour {
	
	/// <summary>
	/// Font applied at the end of Start. Each language block replaces it with a font loaded from
	/// Resources, so a value set in the Inspector reaches the Text only when the saved language is
	/// not 1 to 4.
	/// </summary>
	public Font fontti;
	bool logged;
	/// <summary>
	/// Default text, which stays on screen when the language value matches no block or the object's
	/// name matches no entry in the chosen block.
	/// </summary>
	string teksti = "placeholder";
	
	
	/// <summary>
	/// Runs once when the component starts and expects a Text component on the same object. The
	/// final two lines and several size tweaks call GetComponent&lt;Text&gt;() and would throw a
	/// NullReferenceException without one.
	/// </summary>
	void Start ()
	{
		
		// PlayerPrefs.GetInt returns 0 for a missing "Language" key, which matches none of the
		// four blocks. A value of 1 selects the English strings and the "Efont" font.
		if (PlayerPrefs.GetInt ("Language") == 1) {
			
			fontti = Resources.Load ("Efont") as Font;
			
			// Each name appears once per block, so the order of the tests does not change the
			// result. A name with no entry keeps "placeholder" but still gets the block's font.
			if (this.gameObject.name == "OutOfStamina") {
				teksti = "Out of Stamina?";
			} else if (this.gameObject.name == "OnSaleText") {
				teksti = "Limited Offer!";
			} else if (this.gameObject.name == "OutOfStamina2") {
				teksti = "You can get more stamina by buying from store or watching a video";
			} else if (this.gameObject.name == "SaleText90") {
				// The five sale labels are set to size 19 here and in language 4. In languages 2
				// and 3 they keep their size and switch font instead.
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "90%off";
			} else if (this.gameObject.name == "SaleText70") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "70%off";
			} else if (this.gameObject.name == "SaleText50") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "50%off";
			} else if (this.gameObject.name == "SaleText40") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "40%off";
			} else if (this.gameObject.name == "SaleText20") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "20%off";
			} else if (this.gameObject.name == "BuyMore") {
				teksti = "buy";
			} else if (this.gameObject.name == "WatchAd") {
				teksti = "watch ad";
			} else if (this.gameObject.name == "Powerlaatu") {
				teksti = "power-ups";
			} else if (this.gameObject.name == "ST") {
				teksti = "shop";
			} else if (this.gameObject.name == "DailyTxt") {
				teksti = "daily";
			} else if (this.gameObject.name == "DailyTxt2") {
				teksti = "daily gift";
			} else if (this.gameObject.name == "DailyNext") {
				teksti = "Login daily to receive free gifts!";
			} else if (this.gameObject.name == "ShopTXT") {
				teksti = "shop";
			} else if (this.gameObject.name == "adstore") {
				teksti = "ad store";
			} else if (this.gameObject.name == "TouchToText") { 
				// The touch prompt is blanked in the "MainMenu" scene with an empty string, so the
				// Text is still overwritten rather than keeping its scene value.
				if (SceneManager.GetActiveScene ().name != "MainMenu") {
					teksti = "touch to activate";
				} else {
					teksti = string.Empty;
				}
			} else if (this.gameObject.name == "GoBack") {
				teksti = "back    >";
			} else if (this.gameObject.name == "propprice1") {
				// The line breaks in these price strings stack the words on three lines inside the
				// Text.
				teksti = "watch\n1\nad";
			} else if (this.gameObject.name == "propprice2") {
				teksti = "watch\n5\nads";
			} else if (this.gameObject.name == "propname1") {
				teksti = "energy shot";
			} else if (this.gameObject.name == "propdesc1") {
				teksti = "gain +5 stamina";
			} else if (this.gameObject.name == "propname2" || this.gameObject.name == "GreenProp") {
				teksti = "green glove";
			} else if (this.gameObject.name == "propdesc2" || this.gameObject.name == "GreenDescription") {
				teksti = "gain a green glove to resist damage 1 time";
			} else if (this.gameObject.name == "propname3" || this.gameObject.name == "Hint1Prop") {
				teksti = "small hint";
			} else if (this.gameObject.name == "propdesc3" || this.gameObject.name == "Hint1Description") {
				teksti = "gain a clue that reveals the first 2 steps of how to beat a level";
			} else if (this.gameObject.name == "comics") {
				teksti = "comics";
			} else if (this.gameObject.name == "loadvideotext") {
				teksti = "loading video...";
			}else if (this.gameObject.name == "munateksti") {
				teksti = "Watch whole ad to gain 200 coins";
			}else if (this.gameObject.name == "ChangeTexti") {
				teksti = "Change the powerup？";
			} 
			
		} else if (PlayerPrefs.GetInt ("Language") == 2) {
			
			// Language 2 uses the "Cfont" font for every entry except the sale labels below.
			fontti = Resources.Load ("Cfont") as Font;
			
			if (this.gameObject.name == "OutOfStamina") {
				teksti = "体力用尽?";
			} else if (this.gameObject.name == "OnSaleText") {
				teksti = "限时礼包";
			} else if (this.gameObject.name == "SaleText90") {
				// Reloads "Efont" and overwrites the block font for this label only, so the
				// discount labels render with the language 1 font.
				fontti = Resources.Load ("Efont") as Font;
				teksti = "1折";
			} else if (this.gameObject.name == "SaleText70") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "3折";
			} else if (this.gameObject.name == "SaleText50") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "5折";
			} else if (this.gameObject.name == "SaleText40") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "6折";
			} else if (this.gameObject.name == "SaleText20") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "8折";
			} else if (this.gameObject.name == "OutOfStamina2") {
				teksti = "你可以通过商店购买或者观看广告来获取更多体力";
			} else if (this.gameObject.name == "BuyMore") {
				teksti = "购买";
			} else if (this.gameObject.name == "WatchAd") {
				teksti = "观看一段视频";
			} else if (this.gameObject.name == "Powerlaatu") {
				// GameObject.Find returns null when no active object named "Aktivointikanava"
				// exists, and Unity's bool conversion treats null as false. So the size becomes 65
				// only in scenes without that object, and otherwise the Text keeps its own size.
				if (!GameObject.Find ("Aktivointikanava")) {
					this.GetComponent<Text> ().fontSize = 65;
				}
				teksti = "道具";
			} else if (this.gameObject.name == "ST") {
				teksti = "商店";
			} else if (this.gameObject.name == "DailyTxt") {
				// DailyTxt is shrunk to size 11 in languages 2 and 3 only. Other languages leave
				// its size as set in the scene.
				this.GetComponent<Text> ().fontSize = 11;
				teksti = "每日礼包";
			} else if (this.gameObject.name == "DailyTxt2") {
				teksti = "每日礼包";
			} else if (this.gameObject.name == "DailyNext") {
				teksti = "每日登陆获取免费好礼";
			} else if (this.gameObject.name == "ShopTXT") {
				teksti = "商店";
			} else if (this.gameObject.name == "adstore") {
				teksti = "广告商店";
			} else if (this.gameObject.name == "TouchToText") { 
				if (SceneManager.GetActiveScene ().name != "MainMenu") {
					teksti = "点击屏幕启动";
				} else {
					teksti = string.Empty;
				}
			} else if (this.gameObject.name == "GoBack") {
				teksti = "返回   >";
			} else if (this.gameObject.name == "propprice1") {
				teksti = "观看\n一\n段视频";
			} else if (this.gameObject.name == "propprice2") {
				teksti = "观看\n五\n段视频";
			} else if (this.gameObject.name == "propname1") {
				teksti = "能量饮料";
			} else if (this.gameObject.name == "propdesc1") {
				teksti = "充5点体力";
			} else if (this.gameObject.name == "propname2" || this.gameObject.name == "GreenProp") {
				teksti = "绿色手套";
			} else if (this.gameObject.name == "propdesc2" || this.gameObject.name == "GreenDescription") {
				// Best fit is turned off first because, while it is on, Unity sizes the text
				// within its best-fit range and ignores fontSize, so the fixed size of 30 would
				// have no effect.
				this.GetComponent<Text>().resizeTextForBestFit = false;
				this.GetComponent<Text>().fontSize = 30;
				teksti = "购买即可获得绿色手套1个，为你抵挡伤害4次";
			} else if (this.gameObject.name == "propname3" || this.gameObject.name == "Hint1Prop") {
				teksti = "提示2步";
			} else if (this.gameObject.name == "propdesc3" || this.gameObject.name == "Hint1Description") {
				this.GetComponent<Text>().resizeTextForBestFit = false;
				this.GetComponent<Text>().fontSize = 30;
				teksti = "购买即可获得提示2步1个";
			} else if (this.gameObject.name == "comics") {
				teksti = "阅读漫画";
			} else if (this.gameObject.name == "loadvideotext") {
				teksti = "加载视频中";
			} else if (this.gameObject.name == "munateksti") {
				teksti = "观看完整视频获取200金币";
			}else if (this.gameObject.name == "ChangeTexti") {
				teksti = "你想繼續嗎？";
			} 
		} else if (PlayerPrefs.GetInt ("Language") == 3) {
			
			// Language 3 mirrors language 2's entries with its own strings and the "Tfont" font,
			// including the same size overrides and the "Efont" sale labels.
			fontti = Resources.Load ("Tfont") as Font;
			
			if (this.gameObject.name == "OutOfStamina") {
				teksti = "體力用盡?";
			} else if (this.gameObject.name == "OnSaleText") {
				teksti = "限時禮包";
			} else if (this.gameObject.name == "SaleText90") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "1折";
			} else if (this.gameObject.name == "SaleText70") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "3折";
			} else if (this.gameObject.name == "SaleText50") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "5折";
			} else if (this.gameObject.name == "SaleText40") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "6折";
			} else if (this.gameObject.name == "SaleText20") {
				fontti = Resources.Load ("Efont") as Font;
				teksti = "8折";
			}else if (this.gameObject.name == "ChangeTexti") {
				teksti = "你想繼續嗎？";
			}
			else if (this.gameObject.name == "OutOfStamina2") {
				teksti = "你可以通過商店購買或者觀看廣告來獲取更多體力";
			} else if (this.gameObject.name == "BuyMore") {
				teksti = "購買";
			} else if (this.gameObject.name == "WatchAd") {
				teksti = "觀看一段視頻";
			} else if (this.gameObject.name == "Powerlaatu") {
				if (!GameObject.Find ("Aktivointikanava")) {
					this.GetComponent<Text> ().fontSize = 65;
				}
				teksti = "道具";
			} else if (this.gameObject.name == "ST") {
				teksti = "商店";
			} else if (this.gameObject.name == "DailyTxt") {
				this.GetComponent<Text> ().fontSize = 11;
				teksti = "每日禮包";
			} else if (this.gameObject.name == "DailyTxt2") {
				teksti = "每日禮包";
			} else if (this.gameObject.name == "DailyNext") {
				teksti = "每日登陸獲取免費好禮";
			} else if (this.gameObject.name == "ShopTXT") {
				teksti = "商店";
			} else if (this.gameObject.name == "adstore") {
				teksti = "廣告商店";
			} else if (this.gameObject.name == "TouchToText") { 
				if (SceneManager.GetActiveScene ().name != "MainMenu") {
					teksti = "點擊螢幕啟動";
				} else {
					teksti = string.Empty;
				}
			} else if (this.gameObject.name == "GoBack") {
				teksti = "返回    >";
			} else if (this.gameObject.name == "propprice1") {
				teksti = "觀看\n一\n段視頻";
			} else if (this.gameObject.name == "propprice2") {
				teksti = "觀看\n五\n段視頻";
			} else if (this.gameObject.name == "propname1") {
				teksti = "能量飲料";
			} else if (this.gameObject.name == "propdesc1") {
				teksti = "充5點體力";
			} else if (this.gameObject.name == "propname2" || this.gameObject.name == "GreenProp") {
				teksti = "綠色手套";
			} else if (this.gameObject.name == "propdesc2" || this.gameObject.name == "GreenDescription") {
				this.GetComponent<Text>().resizeTextForBestFit = false;
				this.GetComponent<Text>().fontSize = 30;
				teksti = "購買即可獲得綠色手套1個, 為妳抵擋傷害4次";
			} else if (this.gameObject.name == "propname3" || this.gameObject.name == "Hint1Prop") {
				teksti = "提示2步";
			} else if (this.gameObject.name == "propdesc3" || this.gameObject.name == "Hint1Description") {
				this.GetComponent<Text>().resizeTextForBestFit = false;
				this.GetComponent<Text>().fontSize = 30;
				teksti = "購買即可獲得提示2步1個";
			} else if (this.gameObject.name == "loadvideotext") {
				teksti = "加載視頻中";
			} else if (this.gameObject.name == "comics") {
				teksti = "閱讀漫畫";
			}else if (this.gameObject.name == "munateksti") {
				teksti = "觀看完整視頻獲取200金幣";
			}
		} else if (PlayerPrefs.GetInt ("Language") == 4) {
			
			// Language 4 uses "Jfont" and sizes its sale labels like language 1. It has its own
			// size rules for "Powerlaatu" and "ShopTXT".
			fontti = Resources.Load ("Jfont") as Font;
			
			if (this.gameObject.name == "OutOfStamina") {
				teksti = "スタミナ切れ？";
			} else if (this.gameObject.name == "OnSaleText") {
				teksti = "発売中";
			} else if (this.gameObject.name == "SaleText90") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "90%off";
			} else if (this.gameObject.name == "SaleText70") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "70%off";
			} else if (this.gameObject.name == "SaleText50") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "50%off";
			} else if (this.gameObject.name == "SaleText40") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "40%off";
			} else if (this.gameObject.name == "SaleText20") {
				this.GetComponent<Text> ().fontSize = 19;
				teksti = "20%off";
			} else if (this.gameObject.name == "OutOfStamina2") {
				teksti = "広告を非表示にしたい人はこのパックを使えば、すべての広告を非表示にできるよ！";
			} else if (this.gameObject.name == "BuyMore") {
				teksti = "ゲットする";
			} else if (this.gameObject.name == "WatchAd") {
				teksti = "1つの広告";
			} else if (this.gameObject.name == "Powerlaatu") {
				// Reads the parent's name, so this entry needs the object to have a parent or it
				// throws. Size 40 applies only under a parent named "PowerUpButton".
				if (transform.parent.gameObject.name == "PowerUpButton") {
					this.GetComponent<Text> ().fontSize = 40;
				}
				teksti = "パワーアップ";
			}else if (this.gameObject.name == "ChangeTexti") {
				teksti = "パワーアップを変更したい？";
			} else if (this.gameObject.name == "ST") {
				teksti = "ショップ";
			} else if (this.gameObject.name == "DailyTxt") {
				teksti = "ギフト";
			} else if (this.gameObject.name == "DailyTxt2") {
				teksti = "毎日ギフト";
			} else if (this.gameObject.name == "DailyNext") {
				teksti = "1日1回、特別なギフトをもらうよ。明日も来てね！";
			} else if (this.gameObject.name == "ShopTXT") {
				// Size 40 applies only when no active object named "StorePopUp" is found at the
				// moment Start runs.
				if (!GameObject.Find ("StorePopUp")) {
					this.GetComponent<Text> ().fontSize = 40;  
				}
				teksti = "ショップ";
			} else if (this.gameObject.name == "adstore") {
				teksti = "広告ストア";
			} else if (this.gameObject.name == "TouchToText") { 
				if (SceneManager.GetActiveScene ().name != "MainMenu") {
					teksti = "使いたいアイテムを選ぼう！";
				} else {
					teksti = string.Empty;
				}
			} else if (this.gameObject.name == "GoBack") {
				teksti = "戻る    >";
			} else if (this.gameObject.name == "propprice1") {
				teksti = "1つ\nの\n広告";
			} else if (this.gameObject.name == "propprice2") {
				teksti = "5つ\nの\n広告";
			} else if (this.gameObject.name == "propname1") {
				teksti = "スタミナドリンク";
			} else if (this.gameObject.name == "propdesc1") {
				teksti = "スタミナを+5する";
			} else if (this.gameObject.name == "propname2" || this.gameObject.name == "GreenProp") {
				teksti = "緑色のグローブ";
			} else if (this.gameObject.name == "propdesc2" || this.gameObject.name == "GreenDescription") {
				teksti = "ダメージ耐性\n(1ステージ/1回)";
			} else if (this.gameObject.name == "propname3" || this.gameObject.name == "Hint1Prop") {
				teksti = "小ヒント";
			} else if (this.gameObject.name == "propdesc3" || this.gameObject.name == "Hint1Description") {
				teksti = "ステージをクリアするために最初の2つのステップを見よう！";
			} else if (this.gameObject.name == "loadvideotext") {
				teksti = "画像のロード中";
			} else if (this.gameObject.name == "comics") {
				teksti = "漫画";
			} else if (this.gameObject.name == "munateksti") {
				teksti = "広告を見て、２００コインゲット！";
			} 
		}
		// Runs after every branch, so an unmatched language still writes the Inspector font and
		// "placeholder". If Resources.Load found no font of that name, the cast gives null and
		// that null is assigned.
		this.GetComponent<Text> ().font = fontti;
		this.GetComponent<Text> ().text = teksti;
	}
	
}
