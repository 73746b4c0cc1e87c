/*
 * Runs the main menu and knife shop, keeping progress in PlayerPrefs: "Coins" holds the balance,
 * "UnlockChako" plus an index marks a bought knife, "knife" holds the selected knife and "Unlock"
 * the highest unlocked level. Start reads these once to set the level buttons, knife lock overlays
 * and coin labels. Buying takes two calls: knifeButtonScript stores the chosen index and opens the
 * purchase panel, then yesBtn charges for that index and refreshes the overlays. Most other
 * buttons also call AdManager.showAdMob.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ButtonAcript : MonoBehaviour
{
    public Text MainSceneCoinsTextBox;

    public GameObject ExitPannel;
    public GameObject knifeDialog;
    public GameObject MainCanvas;

    public GameObject PurchasePanel;
    public GameObject SorryPannel;
    public Text KnifeSelectCoinsTextBox;
    public Text KnifePrice;

    /// <summary>
    /// Prices by knife index; every index passed to knifeButtonScript must be in range.
    /// </summary>
    public int[] price;
    public Button[] Knifes;
    public Button[] ButtonBlur;

    /// <summary>
    /// Index waiting for confirmation, set by knifeButtonScript when the player can afford it and
    /// read by yesBtn.
    /// </summary>
    private int knife;
    void Start()
    {

        LockLevel();
        LockKnifes();
        MainSceneCoinsTextBox.text = PlayerPrefs.GetInt("Coins").ToString();
        KnifeSelectCoinsTextBox.text = PlayerPrefs.GetInt("Coins").ToString();
        

    }

    public void unLockAllKnifes()
    {
        // Starts at 1 because knifeButtonScript treats knife 0 as owned without a saved key.
        for (int i = 1; i < Knifes.Length; i++)
        {
            PlayerPrefs.SetInt("UnlockChako" + i, 1);
        }
    }

    public void LockKnifes()
    {
        for (int i = 1; i < Knifes.Length; i++)
        {
            int charUnlockVal = PlayerPrefs.GetInt("UnlockChako" + i, 0);

            if (charUnlockVal == 0)
            {
                // Child 1 of each knife button is the lock overlay, shown while no unlock key is
                // saved.
                Knifes[i].gameObject.transform.GetChild(1).gameObject.SetActive(true);
            }
            else
            {
                Knifes[i].gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
        }
    }

    public void knifeButtonScript(int knifeIndex)
    {
        int charUnlockVal = PlayerPrefs.GetInt("UnlockChako" + knifeIndex, 0);

        // Example: with price[2] = 100 and knife 2 locked, 150 coins leads to the purchase branch,
        // but exactly 100 coins fails the strict comparison and opens the sorry panel.
        if (charUnlockVal == 1 || knifeIndex == 0)
        {
            PlayerPrefs.SetInt("knife", knifeIndex);
            knifeDialog.SetActive(false);
            MainCanvas.SetActive(true);
            KnifePrice.text = price[knifeIndex].ToString();
        }
        else if (PlayerPrefs.GetInt("Coins") > price[knifeIndex])
        {
            knife = knifeIndex;
            PurchasePanel.SetActive(true);
            knifeDialog.SetActive(false);
        }
        else
        {
            KnifePrice.text = price[knifeIndex].ToString();
            PurchasePanel.SetActive(false);
            SorryPannel.SetActive(true);
        }
    }

    public void yesBtn()
    {
        // Charges the price of the stored pending index, so knifeButtonScript must have taken its
        // purchase branch first.
        PlayerPrefs.SetInt("knife", knife);
        PlayerPrefs.SetInt("UnlockChako" + knife, 1);
        PlayerPrefs.SetInt("Coins", PlayerPrefs.GetInt("Coins") - price[knife]);
        knifeDialog.SetActive(true);
        LockKnifes();
    }

    IEnumerator sharedata()
    {
        // Does nothing on other platforms; builds a plain-text ACTION_SEND intent and starts it
        // from Unity's current activity.
        yield return new WaitForEndOfFrame();
        if (Application.platform == RuntimePlatform.Android)
        {
            AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");
            AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
            intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));
            intentObject.Call<AndroidJavaObject>("setType", "text/plain");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<String>("EXTRA_SUBJECT"), "Amazing Game :Dirt Bike Tricky Stunts: Impossible Tracks Drive");
            intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), "Please download this amazing game\nhttp://play.google.com/store/apps/details?id=" + Application.bundleIdentifier);
            AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
            currentActivity.Call("startActivity", intentObject);
        }
    }

    // Update is called once per frame
    void Update()
    {
        if (Application.loadedLevel == 0 && Input.GetKeyUp(KeyCode.Escape))
        {
            AdManager.showAdMob();
            ExitPannel.SetActive(true);
        }
    }
    public void LoadLevel(int LevelNo)
    {
        Application.LoadLevel(LevelNo);
    }
    public void RateUs()
    {
        Application.OpenURL("https://play.google.com/store/apps/details?id=com.example.knifegame");
        AdManager.showAdMob();
    }
    public void more()
    {
        Application.OpenURL("https://play.google.com/store/apps/dev?id=0000000000000000000");
        AdManager.showAdMob();
    }
    public void Share()
    {
        StartCoroutine(sharedata());
        AdManager.showAdMob();
    }
    public void Sound()
    {
        AdManager.showAdMob();
        // Sound pauses all audio through the global listener, and SoundOff resumes it.
        AudioListener.pause = true;
    }
    public void SoundOff()
    {
        AdManager.showAdMob();
        AudioListener.pause = false;
    }
    public void ShowAdd()
    {
        AdManager.showAdMob();
    }
    public void Exit()
    {
        Application.Quit();
        AdManager.showAdMob();
    }

    public void LockLevel()
    {
        int i = PlayerPrefs.GetInt("Unlock");
        Debug.Log(PlayerPrefs.GetInt("Unlock"));
        // Level buttons must have integer names or int.Parse throws; index 0 is skipped. Example:
        // with "Unlock" at 3, buttons named 1 to 3 become interactable with their overlay hidden,
        // and button 4 stays disabled.
        for (int j = 1; j < ButtonBlur.Length; j++)
        {
            if (int.Parse(ButtonBlur[j].name) <= i)
            {
                ButtonBlur[j].interactable = true;
                // The else branch only disables the button and never shows this overlay again.
                ButtonBlur[j].gameObject.transform.GetChild(1).gameObject.SetActive(false);
            }
            else
            {
                ButtonBlur[j].interactable = false;
            }
        }
    }
}
