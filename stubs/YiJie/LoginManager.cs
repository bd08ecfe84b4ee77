// Stand-in for the YiJie channel SDK's login state (LoginManager), as ShopScript.cs asks it: nobody is signed in.
public class LoginManager
{
    public static readonly LoginManager Instance = new LoginManager();

    public bool getbLogined() { return false; }
}
