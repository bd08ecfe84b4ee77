/*
 * Localizes a UI Text label in Start. It first picks a font from the saved Language preference (1
 * to 4). It then fills the text either from a Purchaser's GiveInfo, keyed by the object's name,
 * or, for objects whose name contains "Description", from the built-in tables in
 * MakeShopDescription or MakePowerDescription. The Purchaser comes from the StorePopUp object's
 * ShopScript when that object exists, otherwise from the object named Ads. Both description
 * methods read the same Language preference and match the GameObject's own name exactly, so a
 * renamed label gets "No info".
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PropsNamer : MonoBehaviour {

	/// <summary>
	/// Order matters here: the Price font override runs after the language font, and the marker
	/// removal at the end runs after every text assignment, so it also strips text that came from
	/// GiveInfo.
	/// </summary>
	void Start ()
	{

		// PlayerPrefs.GetInt returns 0 when Language was never saved, which matches no branch, so
		// the Text keeps its scene font and the description methods return "No info".
		if (PlayerPrefs.GetInt ("Language") == 1) {
			GetComponent<Text> ().font = Resources.Load ("Efont") as Font;

		} else if (PlayerPrefs.GetInt ("Language") == 2) {
			GetComponent<Text> ().font = Resources.Load ("Cfont") as Font;

			// Only languages 2 and 3 switch description labels to a fixed size of 30 with best fit
			// off; languages 1 and 4 keep whatever sizing the component was set up with.
			if (name.Contains ("Description")) {
				GetComponent<Text> ().resizeTextForBestFit = false;
				GetComponent<Text> ().fontSize = 30;
			}

		} else if (PlayerPrefs.GetInt ("Language") == 3) {
			GetComponent<Text> ().font = Resources.Load ("Tfont") as Font;

			if (name.Contains ("Description")) {
				GetComponent<Text> ().resizeTextForBestFit = false;
				GetComponent<Text> ().fontSize = 30;
			}

		} else if (PlayerPrefs.GetInt ("Language") == 4) {
			GetComponent<Text> ().font = Resources.Load ("Jfont") as Font;
		}

		// Any label whose name contains "Price" ends up with Tfont whatever the language, since
		// this replaces the font chosen above.
		if (gameObject.name.Contains ("Price")) {
			GetComponent<Text> ().font = Resources.Load ("Tfont") as Font;
		}


		// GameObject.Find returns null when no active object has that name; the else branch then
		// expects an active object named Ads carrying a Purchaser.
		if (GameObject.Find ("StorePopUp")) {
			if (!name.Contains ("Description")) {
				GetComponent<Text> ().text = GameObject.Find ("StorePopUp").GetComponent<ShopScript> ().purchaser.GiveInfo (gameObject.name);
			}
		} else {
			if (!name.Contains ("Description")) {
				GetComponent<Text> ().text = GameObject.Find ("Ads").GetComponent<Purchaser> ().GiveInfo (gameObject.name);
			}
			
		}

		// Description labels skip GiveInfo and are filled here; a name containing both
		// "Description" and "Power", such as "RedPowerDescription", goes to the power table, and
		// every other description name goes to the shop table.
		if (name.Contains ("Description")) {
			if (name.Contains ("Power")) {
				GetComponent<Text> ().text = MakePowerDescription (gameObject.name);
			} else {
				GetComponent<Text> ().text = MakeShopDescription (gameObject.name);
			}
		}



		// Removes only the first occurrence of the marker; for example "Stamina (Grab The Bottle
		// Free)" becomes "Stamina " because the space before the marker is kept.
		if (GetComponent<Text> ().text.Contains ("(Grab The Bottle Free)")) {
			string muutetaanteksti = GetComponent<Text> ().text;
			muutetaanteksti = muutetaanteksti.Remove (GetComponent<Text> ().text.IndexOf ("(Grab The Bottle Free)"), "(Grab The Bottle Free)".Length);
			GetComponent<Text> ().text = muutetaanteksti;
		}

	}
	




	/// <summary>
	/// Looks up the GameObject's own name in a fixed table for the current language and returns the
	/// matching string; an unknown name or a Language value outside 1 to 4 returns "No info".
	/// </summary>
	public string MakeShopDescription (string nimi)
	{
		string kuvaus = "No info";

		// Each language block is one if/else chain, so at most one string is assigned; names are
		// compared case-sensitively and must match in full.
		if (PlayerPrefs.GetInt ("Language") == 1) {

			if (name == "BlueDescription") {
				kuvaus = "gain a blue glove to resist damage 3 extra times";
			} else if (name == "RedDescription") {
				kuvaus = "gain a red glove to resist all damage for a whole level";
			} else if (name == "Level2Description") {
				kuvaus = "gain a clue that reveals the first 4 steps of how to beat a level";
			} else if (name == "Level3Description") {
				kuvaus = "gain a clue that reveals the complete strategy for beating a level"; 
			} else if (name == "NoAdsDescription") {
				kuvaus = "annoyed by the ads?  This package gives you complete freedom from ads";
			} else if (name == "StaminaDescription") {
				kuvaus = "Gain extra stamina boost, +50 stamina!";
			} else if (name == "NoobPackDescription") {
				kuvaus = "gain 2000 coins and 2 blue gloves. +50 stamina boost. Huge discount!";
			} else if (name == "EconomyPackDescription") {
				kuvaus = "get 2000 coins, 1 red glove, 2 medium clues and 1 complete clue. Huge discount!";
			} else if (name == "EconomyPack2Description") {
				kuvaus = "get 10 000 coins and extra boost to your stamina (+100 stamina!)";
			
			} else if (name == "EconomyPack3Description") {
					kuvaus = "get 2000 coins, 1 blue glove, 1 medium hint. Also removes advertisements! ";
			} else if (name == "DeluxePackDescription") {
				kuvaus = "get 1 red glove, 2 medium clues and extra boost to your stamina (+100 stamina!)";
			}
			
		} 

		else if (PlayerPrefs.GetInt ("Language") == 2) {
			
			if (name == "BlueDescription") {
				kuvaus = "付款后，即可获得蓝色手套1个，为你抵挡伤害6次";
			} else if (name == "RedDescription") {
				kuvaus = "付款后，即可获得红色手套1个，关卡内为你抵挡永久伤害";
			} else if (name == "Level2Description") {
				kuvaus = "付款后，即可获得提示4步，为你揭秘步骤";
			} else if (name == "Level3Description") {
				kuvaus = "付款后，完整提示，关卡内为你完全揭秘步骤"; 
			} else if (name == "NoAdsDescription") {
				kuvaus = "还在为烦人广告发愁吗？购买即可免除所有广告";
			} else if (name == "StaminaDescription") {
				kuvaus = "付款后，可以获得体力瓶1个，使用可以补充50点体力";
			} else if (name == "NoobPackDescription") {
				kuvaus = "付款后，即可获2000金币，蓝色手套2个,使用可以补充50点体力；大折扣";
			} else if (name == "EconomyPackDescription") {
				kuvaus = "付款后，即可获得2000金币，红色手套1个，提示4步2个，完整提示1个";
			} else if (name == "EconomyPack2Description") {
				kuvaus = "付款后，即可获得10000金币，100点体力";
				
			} else if (name == "EconomyPack3Description") {
				kuvaus = "付款后，即可获2000金币，蓝色手套1个，提示4步1个，购买即可免除所有广告";
			} else if (name == "DeluxePackDescription") {
				kuvaus = "红色手套1个，提示4步2个，100点体力";
			}
			
		}

		else if (PlayerPrefs.GetInt ("Language") == 3) {
			
			if (name == "BlueDescription") {
				kuvaus = "付款後，即可獲得藍色手套1個，為妳抵擋傷害6次";
			} else if (name == "RedDescription") {
				kuvaus = "付款後，即可獲得紅色手套1個，關卡內為妳抵擋永久傷害";
			} else if (name == "Level2Description") {
				kuvaus = "付款後，即可獲得提示4步，為妳揭秘步驟";
			} else if (name == "Level3Description") {
				kuvaus = "付款後，完整提示，關卡內為妳完全揭秘步驟"; 
			} else if (name == "NoAdsDescription") {
				kuvaus = "還在為煩人廣告發愁嗎？購買即可免除所有廣告";
			} else if (name == "StaminaDescription") {
				kuvaus = "付款後，可以獲得體力瓶1個，使用可以補充50點體力";
			} else if (name == "NoobPackDescription") {
				kuvaus = "付款後，即可獲2000金幣，藍色手套2個，使用可以補充50點體力；大折扣。";
			} else if (name == "EconomyPackDescription") {
				kuvaus = "付款後，即可獲得2000金幣，紅色手套1個，提示4步2個，完整提示1個";
			} else if (name == "EconomyPack2Description") {
				kuvaus = "付款後，即可獲得10000金幣，100點體力";
				
			} else if (name == "EconomyPack3Description") {
				kuvaus = "付款後，即可獲2000金幣，藍色手套1個，提示4步1個，購買即可免除所有廣告";
			} else if (name == "DeluxePackDescription") {
				kuvaus = "紅色手套1個，提示4步2個，100點體力";
			}
			
		}

		else if (PlayerPrefs.GetInt ("Language") == 4) {
			
			if (name == "BlueDescription") {
				kuvaus = "ダメージ耐性\n(1ステージ/3回)";
			} else if (name == "RedDescription") {
				kuvaus = "ダメージ耐性\n(1ステージ/無限)";
			} else if (name == "Level2Description") {
				kuvaus = "ステージをクリアするために最初の4つのステップを見よう！";
			} else if (name == "Level3Description") {
				kuvaus = "ステージをクリアするために全てのステップを見よう！"; 
			} else if (name == "NoAdsDescription") {
				kuvaus = "広告を非表示にしたい人はこのパックを使えば、すべての広告を非表示にできるよ！";
			} else if (name == "StaminaDescription") {
				kuvaus = "スタミナブースト (+50スタミナ)";
			} else if (name == "NoobPackDescription") {
				kuvaus = "2000コイン、2つの青いグローブのゲット, スタミナブースト (+50スタミナ)";
			} else if (name == "EconomyPackDescription") {
				kuvaus = "2000コイン、1つの赤いグローブ、2つの中ヒント、1つの大ヒントのゲット";
			} else if (name == "EconomyPack2Description") {
				kuvaus = "10000コイン、スタミナブースト (+100スタミナ)!";
				
			} else if (name == "EconomyPack3Description") {
				kuvaus = "2000コイン、1つの青いグローブ、1つの中ヒントのゲット、すべての広告を削除する";
			} else if (name == "DeluxePackDescription") {
				kuvaus = "2000コイン、1つの赤いグローブ、2つの中ヒント、スタミナブースト (+100スタミナ!)";
			}
			
		}

		return kuvaus;

	}




	/// <summary>
	/// Works like MakeShopDescription but for power labels: within each language, glove names and
	/// clue names are checked in two separate chains, and since no name appears in both, at most
	/// one assignment happens.
	/// </summary>
	public string MakePowerDescription (string nimi)
	{
		string description = "No info";

		if (PlayerPrefs.GetInt ("Language") == 1) {

			if (name == "GreenPowerDescription") {
				description = "resist damage 1 extra time.";
			} else if (name == "BluePowerDescription") {
				description = "resist damage 3 extra times.";
			} else if (name == "RedPowerDescription") {
				description = "resist all damage for whole level";


			}



			// This chain starts a new if rather than continuing the glove chain with else; a glove
			// name fails every test here and keeps the text set above.
			if (name == "Level1PowerDescription") {
				description = "reveals the first 2 steps of how to beat a level";
			} else if (name == "Level2PowerDescription") {
				description = "reveals the first 4 steps of how to beat a level";
			} else if (name == "Level3PowerDescription") {
				description = "reveals the complete strategy for beating a level"; 
			}
			
		}

		else if (PlayerPrefs.GetInt ("Language") == 2) {
			
			if (name == "GreenPowerDescription") {
				description = "为你抵挡伤害4次";
			} else if (name == "BluePowerDescription") {
				description = "为你抵挡伤害6次";
			} else if (name == "RedPowerDescription") {
				description = "关卡内为你抵挡永久伤害";

				
			}
			

			
			if (name == "Level1PowerDescription") {
				description = "即可获得提示2步，为你揭秘步骤";
			} else if (name == "Level2PowerDescription") {
				description = "即可获得提示4步，为你揭秘步骤";
			} else if (name == "Level3PowerDescription") {
				description = "关卡内为你完全揭秘步骤"; 
			}
			
		}

		else if (PlayerPrefs.GetInt ("Language") == 3) {
			
			if (name == "GreenPowerDescription") {
				description = "為妳抵擋傷害4次";
			} else if (name == "BluePowerDescription") {
				description = "為妳抵擋傷害6次";
			} else if (name == "RedPowerDescription") {
				description = "關卡內為妳抵擋永久傷害";
				
				
			}
			
			
			
			if (name == "Level1PowerDescription") {
				description = "即可獲得提示2步，為妳揭秘步驟";
			} else if (name == "Level2PowerDescription") {
				description = "即可獲得提示4步，為妳揭秘步驟";
			} else if (name == "Level3PowerDescription") {
				description = "關卡內為妳完全揭秘步驟"; 
			}
		}

		else if (PlayerPrefs.GetInt ("Language") == 4) {
			
			if (name == "GreenPowerDescription") {
				description = "ダメージ耐性\n(1ステージ/1回)";
			} else if (name == "BluePowerDescription") {
				description = "ダメージ耐性\n(1ステージ/3回)";
			} else if (name == "RedPowerDescription") {
				description = "ダメージ耐性\n(1ステージ/無限)";
				
			}
			
			if (name == "Level1PowerDescription") {
				description = "ステージをクリアするために最初の2つのステップを見よう！";
			} else if (name == "Level2PowerDescription") {
				description = "ステージをクリアするために最初の4つのステップを見よう！";
			} else if (name == "Level3PowerDescription") {
				description = "ステージをクリアするために全てのステップを見よう！"; 
			}
			
		}

		// Still "No info" when the name matches neither chain or Language is outside 1 to 4.
		return description;
		
	}
	
}
