/*
 * Runs a card-chest screen where the player spends coins or gems, or watches an Appodeal rewarded
 * video, to open a chest. Opening a chest fills a scroll strip of card Images with random sprites
 * and draws the final card from fixed percentage bands. A chest method sets cardCaption and
 * ScrollEndCard and raises Scroll; FixedUpdate then animates the scrollbar and starts
 * scrollNuminate, which after 20 seconds either pays a Buchets prize straight into the balance or
 * shows the drawn card to keep with SaveCard or sell with Sell. Coins and gems live in fields
 * mirrored to PlayerPrefs by _get and _post, so the order of those calls decides which value
 * survives. Quest progress, inventory counts and subscription flags are also kept in PlayerPrefs
 * and redrawn into progress bars and texts whenever they change.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using AppodealAds.Unity.Api;
using AppodealAds.Unity.Common;


/// <summary>
/// Registers itself with Appodeal as the rewarded video listener in InitAds, so the reward for a
/// watched video arrives in onRewardedVideoFinished on this same object and can read the fields
/// below.
/// </summary>
public class functions : MonoBehaviour, IRewardedVideoAdListener
{
    /// <summary>
    /// Key handed to Appodeal.initialize; only the rewarded video ad type is requested with it.
    /// </summary>
    private const string APP_KEY = "YOUR_APPODEAL_APP_KEY";

    /// <summary>
    /// Picks the reward the next finished video pays: 1 is 12000 coins, 2 is 100 gems, 3 a free
    /// bonus chest, 4 is 5000 coins and 5 is 10 gems. The five request methods set it just before
    /// showing the ad, and onRewardedVideoFinished reads it back; any other value pays nothing.
    /// </summary>
    public int rewardCallbacks;

    //buttons sounds
    public AudioSource Button;

    //cards sprites
    public Sprite[] Legendars;
    public Sprite[] Epics;
    public Sprite[] Rares;
    public Sprite[] Commons;
    /// <summary>
    /// The code addresses Buchets[0] to Buchets[4] directly, and scrollNuminate maps each index to
    /// a currency payout, so this array needs at least five entries in that order.
    /// </summary>
    public Sprite[] Buchets;

    //big arry for scroll
    public Image[] cards;

    //Coins
    public int coins;
    //gems
    public int gems;

    /// <summary>
    /// Velocity state for Mathf.SmoothDamp in FixedUpdate; it must persist between physics steps or
    /// the easing restarts from rest on every step.
    /// </summary>
    private float currentVelocity;

    //scroll
    public Scrollbar scrollbar;
    /// <summary>
    /// Holds the scroll strip; a chest method shows it and scrollNuminate hides it when the spin
    /// ends.
    /// </summary>
    public GameObject scrolPanel;

    //scroll active?
    bool Scroll;

    public GameObject ScrollEnd;//card saved scroll panel
    public Image ScrollEndCard;//sprite of card saved

    /// <summary>
    /// After a chest opens, this holds one of Commons, Rares, Epics, Legendars or buchet1 to
    /// buchet5. scrollNuminate, SaveCard and the sale price all branch on this exact string, so any
    /// new tier needs a matching branch in each of them.
    /// </summary>
    string cardCaption;//format for card saved

    /// <summary>
    /// Coin amount that Sell credits. The chest methods first set it to the price paid, then
    /// scrollNuminate overwrites it with the card's sale value (500, 1000, 5000 or 20000) for any
    /// non-buchet caption before the result panel appears.
    /// </summary>
    int priceRealtime;
    public AudioSource chestSound;

    //details about card saved
    public GameObject legendPanels;
    /// <summary>
    /// Gem badges beside the three subscription buttons; indices 0, 1 and 2 pair with subs[0],
    /// subs[1] and subs[2] and with subsText.
    /// </summary>
    public GameObject[] imagesGem;

    public Text[] subsText;
    public AudioSource buySound;
    public Image endCard;
    public Text priceText;
    public GameObject coinAnim;
    public AudioSource legendSound;
    public AudioSource epicRareSound;
    public AudioSource gem_Win;
    public AudioSource buygemSound;
    public AudioSource championSound;
    /// <summary>
    /// scrollNuminate deactivates it when the inventory already holds ten or more cards of the
    /// drawn tier.
    /// </summary>
    public GameObject buttonSell;
    public AudioSource cardSound;

    public Text GemsText;
    public Text CoinsText;
    //daily quests progress bars
    public Image[] progresses;

    //quests counts
    public int[] questCount;
    /// <summary>
    /// Claim buttons for the five quests, indexed like questCount; the quest refresh in
    /// postQuestData and getQuestData turns each one on when its quest is ready and off once it is
    /// claimed.
    /// </summary>
    public GameObject[] Buttons;
    /// <summary>
    /// Entries 0 to 4 show quest progress; texts[5] shows questValute out of 100 or the
    /// opened-chest message.
    /// </summary>
    public Text[] texts;
    /// <summary>
    /// Quest points summed from claimed rewards. The five rewards in getReward add 10, 30, 20, 30
    /// and 10, so claiming all of them reaches exactly 100, which shows championsChestBtn;
    /// StartScrollChampion then sets 101 to mark that chest as spent.
    /// </summary>
    public int questValute;
    public AudioSource noBtn;
    /// <summary>
    /// Shown only while questValute equals 100 at a quest refresh.
    /// </summary>
    public GameObject championsChestBtn;

    public AudioSource achivment;

    //invenory images
    public Image[] cardsInv;

    //inventory card counts
    public int[] cardsCount;
    //text counts
    public Text[] cardsTextCountText;

    //sub token's
    private string[] subs = new string[3];

    /// <summary>
    /// Called first in Start. Only the rewarded video type is initialized, which is why every
    /// isLoaded and show call in this class passes Appodeal.REWARDED_VIDEO.
    /// </summary>
    private void InitAds()
    {
        Appodeal.disableLocationPermissionCheck();
        Appodeal.initialize(APP_KEY, Appodeal.REWARDED_VIDEO);
        Appodeal.setRewardedVideoCallbacks(this);
    }

    /// <summary>
    /// The loaded, failed, shown and closed callbacks are required by IRewardedVideoAdListener and
    /// are empty here; only onRewardedVideoFinished changes any state.
    /// </summary>
    public void onRewardedVideoLoaded()
    {
    }

    public void onRewardedVideoFailedToLoad()
    {
    }

    public void onRewardedVideoShown()
    {
    }

    public void onRewardedVideoClosed(bool finished)
    {
    }


    /// <summary>
    /// Codes 1, 2, 4 and 5 change coins or gems in memory and save them with _post, while code 3
    /// opens a full bonus chest through StartScrollBouns at no cost. rewardCallbacks is not reset
    /// here, so it keeps the last requested code until another request method changes it.
    /// </summary>
    public void onRewardedVideoFinished(int amount,string name)
    {
       if(rewardCallbacks == 1)
        {
            coins += 12000;
            _post();
        }
       else if(rewardCallbacks == 2)
        {
            gems += 100;
            _post();
        }
       else if(rewardCallbacks == 3)
        {
            StartScrollBouns();
        }
       else if(rewardCallbacks == 4)
        {
            coins += 5000;
            _post();
        }
       else if(rewardCallbacks == 5)
        {
            gems += 10;
            _post();
        }
    }

    /// <summary>
    /// Each of the five request methods records its reward code before trying to show the ad. If no
    /// rewarded video is loaded, nothing is shown and no reward follows, though the code stays set;
    /// print only logs the code.
    /// </summary>
    public void getFreeCoin()
    {
        rewardCallbacks = 1;
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        print(rewardCallbacks);
    }

    public void getFreeGems()
    {
        // Code 2: 100 gems once the video finishes.
        rewardCallbacks = 2;
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        print(rewardCallbacks);
    }


    public void openChestVideo()
    {
        // Code 3: the finished video opens StartScrollBouns.
        rewardCallbacks = 3;
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        print(rewardCallbacks);
    }


    public void getSmallCoin()
    {
        // Code 4: 5000 coins once the video finishes.
        rewardCallbacks = 4;
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }

        print(rewardCallbacks);
    }

    public void getSmallGem()
    {
        // Code 5: 10 gems once the video finishes.
        rewardCallbacks = 5;
        if (Appodeal.isLoaded(Appodeal.REWARDED_VIDEO))
        {
            Appodeal.show(Appodeal.REWARDED_VIDEO);
        }
        print(rewardCallbacks);
    }


    //оpen chest
    public void StartScrollBouns()
    {
        // Reloads coins and gems from PlayerPrefs and writes them straight back, which refreshes
        // CoinsText and GemsText; this chest charges no price.
        _get();
        _post();


        // Each loop paints randomly chosen slots in cards with sprites of one tier, and later
        // loops overwrite earlier ones, so legendaries and then Buchets win any slot they land on.
        // The upper bound is a new Random.Range draw at every loop check, so the loop ends at the
        // first check whose draw is not above the counter. Slots that no loop hits keep the
        // sprites from the previous chest.
        for (int v = 0; v < Random.Range(10, Rares.Length); v++)
        {
            cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
        }


        for (int t = 0; t < Random.Range(15, Epics.Length); t++)
        {
            cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
        }


        for (int z = 0; z < Random.Range(20, Legendars.Length); z++)
        {
            cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
        }


        // Integer Random.Range excludes its upper bound, so each check here draws from 4 to 9.
        for (int q = 0; q < Random.Range(4, 10); q++)
        {
            cards[Random.Range(0, cards.Length)].sprite = Buchets[Random.Range(0, Buchets.Length)];
        }

        // rand_ runs from 1 to 99, so each band's share is its count of values out of 99. Here
        // 1-29 gives Rares (29), 30-49 Epics (20), 50-54 Legendars (5), 55-64 buchet1 (10), 65-84
        // buchet2 (20), 85-89 buchet3 (5), 90-94 buchet4 (5) and 95-99 buchet5 (5). For example,
        // rand_ = 87 gives buchet3 and Buchets[2].
        int rand_ = Random.Range(1, 100);
        if (rand_ < 30)
        {
           
            cardCaption = "Rares";
            ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

        }

        if (rand_ >= 30 && rand_ < 50)
        {
            cardCaption = "Epics";
            ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


        }

        if (rand_ >= 50 && rand_ < 55)
        {
            cardCaption = "Legendars";
            ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

        }

        // Buchet captions map to fixed indices, buchet1 to Buchets[0] through buchet5 to
        // Buchets[4]. scrollNuminate pays them in currency instead of showing the card panel.
        if (rand_ >= 55 && rand_ < 65)
        {
            cardCaption = "buchet1";
            ScrollEndCard.sprite = Buchets[0];

        }

        if (rand_ >= 65 && rand_ < 85)
        {
            cardCaption = "buchet2";
            ScrollEndCard.sprite = Buchets[1];
        }

        if (rand_ >= 85 && rand_ < 90)
        {
            cardCaption = "buchet3";
            ScrollEndCard.sprite = Buchets[2];
        }

        if (rand_ >= 90 && rand_ < 95)
        {
            cardCaption = "buchet4";
            ScrollEndCard.sprite = Buchets[3];
        }

        if (rand_ >= 95)
        {
            cardCaption = "buchet5";
            ScrollEndCard.sprite = Buchets[4];
        }



        // Showing the panel and raising Scroll come last because FixedUpdate begins animating and
        // starting scrollNuminate on the next physics step, and scrollNuminate reads the
        // cardCaption set above.
        scrolPanel.SetActive(true);
        Scroll = true;
    }


    /// <summary>
    /// Helpers that take the target panel as an argument; each one also plays the Button click
    /// sound.
    /// </summary>
    public  void ShowPanel(GameObject Panel)
    {
        Panel.SetActive(true);
        Button.Play();
    }

    public void HidePanel(GameObject Panel)
    {
        Panel.SetActive(false);
        Button.Play();
    }

    /// <summary>
    /// Opens the given address through Application.OpenURL and plays the click sound.
    /// </summary>
    public void OpenUrl(string url)
    {
        Application.OpenURL(url);
        Button.Play();
    }


    /// <summary>
    /// Pays a one-time 15 gem bonus per subscription, for index 1, 2 or 3. The flags load with a
    /// default of "0" and the address opens; a flag still at "0" starts getGems and becomes "1",
    /// while a flag already at "1" only hides its badge. The flags are written back at the end,
    /// before getGems pays, so pressing again during the six-second wait finds "1" and starts no
    /// second payout.
    /// </summary>
    public void getSubscribe(int index)
    {

        subs[0] = PlayerPrefs.GetString("subs", "0");
        subs[1] = PlayerPrefs.GetString("subs1", "0");
        subs[2] = PlayerPrefs.GetString("subs2", "0");

        if (index == 1)
        {

            Application.OpenURL("https://vk.example/examplestudio");

            if (subs[0] == "0")
            {
                StartCoroutine(getGems());
                subs[0] = "1";
            }
            else
            {
                imagesGem[0].SetActive(false);
                subsText[0].text = "Subscribe";
            }

        }

        if (index == 2)
        {
            Application.OpenURL("https://video.example/channel/examplestudio");

            if (subs[1] == "0")
            {
                StartCoroutine(getGems());
                subs[1] = "1";
            }
            else
            {
                imagesGem[1].SetActive(false);
                subsText[1].text = "Subscribe";
            }


        }

        if (index == 3)
        {
            Application.OpenURL("https://photos.example/examplestudio/");

            if (subs[2] == "0")
            {
                StartCoroutine(getGems());
                subs[2] = "1";
            }
            else
            {
                imagesGem[2].SetActive(false);
                subsText[2].text = "Subscribe";
            }


        }

        // Saves the current balance; getGems adds the bonus itself later.
        _post();

        PlayerPrefs.SetString("subs", subs[0]);
        PlayerPrefs.SetString("subs1", subs[1]);
        PlayerPrefs.SetString("subs2", subs[2]);
    }

    /// <summary>
    /// Waits six seconds after the address opens, then adds 15 gems, saves them and plays the win
    /// sound. It then hides the badge for every flag now at "1", not only the one just claimed,
    /// which keeps the badges in step with subs.
    /// </summary>
    IEnumerator getGems()
    {
        yield return new WaitForSeconds(6);
        gems += 15;
        _post();
        gem_Win.Play();


        if (subs[0] == "1")
        {
            imagesGem[0].SetActive(false);
            subsText[0].text = "Subscribe";
        }

        if(subs[1] == "1")
        {
            imagesGem[1].SetActive(false);
            subsText[1].text = "Subscribe";
        }

        if(subs[2] == "1")
        {
            imagesGem[2].SetActive(false);
            subsText[2].text = "Subscribe";
        }

        StopCoroutine("getGems");
    }

    //open champion's chest
    public void StartScrollChampion()
    {
        // Free chest whose strip and result are Buchets only; it reloads and rewrites the balance
        // as StartScrollBouns does.
        championSound.Play();
        _get();
        _post();

        for (int q = 0; q < cards.Length; q++)
        {
            cards[q].sprite = Buchets[Random.Range(0, Buchets.Length)];
        }

        // The bands over 1 to 99 are 1-24 buchet1 (24 values), 25-44 buchet2 (20), 45-64 buchet3
        // (20), 65-89 buchet4 (25) and 90-99 buchet5 (10). Every outcome is a buchet caption, so
        // scrollNuminate always pays currency and never shows the card panel.
        int rand_ = Random.Range(1, 100);

        if (rand_ < 25)
        {
            cardCaption = "buchet1";
            ScrollEndCard.sprite = Buchets[0];

        }

        if (rand_ >= 25 && rand_ < 45)
        {
            cardCaption = "buchet2";
            ScrollEndCard.sprite = Buchets[1];
        }

        if (rand_ >= 45 && rand_ < 65)
        {
            cardCaption = "buchet3";
            ScrollEndCard.sprite = Buchets[2];
        }

        if (rand_ >= 65 && rand_ < 90)
        {
            cardCaption = "buchet4";
            ScrollEndCard.sprite = Buchets[3];
        }

        if (rand_ >= 90)
        {
            cardCaption = "buchet5";
            ScrollEndCard.sprite = Buchets[4];
        }


        // Setting 101 before postQuestData saves the spent state, hides championsChestBtn and
        // changes texts[5], so this chest is offered once.
        questValute = 101;
        scrolPanel.SetActive(true);
        Scroll = true;
        postQuestData();
    }

    //open small's chest
    public void StartScroll(int value)
    {
       
        // Reloads the balance from PlayerPrefs before the price check, so the comparison uses the
        // saved coins rather than any unsaved in-memory change.
        _get();

        // Only the prices 0, 1000, 5000, 8000, 10000, 15000 and 20000 have branches that charge
        // and draw. After this check the panel opens for any value the player can afford, and a
        // price above the balance only plays noBtn.
        if (coins >= value)
        {
            buySound.Play();

            // Free chest; subtracting zero leaves the balance exactly as _post saved it.
            if (value == 0)
            {
                _post();
                priceRealtime = value;

                coins -= value;

                // Slots 0 to 20 are first reset to common sprites, so cards needs at least 21
                // entries. Any slots past 20 keep sprites from earlier chests unless a tier loop
                // below hits them.
                for (int q = 0; q <= 20; q++)
                {
                    cards[q].sprite = Commons[Random.Range(0, Commons.Length)];
                }


                for (int v = 0; v < Random.Range(5, 10); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(2, 6); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(0, 2); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }

                // Bands over 1 to 99: 1-69 Commons (69 values), 70-79 Rares (10), 80-97 Epics
                // (18), 98-99 Legendars (2).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 70)
                {
                    cardCaption = "Commons";
                    ScrollEndCard.sprite = Commons[Random.Range(0, Commons.Length)];

                }

                if (rand_ >= 70 && rand_ < 80)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

                }

                if (rand_ >= 80 && rand_ < 98)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 98)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }

            }

            if (value == 1000)
            {
                // Paid chests subtract first and then call _post, so the reduced balance is saved
                // before the spin starts.
                priceRealtime = value;
                coins -= value;
                _post();


                for (int q = 0; q <= 20; q++)
                {
                    cards[q].sprite = Commons[Random.Range(0, Commons.Length)];
                }


                // This bound can reach cards.Length, so the rare loop may run about as many times
                // as there are slots.
                for (int v = 0; v < Random.Range(5,cards.Length); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(2, 8); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(0, 5); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }

                // Bands: 1-39 Commons (39), 40-74 Rares (35), 75-94 Epics (20), 95-99 Legendars
                // (5).
                int rand_ = Random.Range(1, 100);
                if(rand_ < 40)
                {
                    cardCaption = "Commons";
                    ScrollEndCard.sprite = Commons[Random.Range(0, Commons.Length)];

                }

                if(rand_ >= 40 && rand_ < 75)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];
                   
                }

                if(rand_ >= 75 && rand_ < 95)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 95)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }

            }


            if (value == 5000)
            {
                priceRealtime = value;
                coins -= value;
                _post();


                for (int q = 0; q <= 20; q++)
                {
                    cards[q].sprite = Commons[Random.Range(0, Commons.Length)];
                }


                for (int v = 0; v < Random.Range(7, cards.Length); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(4, 10); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(1, 3); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }

                // Bands: 1-29 Commons (29), 30-59 Rares (30), 60-89 Epics (30), 90-99 Legendars
                // (10).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 30)
                {
                    cardCaption = "Commons";
                    ScrollEndCard.sprite = Commons[Random.Range(0, Commons.Length)];

                }

                if (rand_ >= 30 && rand_ < 60)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

                }

                if (rand_ >= 60 && rand_ < 90)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 90)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }


            }

            if (value == 8000)
            {
                priceRealtime = value;
                coins -= value;
                _post();


                for (int q = 0; q <= 20; q++)
                {
                    cards[q].sprite = Commons[Random.Range(0, Commons.Length)];
                }


                for (int v = 0; v < Random.Range(10, cards.Length); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(6, 14); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(1, 5); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }

                // Bands: 1-19 Commons (19), 20-29 Rares (10), 30-79 Epics (50), 80-99 Legendars
                // (20).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 20)
                {
                    cardCaption = "Commons";
                    ScrollEndCard.sprite = Commons[Random.Range(0, Commons.Length)];

                }

                if (rand_ >= 20 && rand_ < 30)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

                }

                if (rand_ >= 30 && rand_ < 80)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 80)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }


            }


            if (value == 10000)
            {
                priceRealtime = value;
                coins -= value;
                _post();


                for (int q = 0; q <= 20; q++)
                {
                    cards[q].sprite = Commons[Random.Range(0, Commons.Length)];
                }


                for (int v = 0; v < Random.Range(10, cards.Length); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(8, 14); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(2, 6); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }

                // Bands: 1-9 Commons (9), 10-39 Rares (30), 40-79 Epics (40), 80-99 Legendars
                // (20).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 10)
                {
                    cardCaption = "Commons";
                    ScrollEndCard.sprite = Commons[Random.Range(0, Commons.Length)];

                }

                if (rand_ >= 10 && rand_ < 40)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

                }

                if (rand_ >= 40 && rand_ < 80)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 80)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }


            }


            if (value == 15000)
            {
                priceRealtime = value;
                coins -= value;
                _post();


                for (int q = 0; q <= 20; q++)
                {
                    cards[q].sprite = Commons[Random.Range(0, Commons.Length)];
                }


                for (int v = 0; v < Random.Range(10, cards.Length); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(10, Epics.Length); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(5, 10); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }

                // Bands: 1-4 Commons (4), 5-19 Rares (15), 20-74 Epics (55), 75-99 Legendars (25).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 5)
                {
                    cardCaption = "Commons";
                    ScrollEndCard.sprite = Commons[Random.Range(0, Commons.Length)];

                }

                if (rand_ >= 5 && rand_ < 20)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

                }

                if (rand_ >= 20 && rand_ < 75)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 75)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }



            }


            if (value == 20000)
            {
                priceRealtime = value;
                coins -= value;
                _post();


                for (int q = 0; q <= 20; q++)
                {
                    cards[q].sprite = Commons[Random.Range(0, Commons.Length)];
                }


                for (int v = 0; v < Random.Range(10,cards.Length); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(15, Epics.Length); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(10, 20); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }



                // The 20000 chest is the only coin chest that also paints Buchets sprites into the
                // strip and can end on a buchet caption.
                for (int z = 0; z < Random.Range(3, 8); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Buchets[Random.Range(0, Buchets.Length)];
                }

                // Bands: 1-4 Commons (4), 5-14 Rares (10), 15-19 Epics (5), 20-79 Legendars (60),
                // 80-89 buchet1 (10), 90-94 buchet2 (5), 95-99 buchet3 (5).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 5)
                {
                    cardCaption = "Commons";
                    ScrollEndCard.sprite = Commons[Random.Range(0, Commons.Length)];

                }

                if (rand_ >= 5 && rand_ < 15)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

                }

                if (rand_ >= 15 && rand_ < 20)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 20 && rand_ < 80)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }

                if (rand_ >= 80 && rand_ < 90)
                {
                    cardCaption = "buchet1";
                    ScrollEndCard.sprite = Buchets[0];

                }

                if (rand_ >= 90 && rand_ < 95)
                {
                    cardCaption = "buchet2";
                    ScrollEndCard.sprite = Buchets[1];
                }

                if (rand_ >= 95)
                {
                    cardCaption = "buchet3";
                    ScrollEndCard.sprite = Buchets[2];
                }

            }

            // Reached for every affordable value, after whichever branch matched.
            scrolPanel.SetActive(true);
            Scroll = true;
        }

        else
        {
            // Plays only when the saved balance is below the price.
            noBtn.Play();
        }

    }


    /// <summary>
    /// Gem-priced chests at 500, 120 or 1400 gems. Unlike StartScroll, it does not call _get first,
    /// so the check and the subtraction use the in-memory gems value, and the chosen branch saves
    /// the result with _post.
    /// </summary>
    public void StartScrollGems(int value)
    {
        if (gems >= value)
        {
            if (value == 500)
            {
                priceRealtime = value;

                gems -= value;
                _post();

                for (int v = 0; v < Random.Range(10, Rares.Length); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(15, Epics.Length); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(20, Legendars.Length); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }


                for (int q = 0; q < Random.Range(4, 6); q++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Buchets[Random.Range(0, Buchets.Length)];
                }

                // Bands: 1-4 Rares (4), 5-9 Epics (5), 10-19 Legendars (10), 20-24 buchet1 (5),
                // 25-59 buchet2 (35), 60-84 buchet3 (25), 85-94 buchet4 (10), 95-99 buchet5 (5).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 5)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

                }

                if (rand_ >= 5 && rand_ < 10)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 10 && rand_ < 20)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }

                if (rand_ >= 20 && rand_ < 25)
                {
                    cardCaption = "buchet1";
                    ScrollEndCard.sprite = Buchets[0];

                }

                if (rand_ >= 25 && rand_ < 60)
                {
                    cardCaption = "buchet2";
                    ScrollEndCard.sprite = Buchets[1];
                }

                if (rand_ >= 60 && rand_ < 85)
                {
                    cardCaption = "buchet3";
                    ScrollEndCard.sprite = Buchets[2];
                }

                if (rand_ >= 85 && rand_ < 95)
                {
                    cardCaption = "buchet4";
                    ScrollEndCard.sprite = Buchets[3];
                }

                if (rand_ >= 95)
                {
                    cardCaption = "buchet5";
                    ScrollEndCard.sprite = Buchets[4];
                }
            }

            // Cheapest gem chest; like the coin chests, it first resets slots 0 to 20 to commons.
            if (value == 120)
            {
                priceRealtime = value;
                gems -= value;
                _post();


                for (int q = 0; q <= 20; q++)
                {
                    cards[q].sprite = Commons[Random.Range(0, Commons.Length)];
                }


                for (int v = 0; v < Random.Range(10, cards.Length); v++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Rares[Random.Range(0, Rares.Length)];
                }


                for (int t = 0; t < Random.Range(15, Epics.Length); t++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Epics[Random.Range(0, Epics.Length)];
                }


                for (int z = 0; z < Random.Range(10, 20); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }

                for (int z = 0; z < Random.Range(1, 4); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Buchets[Random.Range(0, Buchets.Length)];
                }

                // Bands: 1-4 Commons (4), 5-39 Rares (35), 40-69 Epics (30), 70-79 Legendars (10),
                // 80-84 buchet1 (5), 85-88 buchet2 (4), 89-94 buchet3 (6), 95-97 buchet4 (3),
                // 98-99 buchet5 (2).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 5)
                {
                    cardCaption = "Commons";
                    ScrollEndCard.sprite = Commons[Random.Range(0, Commons.Length)];

                }

                if (rand_ >= 5 && rand_ < 40)
                {
                    cardCaption = "Rares";
                    ScrollEndCard.sprite = Rares[Random.Range(0, Rares.Length)];

                }

                if (rand_ >= 40 && rand_ < 70)
                {
                    cardCaption = "Epics";
                    ScrollEndCard.sprite = Epics[Random.Range(0, Epics.Length)];


                }

                if (rand_ >= 70 && rand_ < 80)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }

                if (rand_ >= 80 && rand_ < 85)
                {
                    cardCaption = "buchet1";
                    ScrollEndCard.sprite = Buchets[0];

                }

                if (rand_ >= 85 && rand_ < 89)
                {
                    cardCaption = "buchet2";
                    ScrollEndCard.sprite = Buchets[1];
                }

                if (rand_ >= 89 && rand_ < 95)
                {
                    cardCaption = "buchet3";
                    ScrollEndCard.sprite = Buchets[2];
                }

                if (rand_ >= 95 && rand_ < 98)
                {
                    cardCaption = "buchet4";
                    ScrollEndCard.sprite = Buchets[3];
                }

                if (rand_ >= 98)
                {
                    cardCaption = "buchet5";
                    ScrollEndCard.sprite = Buchets[4];
                }
            }

            if (value == 1400)
            {
                priceRealtime = value;
                gems -= value;
                _post();


                // Every slot starts as a legendary, then Buchets sprites are painted over randomly
                // chosen slots.
                for (int q = 0; q < cards.Length; q++)
                {
                    cards[q].sprite = Legendars[Random.Range(0, Legendars.Length)];
                }

                for (int z = 0; z < Random.Range(10, Buchets.Length); z++)
                {
                    cards[Random.Range(0, cards.Length)].sprite = Buchets[Random.Range(0, Buchets.Length)];
                }

                // Bands: 1-9 Legendars (9), 10-24 buchet1 (15), 25-44 buchet2 (20), 45-64 buchet3
                // (20), 65-89 buchet4 (25), 90-99 buchet5 (10).
                int rand_ = Random.Range(1, 100);
                if (rand_ < 10)
                {
                    cardCaption = "Legendars";
                    ScrollEndCard.sprite = Legendars[Random.Range(0, Legendars.Length)];

                }

                if (rand_ >= 10 && rand_ < 25)
                {
                    cardCaption = "buchet1";
                    ScrollEndCard.sprite = Buchets[0];

                }

                if (rand_ >= 25 && rand_ < 45)
                {
                    cardCaption = "buchet2";
                    ScrollEndCard.sprite = Buchets[1];
                }

                if (rand_ >= 45 && rand_ < 65)
                {
                    cardCaption = "buchet3";
                    ScrollEndCard.sprite = Buchets[2];
                }

                if (rand_ >= 65 && rand_ < 90)
                {
                    cardCaption = "buchet4";
                    ScrollEndCard.sprite = Buchets[3];
                }

                if (rand_ >= 90)
                {
                    cardCaption = "buchet5";
                    ScrollEndCard.sprite = Buchets[4];
                }
            }




            scrolPanel.SetActive(true);
            Scroll = true;
        }

        else
        {
            noBtn.Play();
        }
    }



    /// <summary>
    /// Runs only while a spin is active. SmoothDamp eases the scrollbar from its current value
    /// toward a target drawn anew on each step, with a six-second smoothing time, and
    /// currentVelocity carries the damping state from step to step.
    /// </summary>
    private void FixedUpdate()
    {
       if(Scroll == true)
        {
            scrollbar.value = Mathf.SmoothDamp(scrollbar.value, Random.Range(0.09f, 0.04f), ref currentVelocity, 6f);
            // A new scrollNuminate starts on every physics step while Scroll is true. Only the
            // earliest one reaches its end, because it stops all the others by name.
            StartCoroutine("scrollNuminate");
        }
    }

    /// <summary>
    /// Setup order: ads first, then quest data and balance loaded from PlayerPrefs with their UI,
    /// then inventory counts, which the quest 4 check below needs. The twenty-minute quest timer
    /// starts when the scene loads.
    /// </summary>
    private void Start()
    {
        InitAds();
        getQuestData();
        _get();
        _getInv();
        StartCoroutine(questTwentyMinutes());

        // Quest 4 becomes ready when epics, rares and commons (cardsCount 1, 2 and 3) each reach
        // ten; legendaries are not counted. SaveCards runs the same test, so the quest can also
        // turn ready during play.
        if (questCount[4] < 1)
        {
            if (cardsCount[1] >= 10 && cardsCount[2] >= 10 && cardsCount[3] >= 10)
            {
                questCount[4] = 1;
                postQuestData();
            }
        }

        // These reads have no default, so an unset key gives an empty string. Only "1" hides a
        // badge, so an unset flag and "0" behave the same.
        subs[0] = PlayerPrefs.GetString("subs");
        subs[1] = PlayerPrefs.GetString("subs1");
        subs[2] = PlayerPrefs.GetString("subs2");

        if (subs[0] == "1")
        {
            imagesGem[0].SetActive(false);
            subsText[0].text = "Subscribe";
        }

        if (subs[1] == "1")
        {
            imagesGem[1].SetActive(false);
            subsText[1].text = "Subscribe";
        }

        if (subs[2] == "1")
        {
            imagesGem[2].SetActive(false);
            subsText[2].text = "Subscribe";
        }
    }


    /// <summary>
    /// Ends a spin twenty seconds after it starts: it counts the spin toward quest 0, resets the
    /// strip and then pays the result named by cardCaption.
    /// </summary>
    IEnumerator scrollNuminate()
    {
        yield return new WaitForSeconds(20);

        // Quest 0 counts spins up to 100; at 100, postQuestData shows its claim button.
        if (questCount[0] < 100)
        {
            questCount[0] += 1;
            postQuestData();
        }

        // This ends the other scrollNuminate coroutines that FixedUpdate started on earlier frames,
        // and no other coroutine. Only the first scrollNuminate to finish does any work, so the
        // payout happens once per spin.
        StopCoroutine("scrollNuminate");
        Scroll = false;
        // Resetting the scrollbar to 1 and hiding the panel readies the strip for the next chest.
        scrollbar.value = 1;
        scrolPanel.SetActive(false);

        // Buchet prizes go straight into the balance and are saved with _post: buchet1 pays 80
        // gems, buchet2 100000 coins, buchet3 1200 gems, buchet4 6500 gems and buchet5 14000 gems.
        // No card panel opens for them.
        if(cardCaption == "buchet1")
        {
            gems += 80;
            _post();
            gem_Win.Play();
        }

        else if(cardCaption == "buchet2")
        {
            coins += 100000;
            _post();
            gem_Win.Play();
        }

        else if (cardCaption == "buchet3")
        {
            gems += 1200;
            _post();
            gem_Win.Play();
        }

        else if (cardCaption == "buchet4")
        {
            gems += 6500;
            _post();
            gem_Win.Play();
        }

        else if (cardCaption == "buchet5")
        {
            gems += 14000;
            _post();
            gem_Win.Play();
        }
        else
        {
            // Card tiers open ScrollEnd showing the drawn card, so the player can keep it with
            // SaveCard or sell it with Sell.
            ScrollEnd.SetActive(true);
            buttonSell.SetActive(true);


            // The result panel copies the sprite that the chest method drew into ScrollEndCard.
            endCard.sprite = ScrollEndCard.sprite;


            if (cardCaption == "Commons")
            {
                chestSound.Play();
                // Each tier sets the coin amount Sell will credit: 500, 1000, 5000 or 20000,
                // matching the per-card prices in SellAllcards. priceText shows the same amount
                // with a dot as the thousands separator.
                priceRealtime = 500;

                priceText.text = "500";
                legendPanels.SetActive(false);
                endCard.GetComponent<Animator>().SetTrigger("com");


                // In cardsCount, index 3 holds commons, 2 rares, 1 epics and 0 legendaries; with
                // ten or more of the drawn tier, buttonSell stays hidden.
                if (cardsCount[3] >= 10)
                {
                    buttonSell.SetActive(false);
                }
            }

            if (cardCaption == "Rares")
            {
                epicRareSound.Play();
                priceRealtime = 1000;

                priceText.text = "1.000";
                legendPanels.SetActive(false);
                endCard.GetComponent<Animator>().SetTrigger("com");

                if (cardsCount[2] >= 10)
                {
                    buttonSell.SetActive(false);
                }
            }

            if (cardCaption == "Epics")
            {
                epicRareSound.Play();
                priceRealtime = 5000;

                priceText.text = "5.000";
                legendPanels.SetActive(false);
                endCard.GetComponent<Animator>().SetTrigger("com");

                if (cardsCount[1] >= 10)
                {
                    buttonSell.SetActive(false);
                }
            }

            if (cardCaption == "Legendars")
            {
                // Quest 1 counts legendaries drawn, up to 10.
                if (questCount[1] < 10)
                {
                    questCount[1] += 1;
                    postQuestData();
                }

                legendSound.Play();
                priceRealtime = 20000;
                legendPanels.SetActive(true);
                priceText.text = "20.000";
                // Legendaries use the leg animator trigger and show legendPanels; the other tiers
                // use com and hide it.
                endCard.GetComponent<Animator>().SetTrigger("leg");

                if (cardsCount[0] >= 10)
                {
                    buttonSell.SetActive(false);
                }
            }


            // Saves the balance without refreshing CoinsText or GemsText.
            PlayerPrefs.SetInt("coins", coins);
            PlayerPrefs.SetInt("gems", gems);
        }
    }


    /// <summary>
    /// Marks quest 2 as ready after 1200 seconds (20 minutes) of continuous play in this session.
    /// </summary>
    IEnumerator questTwentyMinutes()
    {
        // The wait lives only in this coroutine, so the twenty minutes start over whenever Start
        // runs again; postQuestData saves the ready state itself.
        yield return new WaitForSeconds(1200);

        if (questCount[2] < 1)
        {
            questCount[2] = 1;
            postQuestData();
        }
    }

    /// <summary>
    /// Keeps the drawn card: hides the result panels, adds one to the inventory count for
    /// cardCaption's tier, saves all counts and redraws the inventory. Buchet captions match no
    /// branch here, and ScrollEnd is never shown for them.
    /// </summary>
    public void SaveCard()
    {
        
        cardSound.Play();
        legendPanels.SetActive(false);
        ScrollEnd.SetActive(false);

        if(cardCaption == "Commons")
        {
            cardsCount[3]++;
        }

        if(cardCaption == "Rares")
        {
            cardsCount[2]++;
        }

        if(cardCaption == "Epics")
        {
            cardsCount[1]++;
        }

        if(cardCaption == "Legendars")
        {
            cardsCount[0]++;
        }

        // SaveCards also rechecks quest 4, so keeping the tenth common, rare or epic can make that
        // quest ready.
        SaveCards();
        _getInv();
    }


    /// <summary>
    /// Sells the drawn card instead of keeping it, so the card is not added to cardsCount, and
    /// coins grow by the priceRealtime that scrollNuminate set. The caller supplies the sound to
    /// play.
    /// </summary>
    public void Sell(AudioSource sellsound)
    {
        Button.Play();
        _getInv();
        ScrollEnd.SetActive(false);
        coinAnim.SetActive(true);
        coinAnim.GetComponent<Animator>().SetTrigger("show");
        sellsound.Play();
        StartCoroutine(getCoin());
        // The compound assignment adds the price to the field and saves the new total in one step.
        // CoinsText is refreshed only when getCoin reloads it 1.3 seconds later.
        PlayerPrefs.SetInt("coins", coins += priceRealtime);
    }


    /// <summary>
    /// Delays the balance text update until after the coin animation has begun; _get reloads the
    /// value Sell just saved.
    /// </summary>
    IEnumerator getCoin()
    {
        yield return new WaitForSeconds(1.3f);
        _get();
    }

    /// <summary>
    /// Replaces the in-memory balance with the saved one, or 0 if nothing was saved, and redraws
    /// both texts. Any change to coins or gems that was not saved is lost when this runs.
    /// </summary>
    public void _get()
    {
        coins = PlayerPrefs.GetInt("coins",0);
        gems = PlayerPrefs.GetInt("gems",0);
       
        CoinsText.text = coins.ToString();
        GemsText.text = gems.ToString();
    }

    /// <summary>
    /// Saves the in-memory balance and redraws both texts. A change to coins or gems must be saved
    /// this way before the next _get, or it is overwritten.
    /// </summary>
    public void _post()
    {
        PlayerPrefs.SetInt("coins", coins);
        PlayerPrefs.SetInt("gems", gems);
        CoinsText.text = coins.ToString();
        GemsText.text = gems.ToString();
    }


    /// <summary>
    /// The shop exchanges check and change the in-memory balance without calling _get first: 10000
    /// coins buy 80 gems here, 140000 coins buy 1200 gems below, and 1200 gems buy 100000 coins.
    /// </summary>
    public void buy80Gems()
    {
        if (coins >= 10000)
        {
            coins -= 10000;
            gems += 80;
            _post();
            buySound.Play();
            buygemSound.Play();
        }
        else
        {
            noBtn.Play();
        }
    }

    public void buy1200Gems()
    {
        if (coins >= 140000)
        {
            coins -= 140000;
            gems += 1200;
            _post();
            buySound.Play();
            buygemSound.Play();
        }
        else
        {
            noBtn.Play();
        }
    }

    public void buy100000Coins()
    {
        if (gems >= 1200)
        {
            coins += 100000;
            gems -= 1200;
            _post();
            buySound.Play();
            
        }
        else
        {
            noBtn.Play();
        }
    }


    /// <summary>
    /// One-time offer tied to quest 3, allowed only while questCount[3] is 0 and with at least
    /// 50000 coins and 10000 gems. It takes 10000 gems and doubles coins, so 60000 becomes 120000,
    /// then marks quest 3 ready, which also blocks a second purchase.
    /// </summary>
    public void buyDoubleCoins()
    {
        if(questCount[3] == 0)
        {
            if (coins >= 50000)
            {
                if (gems >= 10000)
                {
                    gems -= 10000;
                    coins *= 2;
                    _post();
                    buySound.Play();

                    // Always true here given the outer check; setting 1 makes the quest's claim
                    // button appear.
                    if (questCount[3] < 1)
                    {
                        questCount[3] = 1;
                        postQuestData();
                    }
                }
                else
                {
                    noBtn.Play();
                }
            }
            else
            {
                noBtn.Play();
            }
        }
        else
        {
            noBtn.Play();
        }
    }

    //используется: когда любое изменение с квестом
    public void postQuestData()
    {
        // Quest encoding: questCount[0] counts 0 to 100 and 101 means claimed; questCount[1]
        // counts 0 to 10 and 11 means claimed; questCount[2] to questCount[4] use 0 for not done,
        // 1 for ready and 2 for claimed. Keys quest0 to quest4 store them, and this method saves
        // before it redraws.
        for (int i = 0; i < 5; i++)
        {
            PlayerPrefs.SetInt("quest" + i.ToString(), questCount[i]);
        }

        PlayerPrefs.SetInt("questValute", questValute);

        // Each fill divides by that quest's goal, so questCount[1] at 7 gives 0.7; a claimed value
        // such as 101 gives a ratio above 1.
        progresses[0].fillAmount = questCount[0] / 100f;
        progresses[1].fillAmount = questCount[1] / 10f;
        progresses[2].fillAmount = questCount[2] / 1f;
        progresses[3].fillAmount = questCount[3] / 1f;
        progresses[4].fillAmount = questCount[4] / 1f;

        texts[5].text = questValute + "/100";
        progresses[5].fillAmount = questValute / 100f;

        // A claimed quest shows Completed! and hides its button; otherwise the count is shown and
        // the button turns on at the goal. The else branches only switch buttons on, so a ready
        // button stays visible until it is claimed.
        if (questCount[0] == 101)
        {
            texts[0].text = "Completed!";
            Buttons[0].SetActive(false);
        }
        else
        {
            texts[0].text = questCount[0].ToString() + "/100";

            if (questCount[0] == 100)
            {
                Buttons[0].SetActive(true);
            }
        }


        if (questCount[1] == 11)
        {
            Buttons[1].SetActive(false);
            texts[1].text = "Completed!";
        }

        else
        {
            texts[1].text = questCount[1].ToString() + "/10";

            if (questCount[1] >= 10)
            {
                Buttons[1].SetActive(true);
            }
        }


        if (questCount[2] == 2)
        {
            texts[2].text = "Completed!";
            Buttons[2].SetActive(false);
        }

        else
        {
            texts[2].text = questCount[2].ToString() + "/1";

            if (questCount[2] == 1)
            {
                Buttons[2].SetActive(true);
            }
        }

        if (questCount[3] == 2)
        {
            texts[3].text = "Completed!";
            Buttons[3].SetActive(false);
        }

        else
        {
            texts[3].text = questCount[3].ToString() + "/1";

            if (questCount[3] == 1)
            {
                Buttons[3].SetActive(true);
            }
        }

        if (questCount[4] == 2)
        {
            texts[4].text = "Completed!";
            Buttons[4].SetActive(false);
        }

        else
        {
            texts[4].text = questCount[4].ToString() + "/1";

            if (questCount[4] == 1)
            {
                Buttons[4].SetActive(true);
            }
        }




        // 100 offers the champion chest and 101 marks it opened; values below 100 leave
        // championsChestBtn as it is.
        if (questValute == 100)
        {
            championsChestBtn.SetActive(true);
        }

        else if (questValute == 101)
        {
            championsChestBtn.SetActive(false);
            texts[5].text = "The chest was open!";
        }
    }

    /// <summary>
    /// Loads the quest counts (0 if unset) and questValute from PlayerPrefs, then does the same UI
    /// refresh as postQuestData without saving anything.
    /// </summary>
    public void getQuestData()
    {
        for (int i = 0; i < 5; i++)
        {
            questCount[i] = PlayerPrefs.GetInt("quest" + i.ToString());
        }

        questValute = PlayerPrefs.GetInt("questValute",0);

        progresses[0].fillAmount = questCount[0] / 100f;
        progresses[1].fillAmount = questCount[1] / 10f;
        progresses[2].fillAmount = questCount[2] / 1f;
        progresses[3].fillAmount = questCount[3] / 1f;
        progresses[4].fillAmount = questCount[4] / 1f;

        progresses[5].fillAmount = questValute / 100f;
        texts[5].text = questValute + "/100";

        if (questCount[0] == 101)
        {
            texts[0].text = "Completed!";
            Buttons[0].SetActive(false);
        }

        else
        {
            texts[0].text = questCount[0].ToString() + "/100";

            if (questCount[0] == 100)
            {
                Buttons[0].SetActive(true);
            }
        }


        if (questCount[1] == 11)
        {
            Buttons[1].SetActive(false);
            texts[1].text = "Completed!";
        }

        else
        {
            texts[1].text = questCount[1].ToString() + "/10";

            if (questCount[1] >= 10)
            {
                Buttons[1].SetActive(true);
            }
        }


        if (questCount[2] == 2)
        {
            texts[2].text = "Completed!";
            Buttons[2].SetActive(false);
        }

        else
        {
            texts[2].text = questCount[2].ToString() + "/1";

            if (questCount[2] == 1)
            {
                Buttons[2].SetActive(true);
            }
        }

        if (questCount[3] == 2)
        {
            texts[3].text = "Completed!";
            Buttons[3].SetActive(false);
        }

        else
        {
            texts[3].text = questCount[3].ToString() + "/1";

            if (questCount[3] == 1)
            {
                Buttons[3].SetActive(true);
            }
        }

        if (questCount[4] == 2)
        {
            texts[4].text = "Completed!";
            Buttons[4].SetActive(false);
        }

        else
        {
            texts[4].text = questCount[4].ToString() + "/1";

            if (questCount[4] == 1)
            {
                Buttons[4].SetActive(true);
            }
        }


        if(questValute == 100)
        {
            championsChestBtn.SetActive(true);
        }

        else if(questValute == 101)
        {
            championsChestBtn.SetActive(false);
            texts[5].text = "The chest was open!";
        }
    }

    /// <summary>
    /// Claims the reward for quest index 1 to 5, which is questCount index 0 to 4, by adding quest
    /// points and gems and writing the claimed marker. It checks no progress itself; the quest
    /// refresh switches a claim button on only when that quest is ready.
    /// </summary>
    public void getReward(int index)
    {
        //в случае завершения квеста

        achivment.Play();

        // Rewards: 1 gives 10 points and 5000 gems, 2 gives 30 and 3000, 3 gives 20 and 120, 4
        // gives 30 and 6000, and 5 gives 10 and 1400; the points add up to 100.
        if (index == 1)
        {
            questValute += 10;
            gems += 5000;
            questCount[0] = 101;
        }

        if(index == 2)
        {
            questValute += 30;
            gems += 3000;
            questCount[1] = 11;
        }

        if(index == 3)
        {
            questValute += 20;
            gems += 120;
            questCount[2] = 2;
        }

        if(index == 4)
        {
            questValute += 30;
            gems += 6000;
            questCount[3] = 2;
        }


        if(index == 5)
        {
            questValute += 10;
            gems += 1400;
            questCount[4] = 2;
        }

        // Saves the gems, then saves and redraws the quests; the getQuestData call reloads what
        // was just saved and redraws once more.
        _post();
        postQuestData();
        getQuestData();
    }

    /// <summary>
    /// Loads the four inventory counts into cardsCount, or 0 if unset: index 0 from legs, 1 from
    /// epic, 2 from rare, 3 from com. Each shows as count/10 with a matching fill, so 4 rares show
    /// 4/10 and fill 0.4.
    /// </summary>
    public void _getInv()
    {
        //получение счетчиков карт

        cardsCount[0] = PlayerPrefs.GetInt("legs");
        cardsCount[1] = PlayerPrefs.GetInt("epic");
        cardsCount[2] = PlayerPrefs.GetInt("rare");
        cardsCount[3] = PlayerPrefs.GetInt("com");

        for (int i = 0; i < 4; i++)
        {
            cardsTextCountText[i].text = cardsCount[i].ToString() + "/10";
            cardsInv[i].fillAmount = cardsCount[i] / 10f;
        }
    }

    /// <summary>
    /// Sells a whole tier: indexof 1 to 4 maps to cardsCount 0 to 3 at 20000, 5000, 1000 and 500
    /// coins each, so 3 epics with indexof 2 give 15000. An empty tier only plays noBtn. The count
    /// is zeroed and saved before _post saves the coins.
    /// </summary>
    public void SellAllcards(int indexof)
    {
        if(indexof == 1)
        {
            if (cardsCount[0] > 0)
            {
                Button.Play();
                coins += cardsCount[0] * 20000;
                cardsCount[0] = 0;
                chestSound.Play();
                SaveCards();
                _post();
            }
            else
            {
                noBtn.Play();
            }
        }

        if (indexof == 2)
        {
            if (cardsCount[1] > 0)
            {
                Button.Play();
                coins += cardsCount[1] * 5000;
                cardsCount[1] = 0;
                chestSound.Play();
                SaveCards();
                _post();
            }
            else
            {
                noBtn.Play();
            }
        }

        if (indexof == 3)
        {
            if (cardsCount[2] > 0)
            {
                Button.Play();
                coins += cardsCount[2] * 1000;
                cardsCount[2] = 0;
                chestSound.Play();
                SaveCards();
                _post();
            }
            else
            {
                noBtn.Play();
            }
        }

        if (indexof == 4)
        {
            if (cardsCount[3] > 0)
            {
                Button.Play();
                coins += cardsCount[3] * 500;
                cardsCount[3] = 0;
                chestSound.Play();
                SaveCards();
                _post();
                
            }
            else
            {
                noBtn.Play();
            }
        }
    }


    /// <summary>
    /// Called after any change to cardsCount. Besides writing and redrawing the counts, it makes
    /// quest 4 ready the first time epics, rares and commons are all at ten or more; the += 1 runs
    /// only from 0, so the value becomes 1, and selling those cards later does not undo it.
    /// </summary>
    public void SaveCards()
    {
        //сохранение счетчиков карт и обновление прогресса в инвентаре

        PlayerPrefs.SetInt("legs", cardsCount[0]);
        PlayerPrefs.SetInt("epic", cardsCount[1]);
        PlayerPrefs.SetInt("rare", cardsCount[2]);
        PlayerPrefs.SetInt("com", cardsCount[3]);


        for (int i = 0; i < 4; i++)
        {
            cardsTextCountText[i].text = cardsCount[i].ToString() + "/10";
            cardsInv[i].fillAmount = cardsCount[i] / 10f;
        }

        if (questCount[4] < 1)
        {
            if (cardsCount[1] >= 10 && cardsCount[2] >= 10 && cardsCount[3] >= 10)
            {
                questCount[4] += 1;
                postQuestData();
            }
        }
    }
}
