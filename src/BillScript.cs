/*
 * Shows the daily bills screen: rent, food and warmth costs grow with the square of the current
 * day, the player ticks which bills to pay, and resting ends the day. Start fixes the three costs.
 * Update keeps the cash figure equal to coins minus the ticked bills. itemTicked toggles a tick
 * only if the bill stays affordable, and restButtonClicked spends the ticked total, lowers the
 * counter of each unpaid bill and fades to another scene. The ticks array is read by index: 0 for
 * rent, 1 for food and 2 for warmth.
 */
using UnityEngine;

public class BillScript : MonoBehaviour {

    public AudioSource mapHoverSound;
    public SpriteRenderer[] ticks;
    public TextMesh rentText;
    public TextMesh foodText;
    public TextMesh warmthText;
    public TextMesh totalSpendingText;
    public TextMesh dayText;
    public TextMesh cashText;
    public AudioSource restButtonSound;
    /// <summary>
    /// Sum of the ticked bills, kept by itemTicked and taken from the coins when resting.
    /// </summary>
    private int _totalSpending;
    private int _rentAmount;
    private int _foodAmount;
    private int _warmthAmount;
    private int _cashAmount;
    /// <summary>
    /// Set when resting so that Update stops recomputing cash from coins that are about to change.
    /// </summary>
    private bool _restButtonPressed;
    /// <summary>
    /// Lets restButtonClicked act only once per screen.
    /// </summary>
    private bool _restButtonActive = true;

	void Start () {
        // Day 3 gives 9, so rent is 89, food is 49 and warmth is 39.
        int dayToPower = Mathf.FloorToInt(Mathf.Pow(Util.currentDay, 2));
        _rentAmount = 80 + dayToPower;
        _foodAmount = 40 + dayToPower;
        _warmthAmount = 30 + dayToPower;
        _cashAmount = Util.coins;

        rentText.text = _rentAmount.ToString();
        foodText.text = _foodAmount.ToString();
        warmthText.text = _warmthAmount.ToString();
        dayText.text = "day " + Util.currentDay.ToString();
        cashText.text = _cashAmount.ToString();
	}
	
	// Update is called once per frame
	void Update () {		
		updateCashAmount();
	}

	public void updateCashAmount() {
        // Cash is recomputed from coins each frame, so the display matches the ticks whatever
        // itemTicked did. For example, 200 coins with rent and food ticked on day 3 shows 200 - 89
        // - 49 = 62.
        if (!_restButtonPressed)
        {
            _cashAmount = Util.coins;
            if (ticks[0].enabled)
            {
                _cashAmount -= _rentAmount;
            }
            if (ticks[1].enabled)
            {
                _cashAmount -= _foodAmount;
            }
            if (ticks[2].enabled)
            {
                _cashAmount -= _warmthAmount;
            }
            cashText.text = _cashAmount.ToString();
        }		
	}
	
	public void restButtonClicked() {
        // The active flag is cleared before any saving, so a second click cannot spend or
        // decrement twice.
        if (_restButtonActive)
        {
            _restButtonPressed = true;
            AudioSource.PlayClipAtPoint(restButtonSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 3f));
            _restButtonActive = false;
            bool gameOver = false;
            //take away funds
            CoinManager.removeCoins(_totalSpending);
            CoinManager.updateCoinAmount();

            //save objectives
            ObjectiveHandler.saveObjectives();
            Util.firstTime = 1;
            LocalData.saveLocalData("firstTime", Util.firstTime);

            // Each unticked bill takes one from its counter, and a counter reaching exactly zero
            // ends the game. All three bills are checked, so several counters can drop on the same
            // rest.
            if (!ticks[0].enabled)
            {
                Util.rent--;
                LocalData.saveLocalData("rent", Util.rent);
                if (Util.rent == 0)
                {
                    gameOver = true;
                }
            }
            if (!ticks[1].enabled)
            {
                Util.food--;
                LocalData.saveLocalData("food", Util.food);
                if (Util.food == 0)
                {
                    gameOver = true;
                }
            }
            if (!ticks[2].enabled)
            {
                Util.warmth--;
                LocalData.saveLocalData("warmth", Util.warmth);
                if (Util.warmth == 0)
                {
                    gameOver = true;
                }
            }

            // Almanac data is saved on both paths before the fader ends the scene, with 5 on game
            // over and 4 for the next day.
            if (gameOver)
            {
                AlmanacManager.saveAlmanacData();
                GameObject.Find("ScreenFader").GetComponent<FaderScript>().EndScene(5);
            }
            else
            {
                Util.currentDay++;
                LocalData.saveLocalData("currentDay", Util.currentDay);

                //save survival highscore
                if (Util.currentDay > Util.survivalHighscore)
                {
                    // The day has already been incremented, so finishing day 3 makes currentDay 4
                    // and records 3.
                    Util.survivalHighscore = Util.currentDay - 1;
                    LocalData.saveLocalData("survivalHighscore", Util.survivalHighscore);
                }
                AlmanacManager.saveAlmanacData();
                GameObject.Find("ScreenFader").GetComponent<FaderScript>().EndScene(4);
            }            
        }
	}
	
	//update the count
	private void updateText() {
		cashText.text = _cashAmount.ToString();
		totalSpendingText.text = _totalSpending.ToString();
	}
	
	/// <summary>
	/// The tick is toggled first, so the switch below sees the new state. For example, with 30 cash
	/// left, ticking rent at 89 fails the check and the tick is turned off again, leaving cash and
	/// spending unchanged. Unticking refunds the bill to cash and removes it from the total.
	/// </summary>
	public void itemTicked(int item) {
        //tick the box
        if (ticks[item].enabled)
        {
            ticks[item].enabled = false;
        }
        else
        {
            ticks[item].enabled = true;
        }

        switch (item)
        {
            case 0:
                if (ticks[0].enabled)
                {
                    if (_cashAmount - _rentAmount >= 0)
                    {
                        _cashAmount -= _rentAmount;
                        _totalSpending += _rentAmount;
                    }
                    else
                    {
                        ticks[0].enabled = false;
                    }
                }
                else
                {
                    _totalSpending -= _rentAmount;
                    _cashAmount += _rentAmount;
                }
                break;
            case 1:
                if (ticks[1].enabled)
                {
                    if (_cashAmount - _foodAmount >= 0)
                    {
                        _cashAmount -= _foodAmount;
                        _totalSpending += _foodAmount;
                    }
                    else
                    {
                        ticks[1].enabled = false;
                    }
                }
                else
                {
                    _totalSpending -= _foodAmount;
                    _cashAmount += _foodAmount;
                }
                break;
            case 2:
                if (ticks[2].enabled)
                {
                    if (_cashAmount - _warmthAmount >= 0)
                    {
                        _cashAmount -= _warmthAmount;
                        _totalSpending += _warmthAmount;
                    }
                    else
                    {
                        ticks[2].enabled = false;
                    }
                }
                else
                {
                    _totalSpending -= _warmthAmount;
                    _cashAmount += _warmthAmount;
                }
                break;
        }

        // The sound plays and the text refreshes even when the tick was refused.
        AudioSource.PlayClipAtPoint(mapHoverSound.clip, new Vector3(Camera.main.transform.position.x, Camera.main.transform.position.y, Camera.main.transform.position.z + 4f));
        updateText();
    }
}
