/*
 * Plays the game's scenes through the same loader and frame loop as the console start. The
 * constructor resets saved progress, time scale, audio pause and the shared collision flag because
 * these are static and would carry over between tests. xUnit makes a new instance for each test,
 * so this reset runs before every test. Open loads a scene and steps one frame so start-up code
 * runs, and Throw steps one frame per knife.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// Each test opens the start's scenes from no saved progress and plays them as the start does.
public class SceneTests
{
    /// <summary>
    /// These are looked up on every access so they follow whichever scene is loaded. Knife is the
    /// last object tagged "Knife", which is the most recently thrown one.
    /// </summary>
    static ButtonAcript Menu => Object.FindObjectOfType<ButtonAcript>();
    static GameController Game => Object.FindObjectOfType<GameController>();
    static GameObject Knife => PlayerLoop.objects.Last(o => o.tag == "Knife");

    public SceneTests()
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1;
        AudioListener.pause = false;
        CollisionScritp.isCollide = false;
        PlayerLoop.loader = Scenes.Load;
    }

    static void Open(int scene)
    {
        Application.LoadLevel(scene);
        Frame();
    }

    static void Frame(float seconds = PlayerLoop.fixedDeltaTime)
    {
        // Clearing first means assertions see only the lines printed during this frame.
        PlayerLoop.printed.Clear();
        PlayerLoop.Frame(seconds);
    }

    static void Throw(int knives = 1)
    {
        for (int i = 0; i < knives; i++)
        {
            Game.Instan();
            Frame();
        }
    }

    static bool Locked(Button button) => button.transform.GetChild(1).gameObject.activeSelf;

    [Fact]
    public void MenuOpensWithSavedProgress()
    {
        PlayerPrefs.SetInt("Coins", 75);
        PlayerPrefs.SetInt("Unlock", 2);
        PlayerPrefs.SetInt("UnlockChako2", 1);
        Open(0);
        Assert.Equal("75", Menu.MainSceneCoinsTextBox.text);
        Assert.Equal("75", Menu.KnifeSelectCoinsTextBox.text);
        // With Unlock 2, the first two level buttons are interactable and the third is not. With
        // UnlockChako2 set, knife 2 is open while knives 1 and 3 stay locked.
        Assert.Equal(new[] { true, true, false }, Menu.ButtonBlur.Select(b => b.interactable));
        Assert.Equal(new[] { false, true }, Menu.ButtonBlur.Skip(1).Select(Locked));
        Assert.Equal(new[] { true, false, true }, Menu.Knifes.Skip(1).Select(Locked));
    }

    [Fact]
    public void ChoosingAKnifeSelectsOffersOrRefuses()
    {
        PlayerPrefs.SetInt("Coins", 60);
        PlayerPrefs.SetInt("UnlockChako3", 1);
        Open(0);
        Menu.knifeDialog.SetActive(true);
        // Knife 3 is already unlocked, so choosing it saves it and closes the dialog. The locked
        // knife 1 opens the purchase panel instead.
        Menu.knifeButtonScript(3);
        Assert.Equal(3, PlayerPrefs.GetInt("knife"));
        Assert.False(Menu.knifeDialog.activeSelf);

        Menu.knifeDialog.SetActive(true);
        Menu.knifeButtonScript(1);
        Assert.True(Menu.PurchasePanel.activeSelf);
        Assert.False(Menu.knifeDialog.activeSelf);

        // Knife 2 shows the refusal panel, and its price reads 100, which is more than the 60
        // saved coins.
        Menu.knifeButtonScript(2);
        Assert.True(Menu.SorryPannel.activeSelf);
        Assert.False(Menu.PurchasePanel.activeSelf);
        Assert.Equal("100", Menu.KnifePrice.text);
    }

    [Fact]
    public void BuyingAKnifeAndUnlockingAll()
    {
        PlayerPrefs.SetInt("Coins", 60);
        Open(0);
        Menu.knifeButtonScript(1);
        Menu.yesBtn();
        // Buying knife 1 takes 60 coins down to 10, so its price is 50. The purchase also selects
        // knife 1 and unlocks only that knife.
        Assert.Equal(10, PlayerPrefs.GetInt("Coins"));
        Assert.Equal(1, PlayerPrefs.GetInt("knife"));
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockChako1"));
        Assert.False(Locked(Menu.Knifes[1]));
        Assert.True(Locked(Menu.Knifes[2]));

        Menu.unLockAllKnifes();
        Assert.All(new[] { 1, 2, 3 }, i => Assert.Equal(1, PlayerPrefs.GetInt("UnlockChako" + i)));
    }

    [Fact]
    public void MenuButtonsShowAdsAndDoTheirWork()
    {
        Open(0);
        // In the menu, Escape opens the exit panel and shows one ad. In scene 1 the same key
        // prints nothing.
        Input.released = KeyCode.Escape;
        Frame();
        Assert.True(Menu.ExitPannel.activeSelf);
        Assert.Equal(new[] { "ad shown" }, PlayerLoop.printed);

        Menu.Sound();
        Assert.True(AudioListener.pause);
        Menu.SoundOff();
        Assert.False(AudioListener.pause);

        PlayerLoop.printed.Clear();
        Menu.RateUs();
        Menu.more();
        Menu.Share();
        Menu.ShowAdd();
        Menu.Exit();
        // This is a raw frame with no clearing, so lines printed by the five calls and by the
        // frame are counted together, giving five ad lines.
        PlayerLoop.Frame(PlayerLoop.fixedDeltaTime);
        Assert.Equal(5, PlayerLoop.printed.Count(line => line == "ad shown"));
        Assert.Contains("OpenURL https://play.google.com/store/apps/details?id=com.example.knifegame", PlayerLoop.printed);
        Assert.Contains(PlayerLoop.printed, line => line.StartsWith("OpenURL https://play.google.com/store/apps/dev?id="));
        Assert.Contains("com.unity3d.player.UnityPlayer.currentActivity.startActivity(android.content.Intent)", PlayerLoop.printed);
        Assert.Contains("Quit", PlayerLoop.printed);

        Open(1);
        Input.released = KeyCode.Escape;
        Frame();
        Assert.Empty(PlayerLoop.printed);
    }

    [Fact]
    public void ThrowingAllKnivesFinishesTheLevel()
    {
        Open(0);
        Menu.LoadLevel(2);
        Frame();
        Assert.Equal(2, Application.loadedLevel);
        // Ten knives empty the counter. The success panel appears between half a second and one
        // second later, time stops, and Unlock becomes 3.
        Throw(10);
        Assert.False(GameObject.Find("Canvas").transform.GetChild(0).GetChild(0).gameObject.activeSelf);
        Assert.Equal("0", Game.text.text);
        Frame(0.5f);
        Assert.False(Game.SuccessPanel.activeSelf);
        Frame(0.5f);
        Assert.True(Game.SuccessPanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(3, PlayerPrefs.GetInt("Unlock"));

        Game.Home();
        Menu.LoadLevel(1);
        // Finishing level 1 afterwards leaves Unlock at 3, so a lower level never lowers it.
        Throw(10);
        Frame(1);
        Assert.Equal(3, PlayerPrefs.GetInt("Unlock"));
    }

    [Fact]
    public void KnivesStickUntilOneHitsAHurdleOrAKnife()
    {
        Open(1);
        Throw();
        Scenes.Hit("ball");
        // A knife that hits the target is parented to it and made kinematic.
        Assert.Equal("Target", Knife.transform.parent.name);
        Assert.True(Knife.GetComponent<Rigidbody2D>().isKinematic);

        Throw();
        Scenes.Hit("Hurdle");
        Frame(1);
        Assert.True(Game.DiePanel.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("ad shown", PlayerLoop.printed);
        // After a hurdle hit, a knife reaching the target no longer sticks.
        Scenes.Hit("ball");
        Assert.Null(Knife.transform.parent);

        Game.Retry();
        Throw(10);
        // A knife hitting a knife brings up the die panel even after all ten were thrown, and no
        // unlock is saved.
        Scenes.Hit("Knife");
        Frame(1);
        Assert.True(Game.DiePanel.activeSelf);
        Assert.False(Game.SuccessPanel.activeSelf);
        Assert.Equal(0, PlayerPrefs.GetInt("Unlock"));
    }

    [Fact]
    public void SceneButtonsLoadWithTimeRunningAndPauseStopsIt()
    {
        Open(2);
        // Next and Retry from scene 2 both lead to scene 3, and Home leads to scene 0. Each
        // restores time and clears the collision flag even when both were set beforehand.
        foreach (var (tap, scene) in new (System.Action<GameController>, int)[] { (g => g.Next(), 3), (g => g.Retry(), 3), (g => g.Home(), 0) })
        {
            Time.timeScale = 0;
            CollisionScritp.isCollide = true;
            tap(Game);
            Assert.Equal(scene, Application.loadedLevel);
            Assert.Equal(1, Time.timeScale);
            Assert.False(CollisionScritp.isCollide);
        }

        Open(1);
        Game.Paused();
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(new[] { "ad shown" }, PlayerLoop.printed);
        Game.Resume();
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void AThrownKnifeWearsTheSavedKnife()
    {
        Open(1);
        Throw();
        // The sprite follows the saved knife at the moment of throwing: knife0 with no saved
        // knife, then knife2 after the preference changes.
        Assert.Equal("knife0", Knife.GetComponent<SpriteRenderer>().sprite.name);
        PlayerPrefs.SetInt("knife", 2);
        Throw();
        Assert.Equal("knife2", Knife.GetComponent<SpriteRenderer>().sprite.name);
    }

    [Fact]
    public void ADiamondAddsOneToTheSavedCoins()
    {
        PlayerPrefs.SetInt("Coins", 40);
        Open(1);
        Throw();
        Scenes.Hit("DiaMond");
        // A diamond hit raises the saved coins from 40 to 41 and removes the diamond object.
        Assert.Equal(41, PlayerPrefs.GetInt("Coins"));
        Assert.DoesNotContain(PlayerLoop.objects, o => o.tag == "DiaMond");
    }
}
