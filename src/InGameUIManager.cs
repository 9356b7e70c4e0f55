/*
 * Drives the in-game HUD. Each frame it redraws the health bar and the ammo, bomb and heal
 * counters from PlayerHealth, PlayerWeapons and StoreManager. It builds the gun switch grid once
 * at start from the guns already bought. It opens and closes the in-game IAP and gold shop panels,
 * filling them from InGameIAPGoodManager and logging display events. It also runs the hit flash,
 * score, point popup and timed message coroutines. Other scripts reach it through the static
 * instance.
 */
using UnityEngine;
using System.Collections;

public class InGameUIManager : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so other scripts can use it from their own Start; the last instance to wake
    /// wins.
    /// </summary>
    public static InGameUIManager instance;

    /// <summary>
    /// Panel holding the gun switch grid; while it is open, camera rotation is turned off.
    /// </summary>
    public UIPanel UISwitchGun;
    public UIGrid UIGunGrid;
    public GameObject GunItemGO_UI;

    public UISprite UIHPSprite;
    public UILabel UIAMMOLabel;

    public UISprite HurtSprite;

    public UILabel UIBombLabel;
    public UILabel UIHealLabel;

    public GameObject AimUIGO;
    public UIPanel UIPanel_IGIAP;
    public UIButton UIButton_IGIAPRemoveAd;
    public UI2DSprite UIButton_IGIAP2DSpirte;
    public UILabel UILabel_IGIAPGoodNum;
    /// <summary>
    /// Receives the good's price each time the IAP panel opens.
    /// </summary>
    public Btn_InGame_IAP_BuyGood BtnScript_IGIAPBuy;
    public UIPanel UIPanel_IGShop;
    public UIButton UIButton_IGShopRemoveAd;

    public UILabel UILabel_Score;
    public UILabel UILabel_HUDPoint;
    public UILabel UILabel_Message;

	void Awake () {
        instance = this;
	}

	// Use this for initialization
	void Start () {

        Init();
	}
	
	// Update is called once per frame
	void Update () {
        // Polled every frame, so the labels follow changes made by any script without needing an
        // explicit call.
        UpdateHPUI();
        UpdateAMMOUI();
        UpdateBombUI();
        UpdateHealUI();
	}

    private void Init()
    {
        SwitchGunUIInit();
    }

    /// <summary>
    /// Built only once at start, so a gun bought later appears here after the scene reloads.
    /// </summary>
    private void SwitchGunUIInit()
    {
        for (int i = 0; i < StoreManager.instance.GetStoreJS().WeaponInfoArray.Length; i++ )
        {
            WeaponInfo theInfo = StoreManager.instance.GetStoreJS().WeaponInfoArray[i];
            // Guns not bought yet are left out of the grid.
            if (!StoreManager.instance.IfGunBuyed(theInfo.GetSaveStr()))
                continue;

            GameObject thegun=(GameObject)Instantiate(GunItemGO_UI);

            SVItem_Btn_Gun_Select SVItem_btn_gun = thegun.GetComponent<SVItem_Btn_Gun_Select>();
            SVItem_btn_gun.SetGun(theInfo);

            // Setting the parent keeps the world pose, so the local position, rotation and scale
            // are reset to sit cleanly in the grid cell.
            thegun.transform.parent = UIGunGrid.transform;
            thegun.transform.localPosition = new Vector3(0,0,0);
            thegun.transform.localEulerAngles = new Vector3(0,0,0);
            thegun.transform.localScale = new Vector3(1,1,1);
            
        }

        // Reposition lays the new children out in grid cells after all of them are added.
        UIGunGrid.Reposition();
    }

    /// <summary>
    /// Opening the gun switch panel stops camera rotation and closing it restores rotation; both
    /// paths close the aim view.
    /// </summary>
    public void OCSwitchGunUI(bool bOpen)
    {
        if (bOpen)
        {
            UISwitchGun.gameObject.SetActive(true);
            MobileInputManager.instance.bCanRotate = false;
        }
        else
        {
            UISwitchGun.gameObject.SetActive(false);
           	MobileInputManager.instance.bCanRotate = true;
        }

        Btn_SwitchType.CloseAim();
    }

    private void UpdateHPUI()
    {
        float theHP = 0;
        // With no player health object yet, the bar keeps its last value.
        if (null == PlayerHealth.singleton)
            return;

        // The ratio becomes the fill, for example 75 of 100 fills the bar to 0.75.
        theHP = PlayerHealth.singleton.health / PlayerHealth.singleton.maxHealth;
        UIHPSprite.fillAmount = theHP;

    }

    public void UpdateAMMOUI()
    {
        // With no weapon in slot 0, the label keeps its last text.
        if (null == PlayerWeapons.PW.weapons[0])
            return;
        
        WeaponInfo theWeap = (WeaponInfo)PlayerWeapons.PW.weapons[0].GetComponent("WeaponInfo");
        GunScript gs = (GunScript)theWeap.gameObject.GetComponent("GunScript");

        gs=gs.GetPrimaryGunScript();
        
        string s;
        // Finite ammo shows rounds and clips, such as "12/3"; infinite ammo shows only "12".
        if (!gs.infiniteAmmo)
            s = "/" + gs.clips;
        else
            s = "";

        UIAMMOLabel.text = "" + Mathf.Round(gs.ammoLeft) + s;
    }
    

    public void ChangeHurtColor(Color theC)
    {
        HurtSprite.color = theC;
    }

    public void UpdateBombUI()
    {
        UIBombLabel.text = "" + StoreManager.instance.BombOwnedNum;
    }

    public void UpdateHealUI()
    {

        UIHealLabel.text = "" + StoreManager.instance.HealOwnedNum;
    }

    public void UpdateAimUI(bool theB)
    {
        AimUIGO.SetActive(theB);
    }

    public void DrawHitEffect()
    {
        StartCoroutine(HitEffect());
    }


    /// <summary>
    /// Shows the red window and fades the hurt sprite's alpha down from the shared hitEffectTime,
    /// lowering it by frame time at each fixed update. A value of 0.5 fades from 0.5 to zero, after
    /// which the window is hidden.
    /// </summary>
    public  IEnumerator HitEffect()
    {
        PlayerHealth.singleton.redWindowGO.SetActive(true);
        while (PlayerHealth.singleton.hitEffectTime > 0)
        {
            ChangeHurtColor(new Color(1, 1, 1, PlayerHealth.singleton.hitEffectTime));
            PlayerHealth.singleton.hitEffectTime -= Time.deltaTime;
            yield return new WaitForFixedUpdate();
        }
        PlayerHealth.singleton.redWindowGO.SetActive(false);
    }

    /// <summary>
    /// Same as the one-argument version, with optional analytics for showing the good and the
    /// full-version offer.
    /// </summary>
    public void SwitchInGameIAPUI(bool  theB,bool theBAnalysis)
    {
        SwitchInGameIAPUI(theB);

        if (theBAnalysis)
        {
            AnalysisInOne.LogEvent("InGame IAP Display", new AnalysisInOne.Parameter("GoodName", InGameIAPGoodManager.instance.GoodName));
            AnalysisInOne.LogEvent("InGame Buy Full version Display", new AnalysisInOne.Parameter("Page", "InGame IAP"));
        }
    }
    
    public void SwitchInGameIAPUI(bool  theB)
    {

        // Closing only hides the panel; the contents below are refilled only on opening.
        UIPanel_IGIAP.gameObject.SetActive(theB);
        

        if(theB)
        {
            // The remove-ads button is hidden once ads are already removed.
            UIButton_IGIAPRemoveAd.gameObject.SetActive(!AdInOne.IfRemoveAd());
    
            UIButton_IGIAP2DSpirte.sprite2D = InGameIAPGoodManager.instance.GetGoodSprite();
            UILabel_IGIAPGoodNum.text = "x " + InGameIAPGoodManager.instance.GetGoodNum();
            // The buy button gets the price, which it shows and relies on when clicked.
            BtnScript_IGIAPBuy.SetGoodToSale(InGameIAPGoodManager.instance.GetGoodPrice());
        }

    }
    public void SwitchInGameShopUI(bool theB)
    {

        // Closing only hides the shop; opening also runs the steps below.
        UIPanel_IGShop.gameObject.SetActive(theB);

        if (theB)
        {
            // The IAP panel is hidden first, so only one of the two panels is visible.
            instance.SwitchInGameIAPUI(false);
            
            
            UIButton_IGShopRemoveAd.gameObject.SetActive(!AdInOne.IfRemoveAd());

            
            AnalysisInOne.LogEvent("InGame GoldShop Display", new AnalysisInOne.Parameter("GoodName", InGameIAPGoodManager.instance.GoodName));
            AnalysisInOne.LogEvent("InGame RemoveAd Display", new AnalysisInOne.Parameter("Page", "InGame GoldShop"));
        }
    }

    public void OpenScoreUI()
    {
        UILabel_Score.gameObject.SetActive(true);
        SetScoreUI(0);
    }

    public void SetScoreUI(int theScore)
    {
        UILabel_Score.text = "Score: " + theScore;
    }

    /// <summary>
    /// Shows "+N" and sets the label's UnActiveTime countdown so it hides itself after about 1.5
    /// seconds.
    /// </summary>
    public void ShowPointHUD(int thePoint)
    {
        float theFTime=1.5f;

        UILabel_HUDPoint.text = "+" + thePoint;

        // This is set before activating, so the countdown starts fresh and earlier popups don't
        // cut it short.
        UILabel_HUDPoint.transform.GetComponent<UnActiveTime>().AliveTime = theFTime;

        UILabel_HUDPoint.gameObject.SetActive(true);
        

    }

    /// <summary>
    /// Must be started with StartCoroutine. It shows the text for 2 seconds, "GO" for 1 second,
    /// then clears and hides the label.
    /// </summary>
    public IEnumerator ShowStartMessage(string theStr)
    {
        UILabel_Message.text = theStr;
        UILabel_Message.gameObject.SetActive(true);

        yield return new WaitForSeconds(2);
        
        UILabel_Message.text = "GO";

        yield return new WaitForSeconds(1);

        UILabel_Message.text = "";
        UILabel_Message.gameObject.SetActive(false);
    }

    /// <summary>
    /// Must be started with StartCoroutine; the label is shown for 2 seconds. A second message
    /// started meanwhile can be hidden by the first one's timer.
    /// </summary>
    public IEnumerator ShowMessage(string theStr)
    {
        UILabel_Message.text = theStr;
        UILabel_Message.gameObject.SetActive(true);

        yield return new WaitForSeconds(2);
        
        UILabel_Message.text = "";
        UILabel_Message.gameObject.SetActive(false);
    }
}
