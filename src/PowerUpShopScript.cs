/*
 * Runs a shop screen where the player spends a saved coin balance on four power-ups, and keeps
 * both the balance and each item count in PlayerPrefs. Start loads the balance and counts and
 * shows them on the labels. Each item button needs two taps. The first tap selects the item and
 * turns its sprite green and the others white. A second tap on the selected item buys one if the
 * balance covers the price and saves the new values at once; if not, it opens the message panel.
 * While that panel is open, ButtonToggle disables the colliders of all six buttons, and
 * CloseMessage enables them again.
 */
using UnityEngine;

public class PowerUpShopScript : MonoBehaviour {
    /// <summary>
    /// Assigned in Start, so it points to the most recently started shop.
    /// </summary>
    public static PowerUpShopScript Instance;
    private int heroesAmount;
    /// <summary>
    /// Prices in coins. For example, a balance of 2600 buys one multiplier and leaves 100.
    /// </summary>
    const int multiplierPrice = 2500, slowTimePrice = 1000, plus30Price = 1500, reduceTimePrice = 2000;
    const int maxInv = 99;
    const int maxHeroes = 999999999;
    #region buttons
    [SerializeField]
    private Transform btn_play;
    [SerializeField]
    private Transform btn_return;
    [SerializeField]
    private Transform btn_multiplier;
    [SerializeField]
    private Transform btn_reduce;
    [SerializeField]
    private Transform btn_slowTime;
    [SerializeField]
    private Transform btn_plus30;
    #endregion

    [SerializeField]
    private Transform t_message;
    [SerializeField]
    private Transform t_prompt;

    #region labels
    [SerializeField]
    private Transform lbl_plus30;
    [SerializeField]
    private Transform lbl_multiply;
    [SerializeField]
    private Transform lbl_reduce;
    [SerializeField]
    private Transform lbl_slow;
    [SerializeField]
    private Transform lbl_heroes;
    [SerializeField]
    private Transform lbl_promptMessage;
    #endregion

    enum ButtonPressed {
        None,
        Reduce1Color,
        SlowTime,
        Multiplier,
        Plus30Seconds
    }
    /// <summary>
    /// Starts as None, so the first tap on any item only selects it.
    /// </summary>
    private ButtonPressed buttonPressed;
    private int plus30Inv ;
    private int multiplyInv;
    private int reduceInv ;
    private int slowTimeInv;
    /// <summary>
    /// Shared enabled state of the six button colliders. It starts true, so the first toggle (from
    /// Message) disables them.
    /// </summary>
    bool _switch = true;
    Color32 green = new Color32(19,255,0,255);
    Color32 white = new Color32(255,255,255,255);
	void Start () {
        Instance = this;
        // Each read defaults to 0 when its key is absent, so a new player starts with no coins and
        // no items.
        heroesAmount = PlayerPrefs.GetInt("Heroes",0);
        plus30Inv = PlayerPrefs.GetInt("Plus30",0);
        multiplyInv = PlayerPrefs.GetInt("Multiplier",0);
        reduceInv = PlayerPrefs.GetInt("ReduceTime",0);
        slowTimeInv = PlayerPrefs.GetInt("SlowTime",0);
        UpdateHeroesAmount();
	}
    void Update()
    {
        // GetKey is true on every frame the key is held, so this can run on several frames before
        // the load takes effect.
        if (Input.GetKey(KeyCode.Escape))
        {
            Application.LoadLevel(1);
        }
    }
    private void UpdateHeroesAmount()
    {
        // The custom format inserts the current culture's group separators and always shows at
        // least one digit; with comma grouping, 1234567 shows as "1,234,567" and 0 as "0".
        lbl_heroes.GetComponent<UILabel>().text = heroesAmount.ToString("###,###,###,##0");
        // "#0" always prints at least one digit, so an empty inventory shows "x0".
        lbl_plus30.GetComponent<UILabel>().text = "x" + plus30Inv.ToString("#0");
        lbl_multiply.GetComponent<UILabel>().text = "x" + multiplyInv.ToString("#0");
        lbl_reduce.GetComponent<UILabel>().text = "x" + reduceInv.ToString("#0");
        lbl_slow.GetComponent<UILabel>().text = "x" + slowTimeInv.ToString("#0");

    }
    void Back()
    {
        Sfx.Instance.PlaySFX(3);
        Application.LoadLevel(1);
    }
    void Play()
    {
        Sfx.Instance.PlaySFX(3);
        Application.LoadLevel(3);
    }
    /// <summary>
    /// Public so other code can show the panel. Each open must be matched by exactly one
    /// CloseMessage, because both flip the shared collider state.
    /// </summary>
    public void Message()
    {
        t_message.gameObject.SetActive(true);
        ButtonToggle();
    }
    void CloseMessage()
    {
        Sfx.Instance.PlaySFX(3);
        t_message.gameObject.SetActive(false);
        ButtonToggle();
    }
    /// <summary>
    /// Flips the state rather than setting it, so calls must alternate between opening and closing
    /// the panel.
    /// </summary>
    void ButtonToggle()
    {
        _switch = !_switch;
        btn_play.GetComponent<BoxCollider>().enabled = _switch;
        btn_return.GetComponent<BoxCollider>().enabled = _switch;
        btn_multiplier.GetComponent<BoxCollider>().enabled = _switch;
        btn_reduce.GetComponent<BoxCollider>().enabled = _switch;
        btn_slowTime.GetComponent<BoxCollider>().enabled = _switch;
        btn_plus30.GetComponent<BoxCollider>().enabled = _switch;
    }
    void Plus30()
    {
        Sfx.Instance.PlaySFX(3);
        // Second tap on the item that is already selected: try to buy one.
        if (buttonPressed == ButtonPressed.Plus30Seconds)
        {
            // With a balance of 1499 this fails and shows the message, and nothing is spent.
            if (heroesAmount >= plus30Price)
            {
                heroesAmount -= plus30Price;
                plus30Inv++;
                // Saved right away, so the purchase persists even if the scene is left straight
                // after.
                PlayerPrefs.SetInt("Heroes", heroesAmount);
                PlayerPrefs.SetInt("Plus30", plus30Inv);
                UpdateHeroesAmount();
            }
            else
            {
                Message();
            }
        }
        else
        {
            // First tap, or a switch from another item: select this one and highlight only its
            // sprite.
            buttonPressed = ButtonPressed.Plus30Seconds;
            btn_plus30.GetChild(0).GetComponent<UISlicedSprite>().color = green;
            btn_reduce.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_multiplier.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_slowTime.GetChild(0).GetComponent<UISlicedSprite>().color = white;
        }
    }
    /// <summary>
    /// Same two-tap flow as Plus30, using the multiplier price and the "Multiplier" key.
    /// </summary>
    void Multiply()
    {
        Sfx.Instance.PlaySFX(3);
        if (buttonPressed == ButtonPressed.Multiplier)
        {
            if (heroesAmount >= multiplierPrice)
            {
                heroesAmount -= multiplierPrice;
                PlayerPrefs.SetInt("Heroes", heroesAmount);
                multiplyInv++;
                PlayerPrefs.SetInt("Multiplier", multiplyInv);
                UpdateHeroesAmount();
            }
            else
            {
                Message();
            }
        }
        else
        {
            buttonPressed = ButtonPressed.Multiplier;
            btn_plus30.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_reduce.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_multiplier.GetChild(0).GetComponent<UISlicedSprite>().color = green;
            btn_slowTime.GetChild(0).GetComponent<UISlicedSprite>().color = white;
        }
    }
    /// <summary>
    /// Same two-tap flow, using reduceTimePrice and the "ReduceTime" key.
    /// </summary>
    void Reduce()
    {
        Sfx.Instance.PlaySFX(3);
        if (buttonPressed == ButtonPressed.Reduce1Color)
        {
            if (heroesAmount >= reduceTimePrice)
            {
                heroesAmount -= reduceTimePrice;
                PlayerPrefs.SetInt("Heroes", heroesAmount);
                reduceInv++;
                PlayerPrefs.SetInt("ReduceTime", reduceInv);
                UpdateHeroesAmount();
            }
            else
            {
                Message();
            }
        }
        else
        {
            buttonPressed = ButtonPressed.Reduce1Color;
            btn_plus30.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_reduce.GetChild(0).GetComponent<UISlicedSprite>().color = green;
            btn_multiplier.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_slowTime.GetChild(0).GetComponent<UISlicedSprite>().color = white;
        }
    }
    /// <summary>
    /// Same two-tap flow, using slowTimePrice and the "SlowTime" key.
    /// </summary>
    void SlowTime()
    {
        Sfx.Instance.PlaySFX(3);
        if (buttonPressed == ButtonPressed.SlowTime)
        {
            if (heroesAmount >= slowTimePrice)
            {
                heroesAmount -= slowTimePrice;
                PlayerPrefs.SetInt("Heroes", heroesAmount);
                slowTimeInv++;
                PlayerPrefs.SetInt("SlowTime", slowTimeInv);
                UpdateHeroesAmount();
            }
            else
            {
                Message();
            }
        }
        else
        {
            buttonPressed = ButtonPressed.SlowTime;
            btn_plus30.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_reduce.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_multiplier.GetChild(0).GetComponent<UISlicedSprite>().color = white;
            btn_slowTime.GetChild(0).GetComponent<UISlicedSprite>().color = green;
        }
    }

}
