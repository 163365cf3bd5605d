/*
 * Scene tests for comics playback and rewards. Helpers build a comics prefab of inactive pages
 * that hold inactive 4 by 3 unit pictures, and a rewards_system with a coin TextMesh. Then runs a
 * coroutine and sets a flag once it ends, so tests know when Coroutines.PlayComics returns. Tests
 * check that pictures appear in turn, that the camera zooms, that a reward picture waits for its
 * reward and that the paused scene resumes. Others check that each reward is given once, saved,
 * counted and queued behind any reward in progress.
 */
using System.Collections;
using UnityEngine;
using Xunit;

public class ComicsRewardsTests : SceneTest
{
    private static GameObject Picture(string name, GameObject page, float x)
    {
        // 400 by 300 pixels at the default 100 pixels per unit gives a 4 by 3 unit picture, which
        // the zoom check relies on.
        var go = new GameObject(name, typeof(SpriteRenderer));
        go.GetComponent<SpriteRenderer>().sprite = Sprite.Create(new Texture2D(400, 300), new Rect(0, 0, 400, 300), new Vector2(.5f, .5f));
        go.transform.parent = page.transform;
        go.transform.localPosition = new Vector3(x, 0, 0);
        go.SetActive(false);
        return go;
    }

    private static GameObject Page(GameObject comicsRoot)
    {
        var page = new GameObject("page");
        page.transform.parent = comicsRoot.transform;
        page.SetActive(false);
        Add<comics_page>(page);
        return page;
    }

    private static GameObject ComicsPrefab()
    {
        var root = Host.Prefab(new GameObject("comics"));
        // The comics component starts disabled on the prefab.
        Add<comics>(root).enabled = false;
        return root;
    }

    private static rewards_system Rewards(GameObject panel)
    {
        var text = new GameObject("coins", typeof(TextMesh)).GetComponent<TextMesh>();
        // rewardDuration 0.5 sets how long a reward is shown before the tests see it finish.
        return Add<rewards_system>(new GameObject("rewards"), "RewardPanel", panel, "coinsText", text, "rewardDuration", 0.5f);
    }

    /// <summary>
    /// done runs only after routine has fully ended, because the outer coroutine waits on it.
    /// </summary>
    private static IEnumerator Then(MonoBehaviour host, IEnumerator routine, System.Action done)
    {
        yield return host.StartCoroutine(routine);
        done();
    }

    [Fact]
    public void ComicsShowsPicturesInTurnZoomsWaitsForRewardAndResumesScene()
    {
        // 1080 pixels at orthographic size 5.4 gives a view 10.8 units high and 19.2 units wide.
        Screen.SetResolution(1920, 1080, false);
        MainCamera.orthographicSize = 5.4f; // comics_player then keeps the comics' scale at 1
        var vm = VoiceManager();
        var panel = new GameObject("panel");
        var rewards = Rewards(panel);
        var flow = new GameObject("flow");
        var menuButton = new GameObject("menu button");
        Add<scene_event_dispatcher>(flow);
        Add<in_game_menu_handler>(flow, "menuButton", menuButton);
        var sceneScript = Add<never_sleep>(new GameObject("scene"));

        var prefab = ComicsPrefab();
        var page1 = Page(prefab);
        var a = Picture("a", page1, 0);
        // The zoom aims at (1, 0.5) measured from the picture's top left corner.
        var zoom = Add<comics_picture_zoom_settings>(a, "pointOnPictureForZoom", new Vector2(1, .5f), "zoomDuration", .45f, "incrementOfCameraSizeForZoom", 1f);
        Add<comics_picture>(a, "delay", .2f, "soundID", "welcome_back", "pictureCanNotBeChangedWhileSoundIsPlaying", true, "zoomSettings", zoom);
        var b = Picture("b", page1, 5);
        Add<comics_picture>(b, "delay", .1f);
        var page2 = Page(prefab);
        // The only picture on page 2 asks for the Game_19 reward when it shows.
        Add<comics_picture>(Picture("c", page2, 0), "delay", 0f, "nameOfGameThatWasWonForReward", reward_enum.Game_19);

        bool done = false;
        sceneScript.StartCoroutine(Then(sceneScript, Coroutines.PlayComics(prefab, vm), () => done = true));
        // Two steps let the comics copy start and show its first picture.
        Host.Steps(2);
        var shown = Object.FindObjectOfType<comics>().transform;
        Transform p1 = shown.GetChild(0), p2 = shown.GetChild(1);
        Assert.True(p1.gameObject.activeSelf && p1.GetChild(0).gameObject.activeSelf);
        Assert.False(p1.GetChild(1).gameObject.activeSelf || p2.gameObject.activeSelf);
        Assert.Equal("welcome_back", vm.currentPlayingId());
        Assert.False(sceneScript.enabled || menuButton.activeSelf || panel.activeSelf); // scene paused, menu and stars hidden

        // b waits for a's voice (0.5 s), not just a's delay.
        Assert.True(Host.RunUntil(() => p1.GetChild(1).gameObject.activeSelf, 120));
        Assert.False(vm.isPlaying("welcome_back"));
        Assert.True(Time.time >= .5f);

        // The camera zoomed for 0.45 s towards (1, 0.5) from a's top left; the page was centred on the camera first.
        Assert.True(Host.RunUntil(() => p2.gameObject.activeSelf, 200));
        // Centring moves a and b by 2.5, so a lies at x -2.5 and its top left is (-2.5 - 2, 0 +
        // 1.5). Adding the zoom point gives (-3.5, 1).
        var topLeft = new Vector2(-4.5f, 1.5f); // a (4x3) at x -2.5 after centring a and b (at +5)
        Assert.True(Vector2.Distance(topLeft + new Vector2(1, -.5f), MainCamera.transform.position) < .15f);
        Assert.InRange(MainCamera.orthographicSize, 4.94f, 4.97f);
        Assert.False(p1.gameObject.activeSelf);

        // The reward picture waits for the reward to be shown.
        Host.Steps(2);
        // The reward picture is centred on the camera.
        Assert.True(Vector2.Distance(p2.GetChild(0).GetComponent<SpriteRenderer>().bounds.center, MainCamera.transform.position) < .01f);
        Assert.True(rewards.IsPlayerRewardingNow() && panel.activeSelf);
        // Showing the reward gave one coin.
        Assert.Equal(1u, RewardsService.getCurrentCoinsAmount());
        Host.Steps(20);
        // The comics does not finish while the reward is still showing.
        Assert.False(done);
        Assert.True(Host.RunUntil(() => done, 60));
        Host.Step();
        // The comics copy is destroyed, and the scene script, menu button and star panel are back
        // on.
        Assert.Null(Object.FindObjectOfType<comics>());
        Assert.True(sceneScript.enabled && menuButton.activeSelf && panel.activeSelf);
        AssertNoErrors();
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void RewardPictureGoesOnAtOnceWhenNoRewardIsGiven(bool rewardedBefore)
    {
        var vm = VoiceManager();
        var panel = new GameObject("panel");
        // Either a rewards system exists but Game_19 is saved as already given, or there is no
        // rewards system at all.
        if (rewardedBefore)
        {
            Rewards(panel);
            GamePreferences.SetInt(reward_enum.Game_19.ToString(), 1);
        }
        var prefab = ComicsPrefab();
        Add<comics_picture>(Picture("c", Page(prefab), 0), "delay", 0f, "nameOfGameThatWasWonForReward", reward_enum.Game_19);
        bool done = false;
        vm.StartCoroutine(Then(vm, Coroutines.PlayComics(prefab, vm), () => done = true));
        // The reward picture goes on within 10 steps and gives no coins.
        Assert.True(Host.RunUntil(() => done, 10));
        Assert.Equal(0u, RewardsService.getCurrentCoinsAmount());
        Assert.True(panel.activeSelf); // the stars are shown again after the comics
        AssertNoErrors();
    }

    [Fact]
    public void RewardEpisodeGivesCoinsOnceSavesAndShowsThem()
    {
        var panel = new GameObject("panel");
        // The panel starts hidden, so showing it proves the reward was displayed.
        panel.SetActive(false);
        var rewards = Rewards(panel);
        int fired = 0;
        rewards.PlayerHasBeenRewarded += () => fired++;
        var episode = Add<reward_episode>(new GameObject("episode"), "nameOfGameThatWasWon", reward_enum.Game_20);
        // Disabled so that episodes_manager starts it.
        episode.enabled = false;
        Add<episodes_manager>(new GameObject("episodes"), "episodes", new[] { episode });

        Host.Steps(2);
        Assert.True(panel.activeSelf && rewards.IsPlayerRewardingNow() && !episode.IsEpisodeFinished());
        Assert.Equal(1u, RewardsService.getCurrentCoinsAmount());
        // Reward returns false while another reward is showing.
        Assert.False(rewards.Reward(reward_enum.Game_21)); // one reward at a time
        Assert.Equal("1", GameObject.Find("coins").GetComponent<TextMesh>().text); // the star counter
        Assert.True(Host.RunUntil(episode.IsEpisodeFinished, 60));
        // The event fired once, and the panel is hidden again when the reward ends.
        Assert.Equal(1, fired);
        Assert.False(panel.activeSelf);

        // A reward already given is refused.
        Assert.False(rewards.Reward(reward_enum.Game_20));
        ResetStatics(); // a new run reads the saved coins and the given reward
        Assert.Equal(1u, RewardsService.getCurrentCoinsAmount());
        Assert.False(rewards.Reward(reward_enum.Game_20));
        // Game_21 was never given, so it is accepted: 1 + 1 = 2 coins.
        Assert.True(rewards.Reward(reward_enum.Game_21));
        Assert.Equal(2u, RewardsService.getCurrentCoinsAmount());
        AssertNoErrors();
    }

    [Fact]
    public void RewardsWaitForEachOtherAndNeedARewardsSystem()
    {
        var lonely = Add<reward_episode>(new GameObject("episode"), "nameOfGameThatWasWon", reward_enum.Game_20);
        Host.Steps(2);
        // With no rewards_system present, the episode finishes at once and gives nothing.
        Assert.True(lonely.IsEpisodeFinished());
        Assert.Equal(0u, RewardsService.getCurrentCoinsAmount());

        GamePreferences.SetInt(reward_enum.Game_20.ToString(), 1); // RewardsSystemTest clears given rewards
        var rewards = Rewards(new GameObject("panel"));
        int fired = 0;
        rewards.PlayerHasBeenRewarded += () => fired++;
        Add<RewardsSystemTest>(new GameObject("test"), "rewardsSystem", rewards);
        // The result of RunUntil is not asserted; the count check below fails if four rewards
        // never fire.
        Host.RunUntil(() => fired == 4, 400);
        Assert.Equal(4, fired);
        Assert.Equal(4u, RewardsService.getCurrentCoinsAmount());
        AssertNoErrors();
    }
}
