using UnityEngine;

// ObvonoSplash-scenen skripti. Pitaa kanavan (YiJie) kirjautuneen kayttajan, jonka id menee maksuun (ShopScript.GoToPay).
public class ObvonoSplashPlay : MonoBehaviour
{
    public static ObvonoSplashPlay Instance;

    YiJieUser kayttaja; // null kun kukaan ei ole kirjautunut

    void Awake()
    {
        Instance = this;
    }

    public string GetId()
    {
        if (kayttaja == null)
        {
            return string.Empty;
        }
        return kayttaja.getId();
    }
}
