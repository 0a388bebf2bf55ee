/*
 * Animates the drawer taking payment: OpenDrawer slides it open and PutMoney sends the coins into
 * it. After a delay the drawer closes, raises OnRegisterGetMoney, refreshes the price label and
 * destroys the coins. Initialize must run first, because it finds the label that RefreshPrice
 * writes to.
 */
using UnityEngine;

public class CashRegister : MonoBehaviour {

    [SerializeField]
    private GameObject drawer;
    [SerializeField]
    private Transform drawerOpenPosition;
    [SerializeField]
    private Transform drawerClosePosition;
    [SerializeField]
    private Transform coinReleasePosition;

    private TextMesh textMesh;
    private CashCoin[] coinsInDrawer;

    public delegate void CashRegisterHandler();
    public event CashRegisterHandler OnRegisterGetMoney;

    public void Initialize()
    {
        textMesh = GetComponentInChildren<TextMesh>();

        RefreshPrice();
    }

    public void OpenDrawer()
    {
        LeanTweenParams tweenParams = new LeanTweenParams();
        tweenParams.easeType = LeanTweenType.easeOutBack;

        LeanTween.move(drawer, drawerOpenPosition.position, 0.5f, tweenParams.ToHash());

        SoundManager.PlayOneShot("draweropen", "shop");
    }

    public void PutMoney(CashCoin[] coins)
    {
        coinsInDrawer = coins;

        for (int i = 0; i < coins.Length; i++)
        {
            // Parented to the drawer so the coins ride along as it closes.
            coins[i].transform.parent = drawer.transform;
            // Each coin aims at a random point within 0.2 units of the release point, and
            // departures are staggered 0.02 s apart.
            Vector3 position = coinReleasePosition.position + Random.insideUnitSphere * 0.2f;
            coins[i].FlyTo(position, i * 0.02f);
        }

        // Waits 0.02 s per coin plus 1.5 s to settle; five coins close the drawer after
        // 0.1 + 1.5 = 1.6 s.
        Invoke("CloseDrawer", coins.Length * 0.02f + 1.5f);
    }

    void PlayCoinsSound()
    {
        SoundManager.PlayOneShot("coinsondrawer", "shop");
    }
    void CloseDrawer()
    {
        
        // Cancels any drawer tween still running, such as the opening, before closing.
        LeanTween.cancel(drawer);
        LeanTweenParams tweenParams = new LeanTweenParams();
        tweenParams.easeType = LeanTweenType.easeInBack;
        tweenParams.onComplete = "OnDrawerClose";
        tweenParams.onCompleteTarget = gameObject;
        LeanTween.move(drawer, drawerClosePosition.position, 0.5f, tweenParams.ToHash());

        SoundManager.PlayOneShot("drawerclose", "shop");
    }

    void OnDrawerClose()
    {
        
        if(OnRegisterGetMoney != null)
        {
            OnRegisterGetMoney();
        }

        // The label shows the saved price at close time, and coins are destroyed only after
        // listeners have run.
        RefreshPrice();
        DestroyCoins();
    }

    void DestroyCoins()
    {
        foreach (CashCoin coin in coinsInDrawer)
        {
            GameObject.Destroy(coin.gameObject);
        }
    }

    void RefreshPrice()
    {
        textMesh.text = IcecreamSaveDataManager.currentIcecreamPrice.ToString();
    }
}
