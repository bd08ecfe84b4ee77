/*
 * Localizes one UI Text label when its object starts. Start picks a string and a font from the
 * GameObject's name and the saved "Language" preference, and for some labels it also changes size,
 * line spacing, alignment or position. The same script sits on many labels; each reads the shared
 * PlayerPrefs keys ("levelselect", "nimimerkki", "Language") and the login flag, then writes font
 * and text to the Text component on its own object. Language codes 1 to 4 hold English, simplified
 * Chinese, traditional Chinese and Japanese strings; any other code keeps the inspector font and
 * the name-based or default text. Jatka separately forwards to PointsScript's shared instance to
 * move to the next scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Needs a UnityEngine.UI.Text on the same GameObject. Start reads and writes that component at its
/// end for every label, and earlier for several names.
/// </summary>
public class LevelSelectTextScript : MonoBehaviour
{
    /// <summary>
    /// Font applied to the label at the end of Start. Only the four language branches replace it,
    /// each through Resources.Load, so for any other Language value the font assigned in the
    /// inspector stays. The "as Font" cast gives null if the resource is absent or is not a Font.
    /// </summary>
    public Font fontti;
    /// <summary>
    /// Login state read once in Start. Only the LoginText cases use it, to choose between log-in
    /// and log-out wording.
    /// </summary>
    bool logged;
    /// <summary>
    /// Text written to the label at the end of Start. It stays at this default when neither the
    /// three name checks nor the chosen language branch matches the object's name, or when the
    /// language code matches no branch at all.
    /// </summary>
    string teksti = "placeholder";

    /// <summary>
    /// Runs once per component. The label shows the language, login state and level selection as
    /// they are when the object starts; a later change to those preferences does not update a label
    /// that has already started.
    /// </summary>
    void Start()
    {
        // Same effect as logged = Login.FB.IsLoggedIn. Because it is read only here, a login or
        // logout later in the same scene does not change a label that has already started.
        if (Login.FB.IsLoggedIn)
            logged = true;
        else logged = false;

        // These three checks run before the language branches and apply to every language, so a
        // branch below can overwrite them. The stored level index is shown one higher: a stored 4
        // appears as "5". If the key was never saved, GetInt returns 0 and the label shows "1".
        if (gameObject.name == "levelnumtext") teksti = (PlayerPrefs.GetInt("levelselect")+1).ToString();
        // GetString returns an empty string when "nimimerkki" was never saved, so the label then
        // shows nothing.
        if (gameObject.name == "TheNick") teksti = PlayerPrefs.GetString("nimimerkki");
        // Cleared for every language. The language 2 branch then replaces this with a single
        // space; branches 1, 3 and 4 do not test this name, so the label stays empty there.
        if (gameObject.name == "Distance") teksti = string.Empty;

        // GetInt returns 0 when "Language" was never saved, so none of the four branches runs and
        // the label keeps the inspector font. Each else-if reads the preference again and compares
        // it with the next code.
        if (PlayerPrefs.GetInt("Language") == 1)
        {
            // Loaded before the name tests, so every label in this language gets the new font,
            // including labels whose name matches none of the cases below.
            fontti = Resources.Load("Efont") as Font;
            // An else-if chain, so only the first matching name sets teksti. Names must match
            // exactly, except in the "shareonfacebook" test, which uses Contains and so catches
            // any name holding that text that no earlier case took. LevelClearTXT subtracts 13
            // from the active scene's build index: build index 20 shows as level 7.
            if (gameObject.name == "BackToMenu")
                teksti = "Menu";
            else if (gameObject.name == "Loadingu")
                teksti = "Sharing content...";
            else if (gameObject.name == "LoginText")
            {
                // When the player is already logged in, the label offers to log out instead of log
                // in.
                if (!logged)
                    teksti = "Log in";
                else teksti = "Log out";
            }

            else if (gameObject.name == "Ranking")
                teksti = "Ranking";
            else if (gameObject.name == "T1")
                teksti = "First\nSteps";
            else if (gameObject.name == "PlayTexti")
                teksti = "Play!    >";
            else if (gameObject.name == "T2")
                teksti = " Play-\ntime";
            else if (gameObject.name == "T3")
                teksti = " Out-\ndoors";
            else if (gameObject.name == "T4")
                teksti = "At\nGrandma's";
            else if (gameObject.name == "T5")
                teksti = "Amusement Park";
            else if (gameObject.name == "T6")
                teksti = "Tree\nHouse";
            else if (gameObject.name == "T7")
                teksti = "School\nDays";
            else if (gameObject.name == "T8")
                teksti = "Bicycle\nRepairs";
            else if (gameObject.name == "Reviewtext")
                teksti = "review";
            else if (gameObject.name == "T9")
                teksti = " At the\nCinema";
            else if (gameObject.name == "T10")
                teksti = "Sewer\nRescue";
            else if (gameObject.name == "T11")
                teksti = "Party\nHard";
            else if (gameObject.name == "LevelsBeaten")
                teksti = "Completion";
            else if (gameObject.name == "T12")
                teksti = "At Work";
            else if (gameObject.name == "T13")
                teksti = "Holiday";
            else if (gameObject.name == "T14")
                teksti = "Retirement";
            else if (gameObject.name == "T15")
                teksti = "Eldercare";
            else if (gameObject.name == "SPM")
                teksti = "Play!";
            else if (gameObject.name == "CR")
                teksti = "credits";
            else if (gameObject.name == "QT")
                teksti = "quit";
            else if (gameObject.name == "OPT")
                teksti = "options";
            else if (gameObject.name == "indestructibilityTXT")
                teksti = "indestructibility";
            else if (gameObject.name == "strategyTXT")
                teksti = "strategy aid";
            else if (gameObject.name == "Continue")
                teksti = "continue";
            else if (gameObject.name == "back")
                teksti = "exit to menu";
            else if (gameObject.name == "pausetusTXT")
            {
                // Layout for the pause heading: size 50, alignment by geometry and middle-centre
                // anchoring. The same three settings appear in each of the four language branches,
                // so changing only one branch makes the languages differ.
                GetComponent<Text>().fontSize = 50;
                GetComponent<Text>().alignByGeometry = true;
                GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                // The text is set after the layout changes, but the order does not matter, since
                // font and text are both written to the component again at the end of Start.
                teksti = "pause";
            }
            else if (gameObject.name == "Successtext")
                teksti = "Sharing completed!";
            else if (gameObject.name == "loginbegger")
                teksti = "Dear player\n\nPlease login in order to see your ranking among your friends, use the share functions and save data between devices.";
            else if (gameObject.name == "Sharebegger")
                teksti = "You just achieved a very good score!\n\nYou could share your score to let your friends know.";
            else if (gameObject.name == "Sharebegger2")
                teksti = "You have beaten many levels.\n\nYou could share this info to let everyone know!";
            else if (gameObject.name == "levelranktext")
                teksti = "Level Ranking";
            else if (gameObject.name == "GloveTekstiTXT")
                teksti = "Boxing Glove grants you indestructibility for a level.\n\nYou can buy more Gloves in case you run out of them.";
            else if (gameObject.name == "GlassesTekstiTXT")
                teksti = "Glasses help you figure out a way to beat a level.\n\nYou can activate them by watching an advertisement.";
            else if (gameObject.name == "optioptio")
                teksti = "options";
            else if (gameObject.name == "sfx")
                teksti = "sound effects volume";
            else if (gameObject.name == "msc")
                teksti = "music volume";
            else if (gameObject.name == "Text1")
                teksti = "1";
            else if (gameObject.name == "Text3")
                teksti = "3";
            else if (gameObject.name == "RateText")
                teksti = "If you like Grab the Bottle, please consider giving it a 5 star rating on the store to support us.\n\nYour favorable comments are very important to us.";
            else if (gameObject.name == "Text0")
                teksti = "cancel";
            else if (gameObject.name == "glovebuyertxt1")
                teksti = "You are out of boxing gloves";
            else if (gameObject.name == "glovebuyertxt2")
                teksti = "boxing glove gives you infinite hitpoints for a single level. Once used, the boxing glove lasts until you beat the level.\n\nHow many boxing gloves you would like to buy\n(Here will be prices ofc) ";
            else if (gameObject.name == "lanlan")
                teksti = "language";
            else if (gameObject.name == "nohelpTXT")
                teksti = "No help";
            else if (gameObject.name == "LevelClearTXT")
                teksti = "Level " + (SceneManager.GetActiveScene().buildIndex - 13);
            else if (gameObject.name == "FRIENDStxt")
                teksti = "Friends";
            else if (gameObject.name == "TOPtxt")
                teksti = "Top 3";
            else if (gameObject.name == "ShareTEXT")
                teksti = "Share";
            else if (gameObject.name.Contains("shareonfacebook"))
                teksti = "Share screenshot on Facebook?";
            else if (gameObject.name == "TextNext")
                teksti = "Next    >";
            else if (gameObject.name == "TextNext2")
            {
                // The scene name decides the wording. Outside the scene named "MainMenu" the
                // button invites play; inside it, the button reads as cancel.
                if (SceneManager.GetActiveScene().name != "MainMenu")
                    teksti = "Play!    >";
                else teksti = "cancel";
            }
            else if (gameObject.name == "MainiNappitxt")
                teksti = "Menu";
            else if (gameObject.name == "FBTEXT1")
                teksti = "Log in";
            else if (gameObject.name == "FBTEXT")
                teksti = "Don't Log in";
            else if (gameObject.name == "FBkysely")
                teksti = "Log out of Facebook?";
            else if (gameObject.name == "Tekstiosa1")
                teksti = "Art, Game Design & Creative Direction\n\nProject lead, programming & Level Design\n\nArt & Additional graphic design\n\nProgramming & Additional Level Design\n\n\n\n\n\n\n\n\n\n\n\nArt Assist\n\nMusic\n\nSound Design & Music Assist\n\nMixing";
            else if (gameObject.name == "TalvaVia")
                teksti = "Talvavia Network Technology Co. LTD.\n   Game operations team";
            else if (gameObject.name == "Otsikot1")
                teksti = "\n\n\n\n\n\n\n\nCollaborators\n\n\n\n\n\n\n\n\n\n\nSpecial Thanks\n\n\n\n\n\n\n\nThanks";
            else if (gameObject.name == "Tekstiosa3")
                teksti = "... And very special thanks to YOU for playing!";
			else if (gameObject.name == "NoInternetText")
				teksti = "No internet connection";
			else if (gameObject.name == "Placeholder")
				teksti = "Enter your nickname";
			else if (gameObject.name == "Placeholder2")
				teksti = "Change name";
			else if (gameObject.name == "Welcome")
				teksti = "Welcome";
			else if (gameObject.name == "TextActi")
				teksti = "Activate!";
        }

        else if (PlayerPrefs.GetInt("Language") == 2)
        {
            // Same pattern as the other branches: one font resource for this language is loaded
            // and later applied to every label that uses this script.
            fontti = Resources.Load("Cfont") as Font;
            // Replaces the empty value set before the language test with a single space, for this
            // language only.
            if (gameObject.name == "Distance")
                teksti = " ";
            else if (gameObject.name == "BackToMenu")
                teksti = "菜单";
            else if (gameObject.name == "T1")
                teksti = "人生第一步";
            else if (gameObject.name == "T2")
                teksti = "孤独玩耍";
            else if (gameObject.name == "T3")
                teksti = " 外出郊游";
            else if (gameObject.name == "T4")
                teksti = "奶奶的家";
            else if (gameObject.name == "T5")
                teksti = "游乐园狂欢";
            else if (gameObject.name == "T6")
                teksti = "我的树屋";
            else if (gameObject.name == "T7")
                teksti = "学校生活";
            else if (gameObject.name == "T8")
                teksti = "修理能手";
            else if (gameObject.name == "T9")
                teksti = "吵杂影院";
            else if (gameObject.name == "T10")
                teksti = "下水道\n救援";
            else if (gameObject.name == "T11")
                teksti = "疯狂派对";
            else if (gameObject.name == "T12")
                teksti = "努力工作";
            else if (gameObject.name == "T13")
                teksti = "愉快假日";
            else if (gameObject.name == "T14")
                teksti = "退休之后";
            else if (gameObject.name == "T15")
                teksti = "人生暮年";
            else if (gameObject.name == "SPM")
                teksti = "开始游戏";
            else if (gameObject.name == "CR")
                teksti = "制作人员";
            else if (gameObject.name == "QT")
                teksti = "退出";
            else if (gameObject.name == "OPT")
                teksti = "选项";
            else if (gameObject.name == "indestructibilityTXT")
                teksti = "无敌";
            else if (gameObject.name == "strategyTXT")
                teksti = "战略辅助";
            else if (gameObject.name == "Continue")
            {
                // Besides size 65 and alignment by geometry, this case moves the label to its
                // parent's origin by zeroing localPosition. The "back" label gets the same three
                // changes, and branch 3 repeats both cases; the English branch changes only their
                // text.
                gameObject.GetComponent<Text>().alignByGeometry = true;
                gameObject.GetComponent<Text>().fontSize = 65;
                transform.localPosition = new Vector3(0F, 0F, 0F);
                teksti = "继续";
            }
            else if (gameObject.name == "back")
            {
                // Matches the Continue changes, so the two pause-menu labels keep the same size
                // and placement in this language.
                gameObject.GetComponent<Text>().alignByGeometry = true;
                gameObject.GetComponent<Text>().fontSize = 65;
                transform.localPosition = new Vector3(0F, 0F, 0F);
                teksti = "退回主菜单";
            }
            else if (gameObject.name == "pausetusTXT")
            {
                GetComponent<Text>().fontSize = 50;
                GetComponent<Text>().alignByGeometry = true;
                GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                teksti = "暂停";
            }
            else if (gameObject.name == "GloveTekstiTXT")
                teksti = "使用红色手套允许你此关无敌。\n\n你可以购买更多的红色手套以免用尽。";
            else if (gameObject.name == "GlassesTekstiTXT")
                teksti = "使用眼镜能帮助找出过关的线索。\n\n你可以通过观看广告来激活眼镜。";
            else if (gameObject.name == "optioptio")
                teksti = "选项";
            else if (gameObject.name == "sfx")
                teksti = "音效音量";
            else if (gameObject.name == "msc")
                teksti = "音乐音量";
            else if (gameObject.name == "Text1")
                teksti = "1";
            else if (gameObject.name == "Text3")
                teksti = "3";
            else if (gameObject.name == "Text0")
                teksti = "取消";
            else if (gameObject.name == "glovebuyertxt1")
                teksti = "你的红色手套已耗尽。";
            else if (gameObject.name == "glovebuyertxt2")
                teksti = "红色手套将给你单一关卡无限条命。\n\n一旦使用，手套效果将一直持续直到你通过本关为止。你打算买多少只红手套呢？";
            else if (gameObject.name == "lanlan")
                teksti = "language";
            else if (gameObject.name == "nohelpTXT")
                teksti = "取消";
            else if (gameObject.name == "LevelsBeaten")
                teksti = "进度";
            else if (gameObject.name == "LoginText")
            {
                // Same test of the logged snapshot as in the other branches.
                if (!logged)
                    teksti = "登录";
                else teksti = "登出";
            }
            else if (gameObject.name == "Ranking")
                teksti = "排行榜";
            else if (gameObject.name == "RateText")
                teksti = "如果你也喜欢神偷妙手的话，请至商店给予5星好评支持我们喔。\n\n您的好评对于我们发展十分重要哦~";
            else if (gameObject.name == "Reviewtext")
                teksti = "继续";
            else if (gameObject.name == "LevelClearTXT")
                teksti = "第" + (SceneManager.GetActiveScene().buildIndex - 13) + "关";
            else if (gameObject.name == "FRIENDStxt")
                teksti = "朋友";
            else if (gameObject.name == "TOPtxt")
                teksti = "前三名";
            else if (gameObject.name == "ShareTEXT")
                teksti = "分享";
            else if (gameObject.name.Contains("shareonfacebook"))
                teksti = "分享?";
            else if (gameObject.name == "TextNext")
                teksti = "  下一关";
            else if (gameObject.name == "TextNext2")
            {
                // Same MainMenu scene test as in the English branch; the leading space is part of
                // the shown string.
                if (SceneManager.GetActiveScene().name != "MainMenu")
                    teksti = " 开始游戏";
                else teksti = "取消";
            }
            else if (gameObject.name == "Successtext")
                teksti = "分享成功";
            else if (gameObject.name == "loginbegger")
                teksti = "亲爱的玩家\n\n请使用Facebook登录以便看到朋友的排名情况，以及使用分享功能及保存不同设备间数据。";
            else if (gameObject.name == "Sharebegger")
                teksti = "你的成绩很棒，\n\n 你可以分享你的成绩让更多人知道喔。";
            else if (gameObject.name == "Sharebegger2")
                teksti = "你已经通关好几关啦，\n\n 你可以分享这条消息让更多人知道喔。";
            else if (gameObject.name == "levelranktext")
                teksti = "关卡排行";
            else if (gameObject.name == "FBTEXT1")
                teksti = "登录";
            else if (gameObject.name == "FBTEXT")
                teksti = "游客登录";
            else if (gameObject.name == "FBkysely")
                teksti = "你是否要退出游戏？";
            else if (gameObject.name == "PlayTexti")
                teksti = "开始游戏";
            else if (gameObject.name == "MainiNappitxt")
                teksti = "菜单";
            else if (gameObject.name == "Loadingu")
                teksti = "分享中，请等待";
            else if (gameObject.name == "TalvaVia")
                teksti = "晨星互动工作室\n 游戏运营团队";
            else if (gameObject.name == "Tekstiosa1")
            {
                // Line spacing for the credits body is 1.85 in this branch, 1.93 in the Japanese
                // branch, and left as it is in English. The string depends on runs of blank lines,
                // so line spacing and line count together set how far down each role appears.
                GetComponent<Text>().lineSpacing = 1.85f;
                teksti = "美术，游戏设计以及创意指导\n\n项目负责人， 程序及关卡设计\n\n美术及图像设计\n\n程序及特殊关卡设计\n\n\n\n\n\n\n\n\n\n\n\n美术指导\n\n音乐人\n\n声音设计及音乐指导\n\n混音师";
            }
            else if (gameObject.name == "Otsikot1")
                teksti = "\n\n\n\n\n\n\n\n\n合作伙伴\n\n\n\n\n\n\n\n\n\n\n\n特别感谢\n\n\n\n\n\n\n\n铭谢";
            else if (gameObject.name == "Tekstiosa3")
                teksti = "非常感谢您的参与";
			else if (gameObject.name == "NoInternetText")
				teksti = "无网络连接";
			else if (gameObject.name == "Placeholder")
				teksti = "角色名";
			else if (gameObject.name == "Placeholder2")
			{
				// Size 15 for this input hint in the two Chinese branches only; the other
				// languages keep the component's size.
				GetComponent<Text>().fontSize = 15;
				teksti = "角色名";
			}
			else if (gameObject.name == "Welcome")
				teksti = "欢迎";
        }
        else if (PlayerPrefs.GetInt("Language") == 3)
        {
            // Traditional Chinese branch, built like branch 2 and using its own font resource.
            fontti = Resources.Load("Tfont") as Font;
            if (gameObject.name == "BackToMenu")
                teksti = "菜單";
            else if (gameObject.name == "Loadingu")
                teksti = "分享中，請等待";
            else if (gameObject.name == "LoginText")
            {
                // The log-out string here ends with a trailing space that is shown as part of the
                // label.
                if (!logged)
                    teksti = "登錄";
                else teksti = "登出 ";
            }
            else if (gameObject.name == "Ranking")
                teksti = "排行榜";
            else if (gameObject.name == "PlayTexti")
                teksti = "開始遊戲";
            else if (gameObject.name == "T1")
                teksti = "人生第一步";
            else if (gameObject.name == "T2")
                teksti = "孤獨玩耍";
            else if (gameObject.name == "T3")
                teksti = "外出郊遊";
            else if (gameObject.name == "T4")
                teksti = "奶奶的家";
            else if (gameObject.name == "T5")
                teksti = "遊樂園狂歡";
            else if (gameObject.name == "T6")
                teksti = "我的樹屋";
            else if (gameObject.name == "T7")
                teksti = "學校生活";
            else if (gameObject.name == "T8")
                teksti = "修理能手";
            else if (gameObject.name == "T9")
                teksti = "吵雜影院";
            else if (gameObject.name == "T10")
                teksti = "下水道\n救援";
            else if (gameObject.name == "T11")
                teksti = "瘋狂排隊";
            else if (gameObject.name == "T12")
                teksti = "努力工作";
            else if (gameObject.name == "T13")
                teksti = "愉快假日";
            else if (gameObject.name == "T14")
                teksti = "退休之後";
            else if (gameObject.name == "T15")
                teksti = "人生暮年";
            else if (gameObject.name == "Reviewtext")
                teksti = "繼續";
            else if (gameObject.name == "LevelsBeaten")
                teksti = "進度";
            else if (gameObject.name == "SPM")
                teksti = "開始遊戲";
            else if (gameObject.name == "CR")
                teksti = "幕後";
            else if (gameObject.name == "QT")
                teksti = "退出";
            else if (gameObject.name == "OPT")
                teksti = "選項";
            else if (gameObject.name == "indestructibilityTXT")
                teksti = "無敵";
            else if (gameObject.name == "strategyTXT")
                teksti = "戰略輔助";
            else if (gameObject.name == "Continue")
            {
                // Same size 65 and zero local position as in branch 2, again for both Continue and
                // back.
                gameObject.GetComponent<Text>().alignByGeometry = true;
                gameObject.GetComponent<Text>().fontSize = 65;
                transform.localPosition = new Vector3(0F, 0F, 0F);
                teksti = "繼續";
            }
            else if (gameObject.name == "back")
            {
                gameObject.GetComponent<Text>().alignByGeometry = true;
                gameObject.GetComponent<Text>().fontSize = 65;
                transform.localPosition = new Vector3(0F, 0F, 0F);
                teksti = "退回主菜單";
            }
            else if (gameObject.name == "pausetusTXT")
            {
                GetComponent<Text>().fontSize = 50;
                GetComponent<Text>().alignByGeometry = true;
                GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                // Pause heading with the shared size-50, centred layout.
                teksti = "暫停";
            }
            else if (gameObject.name == "Successtext")
                teksti = "分享成功";
            else if (gameObject.name == "loginbegger")
                teksti = "親愛的玩家,\n\n請使用Facebook登錄以便看到朋友的排名情況，以及使用分享功能及保存不同設備間數據。";
            else if (gameObject.name == "Sharebegger")
                teksti = "你的成績很棒！ \n\n你可以分享你的成績讓更多人知道喔。";
            else if (gameObject.name == "Sharebegger2")
                teksti = "你打敗了你的朋友！\n\n 你可以分享這條消息讓更多人知道喔。";
            else if (gameObject.name == "levelranktext")
                teksti = "關卡排行";
            else if (gameObject.name == "GloveTekstiTXT")
                teksti = "使用紅色手套允許你此關無敵。\n\n你可以購買更多的紅色手套以免用盡。";
            else if (gameObject.name == "GlassesTekstiTXT")
                teksti = "使用眼鏡能幫助你計畫出過關的方法。\n\n你可以通過觀看廣告來啟動眼鏡的使用。";
            else if (gameObject.name == "optioptio")
                teksti = "選項";
            else if (gameObject.name == "sfx")
                teksti = "音效音量";
            else if (gameObject.name == "msc")
                teksti = "音樂音量";
            else if (gameObject.name == "Text1")
                teksti = "1";
            else if (gameObject.name == "Text3")
                teksti = "3";
            else if (gameObject.name == "RateText")
                teksti = "如果你也喜歡神偷妙手的話，請至商店給予5星好評支持我們喔。\n\n您的好評對于我們發展十分重要哦~";
            else if (gameObject.name == "Text0")
                teksti = "取消";
            else if (gameObject.name == "glovebuyertxt1")
                teksti = "你的紅色手套已耗盡。";
            else if (gameObject.name == "glovebuyertxt2")
                teksti = "紅色手套將給你單一關卡無限條命。\n\n一旦使用，紅色的效果將一直持續到你通過本關為止。你打算買多少只紅色呢？";
            else if (gameObject.name == "lanlan")
                teksti = "language";
            else if (gameObject.name == "nohelpTXT")
                teksti = "取消";
            else if (gameObject.name == "LevelClearTXT")
                teksti = "第" + (SceneManager.GetActiveScene().buildIndex - 13) + "關";
            else if (gameObject.name == "FRIENDStxt")
                teksti = "朋友";
            else if (gameObject.name == "TOPtxt")
                teksti = "前三名";
            else if (gameObject.name == "ShareTEXT")
                teksti = "分享";
            else if (gameObject.name.Contains("shareonfacebook"))
                teksti = "分享?";
            else if (gameObject.name == "TextNext")
                teksti = "  下一關";
            else if (gameObject.name == "TextNext2")
            {
                // Same scene-name test as the other branches.
                if (SceneManager.GetActiveScene().name != "MainMenu")
                    teksti = " 開始遊戲";
                else teksti = "取消";
            }
            else if (gameObject.name == "MainiNappitxt")
                teksti = "菜單";
            else if (gameObject.name == "FBTEXT1")
                teksti = "登錄";
            else if (gameObject.name == "FBTEXT")
                teksti = "遊客登錄";
            else if (gameObject.name == "FBkysely")
                teksti = "你是否要退出遊戲？";
            else if (gameObject.name == "TalvaVia")
                teksti = "晨星互動工作室\n 遊戲運營團隊";
            else if (gameObject.name == "Tekstiosa1")
            {
                // Same 1.85 credits spacing as branch 2.
                GetComponent<Text>().lineSpacing = 1.85f;
                teksti = "美術，遊戲設計以及創意指導\n\n項目負責人， 程序及關卡設計\n\n美術及圖像設計\n\n程序及特殊關卡設計\n\n\n\n\n\n\n\n\n\n\n\n美術指導\n\n音樂人\n\n聲音設計及音樂指導\n\n混音師";
            }
            else if (gameObject.name == "Otsikot1")
                teksti = "\n\n\n\n\n\n\n\n\n合作夥伴\n\n\n\n\n\n\n\n\n\n\n\n特別感謝\n\n\n\n\n\n\n\n銘謝";
            else if (gameObject.name == "Tekstiosa3")
                teksti = "非常感謝您的參與";
			else if (gameObject.name == "NoInternetText")
				teksti = "無網路連接";
			else if (gameObject.name == "Placeholder")
				teksti = "角色名";
			else if (gameObject.name == "Placeholder2")
			{
				// Same size-15 hint as in branch 2.
				GetComponent<Text>().fontSize = 15;
				teksti = "角色名";
			}
			else if (gameObject.name == "Welcome")
				teksti = "歡迎";
        }
        else if (PlayerPrefs.GetInt("Language") == 4)
        {
            // Japanese branch. Several labels here also get font sizes that apply only while this
            // language is active, often because their strings are longer.
            fontti = Resources.Load("Jfont") as Font;
            if (gameObject.name == "BackToMenu")
            {
                // GameObject.Find returns null when no active object has that name, and a null
                // Unity object tests false. So size 70 applies only in scenes where an active
                // object named "Scripts 1" exists. Continue, back and MainiNappitxt use the same
                // test.
                if (GameObject.Find("Scripts 1"))
                    GetComponent<Text>().fontSize = 70;
                // The text is set whether or not the size changed above.
                teksti = "戻る";
            }
            else if (gameObject.name == "Loadingu")
                teksti = "シェア中、このまましばらくお待ちください";
            else if (gameObject.name == "LoginText")
            {
                if (!logged)
                    teksti = "ログイン";
                else teksti = "ログアウト";
            }
            else if (gameObject.name == "Ranking")
                teksti = "ランキング";
            else if (gameObject.name == "T1")
            {
                // Size 18 for this level title in Japanese only. T2, T4 and T11 get the same size
                // and T15 gets 16; the other titles keep the size set on their component.
                GetComponent<Text>().fontSize = 18;
                teksti = "赤ちゃん\nの初めの一歩";
            }
            else if (gameObject.name == "PlayTexti")
                teksti = "プレイ   >";
            else if (gameObject.name == "T2")
            {
                GetComponent<Text>().fontSize = 18;
                teksti = "赤ちゃん\nの遊び";
            }
            else if (gameObject.name == "T3")
                teksti = " 屋外";
            else if (gameObject.name == "T4")
            {
                GetComponent<Text>().fontSize = 18;
                teksti = "おばあちゃん\nのところ";
            }
            else if (gameObject.name == "T5")
                teksti = "遊園地";
            else if (gameObject.name == "T6")
                teksti = "樹上の家";
            else if (gameObject.name == "T7")
                teksti = "学生時代";
            else if (gameObject.name == "T8")
                teksti = "自転車\nの修理";
            else if (gameObject.name == "Reviewtext")
                teksti = "続く";
            else if (gameObject.name == "T9")
                teksti = "映画館で";
            else if (gameObject.name == "T10")
                teksti = "下水道で\nの救助";
            else if (gameObject.name == "T11")
            {
                GetComponent<Text>().fontSize = 18;
                teksti = "パーティー\nしよう！";
            }
            else if (gameObject.name == "LevelsBeaten")
                teksti = "クリア率";
            else if (gameObject.name == "T12")
                teksti = "職場で";
            else if (gameObject.name == "T13")
                teksti = "休日";
            else if (gameObject.name == "T14")
                teksti = "定年";
            else if (gameObject.name == "T15")
            {
                // Size 16, the smallest of the Japanese level-title sizes.
                GetComponent<Text>().fontSize = 16;
                teksti = "養護老人ホーム";
            }
            else if (gameObject.name == "SPM")
                teksti = "プレイ";
            else if (gameObject.name == "CR")
            {
                // The credits button label shrinks to size 14 in Japanese.
                GetComponent<Text>().fontSize = 14;
                teksti = "クレジット";
            }
            else if (gameObject.name == "QT")
                teksti = "終了";
            else if (gameObject.name == "OPT")
                teksti = "設定";
            else if (gameObject.name == "indestructibilityTXT")
                teksti = "持久力UP!";
            else if (gameObject.name == "strategyTXT")
                teksti = "ヒントを見よう！";
            else if (gameObject.name == "Continue")
            {
                // When the "Scripts 1" object exists, the label gets size 70 and a leading space.
                // Otherwise it gets the plain string and keeps the component's own size.
                if (GameObject.Find("Scripts 1"))
                {
                    GetComponent<Text>().fontSize = 70;
                    teksti = " 続く";
                }
                else
                    teksti = "続く";
            }
            else if (gameObject.name == "back")
            {
                // Same "Scripts 1" size rule as BackToMenu; the text is set either way.
                if (GameObject.Find("Scripts 1"))
                    GetComponent<Text>().fontSize = 70;
                teksti = "戻る";
            }
            else if (gameObject.name == "pausetusTXT")
            {
                // Same pause-heading layout as in the other three branches.
                GetComponent<Text>().fontSize = 50;
                GetComponent<Text>().alignByGeometry = true;
                GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                teksti = "停止";
            }
            else if (gameObject.name == "Successtext")
                teksti = "シェアされた";
            else if (gameObject.name == "loginbegger")
            {
                // Size 45 for this multi-line message in Japanese.
                GetComponent<Text>().fontSize = 45;
                teksti = "にログインすると、\n友達と結果をシェアしたり、\n友達のランキングを見たりできますよ。";
            }
            else if (gameObject.name == "Sharebegger")
                teksti = "素晴らしい！\n\nいいスコアを出したね！\nこの結果を友達に知らせよう！";
            else if (gameObject.name == "Sharebegger2")
                teksti = "すごい！\n\nたくさんステージをクリアできたね。\nこの結果を友達に知らせよう！";
            else if (gameObject.name == "levelranktext")
                teksti = "ステージランキング";
            else if (gameObject.name == "GloveTekstiTXT")
                teksti = "何度やってもステージがクリアできないときはボクシンググローブを使ってみよう！1つのステージだけ無限の持久力を与えてくれる。\n\nすべてのグローブは使い終わっても、ショップでもっと買える！";
            else if (gameObject.name == "GlassesTekstiTXT")
                teksti = "この特別な眼鏡はステージの攻略のヒントを見せてくれる。\n\n広告を見ると、眼鏡は無料で使えるよ。";
            else if (gameObject.name == "optioptio")
                teksti = "設定";
            else if (gameObject.name == "sfx")
                teksti = "効果音のボリューム";
            else if (gameObject.name == "msc")
                teksti = "音楽のボリューム";
            else if (gameObject.name == "Text1")
                teksti = "1";
            else if (gameObject.name == "Text3")
                teksti = "3";
            else if (gameObject.name == "RateText")
                teksti = "を気に入ったら、\n5つ星評価していただけませんか？";
            else if (gameObject.name == "Text0")
            {
                // Size 55, the same size TextNext2 uses for its cancel wording below.
                GetComponent<Text>().fontSize = 55;
                teksti = "キャンセル";
            }
            else if (gameObject.name == "glovebuyertxt1")
                teksti = "ボクシンググローブを使い終わったみたいね。";
            else if (gameObject.name == "glovebuyertxt2")
                teksti = "無限の持久力を与えるのは1つのステージだけだから、\nいくつ買おうか？";
            else if (gameObject.name == "lanlan")
                teksti = "language";
            else if (gameObject.name == "nohelpTXT")
                teksti = "キャンセル";
            else if (gameObject.name == "LevelClearTXT")
                teksti = "ステージ " + (SceneManager.GetActiveScene().buildIndex - 13);
            else if (gameObject.name == "FRIENDStxt")
                teksti = "友達";
            else if (gameObject.name == "TOPtxt")
                teksti = "トップ３";
            else if (gameObject.name == "ShareTEXT")
            {
                // Size 7 applies only when the active scene is named "Ranking" and the parent
                // object is named "ShareButton"; every other ShareTEXT gets 37. The test reads
                // transform.parent.name, so a ShareTEXT label in the "Ranking" scene needs a
                // parent.
                if (SceneManager.GetActiveScene().name == "Ranking" && transform.parent.name == "ShareButton")
                    GetComponent<Text>().fontSize = 7;
                else
                    GetComponent<Text>().fontSize = 37;
                
                teksti = "シェアする";
            }
            else if (gameObject.name.Contains("shareonfacebook"))
                teksti = "シェアする?";
            else if (gameObject.name == "TextNext")
                teksti = "次へ     >";
            else if (gameObject.name == "TextNext2")
            {
                // Sets size and text together: 52 with the play text outside MainMenu, and 55 with
                // cancel inside it.
                if (SceneManager.GetActiveScene().name != "MainMenu")
                {
                    GetComponent<Text>().fontSize = 52;
                    teksti = "プレイ   >";
                }
                else
                {
                    GetComponent<Text>().fontSize = 55;
                    teksti = "キャンセル";
                }
            }
            else if (gameObject.name == "MainiNappitxt")
            {
                // Same "Scripts 1" size rule as BackToMenu and back.
                if (GameObject.Find("Scripts 1"))
                    GetComponent<Text>().fontSize = 70;
                teksti = "戻る";
            }
            else if (gameObject.name == "FBTEXT1")
                teksti = "ログイン";
            else if (gameObject.name == "FBTEXT")
                teksti = "ログインせずに続ける";
            else if (gameObject.name == "FBkysely")
                teksti = "ログアウトしますか？";
            else if (gameObject.name == "Tekstiosa1")
            {
                // Japanese credits spacing is 1.93, slightly wider than the 1.85 in the Chinese
                // branches.
                GetComponent<Text>().lineSpacing = 1.93f;
                teksti = "アート、ゲームデザイン とクリェイティブ　ディレクター\n\nピロジェクトリーダー、プログラミング とレベルデザイン\n\nアート と 追加グラフィックデザイン\n\nプログラミング と 追加レベルデザイン\n\n\n\n\n\n\n\n\n\n\nアート アシスト\n\n作曲家\n\n音響技術者\n\nオーディオミキシング";
            }
            else if (gameObject.name == "TalvaVia")
                teksti = "Talvavia Network Technology Co. LTD.\n   Game operations team";
            else if (gameObject.name == "Otsikot1")
                teksti = "\n\n\n\n\n\n\n\n\n共作者\n\n\n\n\n\n\n\n\n\n\n\n特別なお礼\n\n\n\n\n\n\n\nお礼";
            else if (gameObject.name == "Tekstiosa3")
                teksti = "一緒に遊んでくれて、ありがとうございました！";
			else if (gameObject.name == "NoInternetText")
				teksti = "インターネット\nに接続していません";
			else if (gameObject.name == "Placeholder")
				teksti = "ニックネームを入力してください";
			else if (gameObject.name == "Placeholder2")
				teksti = "ニックネームの\n変更";
			else if (gameObject.name == "Welcome")
				teksti = "はじめまして";
        }

		// Runs for every label, whatever branch ran. fontti comes from the branch or the
		// inspector; teksti comes from the branch, the three name checks at the top, or the
		// "placeholder" default.
		GetComponent<Text>().font = fontti;
		// The text is written last, after any size, spacing, alignment or position changes above.
		GetComponent<Text>().text = teksti;
	}
	/// <summary>
	/// Public method that moves play on by calling PointsScript.instance.NextSceneGo. It keeps no
	/// state and does not touch the label.
	/// </summary>
	public void Jatka()
	{
		// PointsScript.instance must be assigned before this runs; if it is null, this line
		// throws.
		PointsScript.instance.NextSceneGo();
	}
}
