/*
 * Builds the customer's payment as a pile of coins, lets the player drag it, and then hands it to
 * a CashRegister or returns it to the desk. GetPriceAndInitializeCash resets the pile, splits the
 * saved price into 10, 5, 2 and 1 coins, and drops them onto this object with gravity. A second
 * later the coins turn kinematic and dragging is allowed. A Drag component on the same object
 * supplies the start and end events.
 */
using UnityEngine;
using System.Collections.Generic;


public class Cashes : MonoBehaviour {

    [SerializeField]
    private GameObject tenCoin;
    [SerializeField]
    private GameObject fiveCoin;
    [SerializeField]
    private GameObject twoCoin;
    [SerializeField]
    private GameObject oneCoin;

    [SerializeField]
    private float colliderRadius;

    [SerializeField]
    private Transform wayPoint;

    private Vector3 cashPositionOnDesk;

    private List<CashCoin> coins = new List<CashCoin>();

    // Use this for initialization
    void Start()
    {
        GetComponent<Drag>().OnDragStart += HandleOnDragStart;
        GetComponent<Drag>().OnDragEnd += HandleOnDragEnd;

        // Desk position captured at start; GetPriceAndInitializeCash and MoveCashBack return the
        // pile here.
        cashPositionOnDesk = transform.position;
    }

    public void GetPriceAndInitializeCash()
    {
        transform.position = cashPositionOnDesk;

        // Zero means no price yet, so a new one from 30 to 49 is saved; integer Random.Range
        // excludes its max.
        if (IcecreamSaveDataManager.currentIcecreamPrice == 0) {
            IcecreamSaveDataManager.currentIcecreamPrice = Random.Range(30, 50);
        }

        coins.Clear();

        // Greedy split: 37 gives 3 tens, 7 / 5 = 1 five, 2 / 2 = 1 two and 0 ones, so 5 coins.
        int tenCoinCount = IcecreamSaveDataManager.currentIcecreamPrice / 10;
        int fiveCoinCount = (IcecreamSaveDataManager.currentIcecreamPrice  % 10) / 5;
        int twoCoinCount = ((IcecreamSaveDataManager.currentIcecreamPrice % 10) % 5) / 2;
        int oneCoinCount = ((IcecreamSaveDataManager.currentIcecreamPrice % 10) % 5) %2;

        for (int i = 0; i < tenCoinCount; i++)
        {
            GameObject c = Instantiate(tenCoin) as GameObject;
            coins.Add(c.GetComponent<CashCoin>());
        }

        for (int i = 0; i < fiveCoinCount; i++)
        {
            GameObject c = Instantiate(fiveCoin) as GameObject;
            coins.Add(c.GetComponent<CashCoin>());
        }

        for (int i = 0; i < twoCoinCount; i++)
        {
            GameObject c = Instantiate(twoCoin) as GameObject;
            coins.Add(c.GetComponent<CashCoin>());
        }

        for (int i = 0; i < oneCoinCount; i++)
        {
            GameObject c = Instantiate(oneCoin) as GameObject;
            coins.Add(c.GetComponent<CashCoin>());
        }

        foreach (CashCoin coin in coins)
        {
            coin.transform.parent = transform;
            coin.transform.localPosition = GetRandomPositionForCoin();
            // Coins fall and settle within the pile for the second before EnableDrag runs.
            coin.rigidbody.useGravity = true;
        }

        Invoke("EnableDrag", 1.0f);
    }

    /// <summary>
    /// Random point in a square of half-width colliderRadius, raised by colliderRadius.
    /// </summary>
    Vector3 GetRandomPositionForCoin()
    {
        Vector3 position;
        position.y = colliderRadius;
        position.x = Random.Range(-colliderRadius, colliderRadius);
        position.z = Random.Range(-colliderRadius, colliderRadius);

        return position;
    }

    void EnableDrag()
    {
        PlayCoinSound();

        GetComponent<Drag>().autoStartAndStop = true;
        collider.enabled = true;

        foreach(CashCoin coin in coins)
        {
            // Kinematic coins then move with their parent as it is dragged.
            coin.DisablePhysics();
        }
    }

    void HandleOnDragStart(Drag drag)
    {
        iTween.Stop(gameObject);
    }

    void HandleOnDragEnd(Drag drag)
    {
        // Decided by raycasting from the touch point at release onto the "raycastreceiver" layer.
        CashRegister register = OnCashRegister();
        if (register != null)
        {
            MoveCashToRegister(register);

        }
        else
        {
            MoveCashBack();
        }

        Invoke("PlayCoinSound", 0.2f);
    }

    CashRegister OnCashRegister()
    {
        CashRegister register = null;
        Ray ray = Camera.main.ScreenPointToRay(InputChecker.GetTouchPosition());

        RaycastHit[] hits = Physics.RaycastAll(ray, 50, 1 << LayerMask.NameToLayer("raycastreceiver"));
        foreach (RaycastHit hit in hits)
        {
            register = hit.transform.GetComponent<CashRegister>();
            if (register != null)
            {
                break;
            }
        }

        return register;
    }

    void MoveCashToRegister(CashRegister register)
    {
        // Collider off so the pile can't be grabbed again while the coins fly to the drawer.
        collider.enabled = false;
        register.PutMoney(coins.ToArray());
    }

    void MoveCashBack()
    {
        // Returns through wayPoint to the desk in 0.3 s; HandleOnDragStart stops this tween if the
        // pile is grabbed again.
        Vector3[] paths = 
        {
            wayPoint.position, cashPositionOnDesk
        };
        iTween.MoveTo(gameObject, iTween.Hash("time", 0.3f, "path", paths, "easetype", iTween.EaseType.linear));
    }

    void PlayCoinSound()
    {
        // The clip is "coinone", "cointwo" or "coinseveral"; zero coins also gives "several".
        string clipName = "coin";
        if (coins.Count == 1)
        {
            clipName += "one";
        }
        else if (coins.Count == 2)
        {
            clipName += "two";
        }
        else
        {
            clipName += "several";
        }

        SoundManager.PlayOneShot(clipName, "shop");
    }
}
