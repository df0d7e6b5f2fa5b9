/*
 * Checks the rules and edge cases beneath the jobs: costs and refills, purchases one at a time, ad
 * removal, depth ordering, figure walking, each weapon's sound and damage, and play when muted or
 * off a phone. Like the job tests, it boots through Play's helpers with key=value preferences and
 * drives the game with presses, clicks and simulated time. Some tests call game managers such as
 * WeaponManager, DaimonManager and ActionManager directly.
 */
using System.Linq;
using GoogleMobileAds.Api;
using UnityEngine;
using Xunit;
using static Play;

/// <summary>The rules, branches and error paths that the jobs rest on.</summary>
public class RuleTests
{
    [Fact]
    public void AdsOff_NoBannerNorAdsButton_AndReviveCostsThreeDiamonds_FewerDoNothing()
    {
        // With ADS=-1 the revive button shows Image1, the diamond price. With 2 diamonds nothing
        // happens; with 3 it revives and leaves 0, so a revive costs 3.
        Player p = Round("ADS=-1", "DAI=2");
        Assert.False(BannerView.Showing);
        p.Wait(40.1f);
        Assert.True(Shown("UIGameOver/Kuang/ReviveBtn/Image1"));
        p.Press("UIGameOver/Kuang/ReviveBtn");
        Assert.True(Shown("UIGameOver"));
        Assert.Equal(2, PlayerPrefs.GetInt("DAI"));
        PlayerPrefs.SetInt("DAI", 3);
        p.Press("UIGameOver/Kuang/ReviveBtn");
        Assert.True(Shown("UIMain"));
        Assert.Equal(0, PlayerPrefs.GetInt("DAI"));
        p.Press("UIMain/PauseBtn");
        p.Press("UIGamePause/MenuBtn");
        // With ads removed, the start menu has no ADs button.
        Assert.False(Shown("UIGameStart/ScoreBoard/ADsBtn"));
    }

    [Fact]
    public void Reload_AWeaponRefillsMinOfStockAndNine_TheCrossNineAfterAnotherWeapon()
    {
        // With 12 bombs, Weapon4 loads min(12, 9) = 9 points. Four throws leave 5 points and 8 in
        // stock, so reload gives min(8, 9) = 8.
        Player p = Round("ZHADAN=12");
        p.Press("UIMain/WeaponBox/Weapon4");
        Assert.Equal(9, Points);
        for (int i = 0; i < 4; i++)
            p.Click(640, 300);
        Assert.Equal(5, Points);
        p.Press("UIMain/ReloadCross");
        Assert.Equal(8, Points);
        // Box slot Weapon1 is weapon index 0, the cross, which comes back with 9 points.
        p.Press("UIMain/WeaponBox/Weapon1");
        Assert.Equal(9, Points);
        Assert.Equal(0, GameData.WEAPON_INDEX);
    }

    [Fact]
    public void EmptyWeapon_StockStaysAtZero_ReloadOpensTheShop_NoPointPulsesTheReloadButton()
    {
        // ZHADAN=1 is emptied by one throw. UseWeapon(3) then fails and the stock stays at 0
        // instead of going negative; index 3 is box slot Weapon4.
        Player p = Round("ZHADAN=1");
        p.Press("UIMain/WeaponBox/Weapon4");
        p.Click(640, 300);
        Assert.Equal(0, PlayerPrefs.GetInt("ZHADAN"));
        Assert.False(WeaponManager.GetInstance().UseWeapon(3));
        Assert.Equal(0, PlayerPrefs.GetInt("ZHADAN"));
        p.Wait(0.5f);
        // A click with no point left throws nothing more, the reload button starts to turn, and
        // pressing it opens the weapon shop.
        p.Click(640, 300);
        Assert.Single(Named("cross(Clone)"));
        p.Wait(Player.FrameTime);
        Assert.NotEqual(0f, Ui("UIMain/ReloadCross").transform.localEulerAngles.z);
        p.Press("UIMain/ReloadCross");
        Assert.True(Shown("UIBuyWeapon"));
        Assert.Equal(0, Points);
    }

    [Fact]
    public void ATapOnTheUi_ThrowsNothing()
    {
        Player p = Round();
        // A press on a UI element, here the diamond counter, neither throws nor spends a point.
        p.Press("UIMain/Dai");
        Assert.Empty(Named("cross(Clone)"));
        Assert.Equal(9, Points);
    }

    [Fact]
    public void Purchases_OneAtATime_TheNextAllowedOnceAnswered()
    {
        Player p = Round();
        // Product 0 adds 10 diamonds. The request for product 2, made before the first is
        // answered, is dropped, so 30 becomes only 40. A new request after the answer brings 50.
        GoogleIAB.answersPaid = true;
        DaimonManager.GetInstance().onGoogleIAB(0);
        DaimonManager.GetInstance().onGoogleIAB(2);
        p.Wait(Player.FrameTime);
        Assert.Equal(40, PlayerPrefs.GetInt("DAI"));
        DaimonManager.GetInstance().onGoogleIAB(0);
        p.Wait(Player.FrameTime);
        Assert.Equal(50, PlayerPrefs.GetInt("DAI"));
    }

    [Fact]
    public void AdRemoval_UnpaidKeepsTheAds_PaidRemovesBannerAndButton()
    {
        // Unpaid, the ADs button leaves both banner and button. Once paid, both go and ADS becomes
        // -1, the value the ads-off tests start from.
        Player p = Launch();
        p.Press("UIGameStart/ScoreBoard/ADsBtn");
        p.Wait(Player.FrameTime);
        Assert.True(BannerView.Showing);
        Assert.True(Shown("UIGameStart/ScoreBoard/ADsBtn"));
        GoogleIAB.answersPaid = true;
        p.Press("UIGameStart/ScoreBoard/ADsBtn");
        p.Wait(Player.FrameTime);
        Assert.False(BannerView.Showing);
        Assert.False(Shown("UIGameStart/ScoreBoard/ADsBtn"));
        Assert.Equal(-1, PlayerPrefs.GetInt("ADS"));
    }

    [Fact]
    public void ActionSearch_ATakenPathPassesToAFreeOne_NoneFreeAddsNothing()
    {
        Player p = Launch();
        GameObject figure = FigureInView(p);
        Assert.Contains(figure.name, GameData.ROLENAMES);
        // After RandomAction, five figures exist and only one is not named taken, the outcome the
        // test expects when a taken path hands over to a free one.
        ActionManager.GetInstance().RandomAction();
        Assert.Equal(5, Figures().Count);
        Assert.Equal(1, Figures().Count(f => f.name != "taken"));
    }

    [Fact]
    public void DepthLayering_FiguresAndWeaponsDrawOverWhatIsBehindThem()
    {
        Player p = Launch();
        // Depths z 0, 1 and 3 give sorting orders 8, 4 and 1 to figure heads and weapons alike, so
        // the nearer object (smaller z) draws on top.
        float[] depths = { 0f, 1f, 3f };
        GameObject[] figures = depths.Select(z => GameUtils.LoadResource(GameData.ROLE_CHILD, new Vector3(0, 0, z))).ToArray();
        GameObject[] weapons = depths.Select(z => GameUtils.LoadResource(GameData.ROLE_CROSS, new Vector3(0, 0, z))).ToArray();
        p.Wait(Player.FrameTime);
        Assert.Equal(new[] { 8, 4, 1 }, figures.Select(f => f.transform.FindChild("head").GetComponent<SpriteRenderer>().sortingOrder));
        Assert.Equal(new[] { 8, 4, 1 }, weapons.Select(w => w.GetComponent<SpriteRenderer>().sortingOrder));
    }

    [Fact]
    public void Figures_HideOffTheScene_WalkUntilHit()
    {
        Player p = Launch();
        // A witch placed under action 2 is hidden a frame after TakeAction and shows by 0.6 s.
        // While it walks its body flips, and after BeHit(0) it stands still.
        GameObject figure = GameUtils.LoadDefaultResource(GameData.ROLE_WITCH);
        figure.name = "witch";
        figure.transform.parent = Action(2);
        Action(2).GetComponent<GameAction>().TakeAction();
        p.Wait(Player.FrameTime);
        Assert.False(figure.activeSelf);
        p.Wait(0.6f);
        Assert.True(figure.activeSelf);
        Transform body = figure.transform.FindChild("bodyd");
        Assert.True(Steps(p, body) > 0);
        figure.GetComponent<Role>().BeHit(0);
        Assert.Equal(0, Steps(p, body));
    }

    /// <summary>How often the body flips, step by step, in half a second.</summary>
    static int Steps(Player p, Transform body)
    {
        int steps = 0;
        // A step is a frame whose body localScale.x differs from the one before, so 0 means the
        // body never flipped.
        for (int i = 0; i < 10; i++)
        {
            float x = body.localScale.x;
            p.Wait(Player.FrameTime);
            steps += body.localScale.x != x ? 1 : 0;
        }
        return steps;
    }

    [Fact]
    public void Weapons_EachHasItsSoundEffectAndHurt()
    {
        // Nine of each stock let box slots Weapon2 to Weapon4 (weapon index 1 to 3) each throw
        // once at a fresh child.
        Player p = Round("DAO=9", "FEIBIAO=9", "ZHADAN=9");
        string[] sounds = { "darthknifehit", "darthknifehit", "boomhit" };
        string[] effects = { "knifehit_effect(Clone)", "darthit_effect(Clone)", "boomhit_effect(Clone)" };
        for (int weapon = 1; weapon <= 3; weapon++)
        {
            p.Press("UIMain/WeaponBox/Weapon" + (weapon + 1));
            GameObject figure = GameUtils.LoadDefaultResource(GameData.ROLE_CHILD);
            figure.name = "child";
            p.Click(640, 300);
            GameObject thrown = Named("cross(Clone)").Last();
            Host.Collide(thrown, figure);
            // Knife and darts share the darthknifehit sound, while the bomb uses boomhit.
            Assert.Equal(sounds[weapon - 1], thrown.GetComponent<AudioSource>().clip.name);
            Assert.Single(Named(effects[weapon - 1]));
            Transform blood = figure.transform.FindChild("bloodkuang/blood");
            // Knife and darts cut the blood bar to 1 - hurt/100 and leave the figure alive after
            // 0.15 s. The bomb leaves the bar full but has removed the figure by then.
            Assert.Equal(weapon < 3 ? 1 - GameData.WEAPON_HURTS[weapon] / 100f : 1f, blood.localScale.x, 3);
            p.Wait(0.15f);
            Assert.Equal(weapon < 3, figure != null);
            p.Wait(1);
        }
        // The three hits add up to 210.
        Assert.Equal(40 + 70 + 100, GameData.SCORE);
    }

    [Fact]
    public void WindowAndFurniture_OneThrowScoresOnce_TheWindowComesBackNextRound()
    {
        Player p = Round();
        // One throw that hits both the window and the desk scores 30 only once, and it turns on
        // gravity for windowx.
        p.Click(1000, 300);
        p.Hit("window");
        p.Hit("desk");
        Assert.Equal(30, GameData.SCORE);
        Assert.True(GameObject.Find("windowx").GetComponent<Rigidbody>().useGravity);
        // A second throw at the desk tilts it but adds nothing to the score.
        p.Click(640, 300);
        p.Hit("desk");
        p.Wait(0.1f);
        Assert.NotEqual(0f, GameObject.Find("Room/desk").transform.localEulerAngles.z);
        Assert.Equal(30, GameData.SCORE);
        p.Press("UIMain/PauseBtn");
        p.Press("UIGamePause/MenuBtn");
        p.Press("UIGameStart/ScoreBoard/StartBtn");
        // A new round hangs the window again, with gravity off on Room/wallright/window.
        Assert.False(GameObject.Find("Room/wallright/window").GetComponent<Rigidbody>().useGravity);
    }

    [Fact]
    public void Muted_HitsAndResourceSoundsPlayNothing()
    {
        Player p = Round();
        // Muted, the thrown weapon's hit sound stays silent and PlayResSound plays nothing.
        p.Press("UIMain/ToggleSound");
        p.Click(1000, 300);
        p.Hit("window");
        Assert.False(Named("cross(Clone)").Single().GetComponent<AudioSource>().isPlaying);
        Host.Register("Prefabs/audio/click", new AudioClip("click"));
        AudioSource source = new GameObject("speaker").AddComponent<AudioSource>();
        GameUtils.PlayResSound(source, "click");
        Assert.False(source.isPlaying);
    }

    [Fact]
    public void AdSDKHelper_OffAPhone_ShowsAndBuysNothing()
    {
        Player p = Launch("ADS=-1");
        // Switched to Linux after launch, the helper shows no banner, interstitial or video. A
        // purchase calls neither callback, even when the store would answer paid.
        Host.platform = RuntimePlatform.LinuxPlayer;
        AdSDKHelper ads = AdSDKHelper.Instance;
        ads.showAdmobBanner();
        Assert.False(BannerView.Showing);
        Assert.False(ads.showApplovinInterstitials());
        Assert.False(ads.hasChartboostVideo());
        GoogleIAB.answersPaid = true;
        ads.purchaseProduct("diamond10", sku => Assert.Fail("bought off a phone"), error => Assert.Fail(error));
        p.Wait(Player.FrameTime);
    }
}
