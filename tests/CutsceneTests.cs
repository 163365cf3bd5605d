/*
 * Scene tests for cutscene scripts. Spr makes a sprite w by h units in size, and Ep adds an
 * episode with its fields but disabled, so only episodes_manager starts it. One test runs a
 * nine-episode intro chain to its end and checks what each episode left behind. The others fire
 * animation events with SendMessage, then step movers, animator helpers and camera scripts,
 * comparing positions and flags with values worked out from speeds and frame times. Each step
 * lasts 1/60 s.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class CutsceneTests : SceneTest
{
    static readonly Texture2D Tex = new Texture2D(1, 1);

    static GameObject Spr(string name, float x, float y, float w = 1, float h = 1)
    {
        var go = new GameObject(name);
        go.transform.position = new Vector3(x, y);
        // The rect is w*100 by h*100 pixels at the default 100 pixels per unit, so the sprite is w
        // by h units.
        go.AddComponent<SpriteRenderer>().sprite = Sprite.Create(Tex, new Rect(0, 0, w * 100, h * 100), new Vector2(0.5f, 0.5f));
        return go;
    }

    static T Ep<T>(params object[] fields) where T : AbstractEpisode
    {
        // The object is named after the episode type.
        var e = Add<T>(new GameObject(typeof(T).Name), fields);
        e.enabled = false;
        return e;
    }

    static Vector3 Pos(GameObject go) { return go.transform.position; }

    [Fact]
    public void EpisodesManagerRunsP2ThemeChainToItsEnd()
    {
        GamePreferences.SetInt("GF_WE_CAN_PLAY_PART_TWO_INTRO", 1);
        var vm = VoiceManager();
        var btn = Spr("btn", 0, -3); btn.AddComponent<BoxCollider2D>();
        GameObject hide = new GameObject("hide"), show = new GameObject("show"), pawns = new GameObject("pawns"), chedder = new GameObject("chedder");
        show.SetActive(false);
        // The pawns walk only until the leave voice ends, which the test confirms by seeing them
        // stand still afterwards.
        Add<p2theme11_move_pawns>(new GameObject("walk"), "pawnsContainer", pawns, "pawnsMoveSpeed", 1f, "visualManager", vm, "resourceToStop", "leave");
        GameObject l = Spr("l", -1, 0), r = Spr("r", 1, 0), a = new GameObject("a"), b = new GameObject("b");
        l.AddComponent<Animator>(); r.AddComponent<Animator>();
        a.transform.position = new Vector3(-3, 0); b.transform.position = new Vector3(3, 0);
        // Named as a clone of white_pawn_for_move; the final checks expect its transform_to_ball
        // flag to be set.
        var pawn = new GameObject("white_pawn_for_move(Clone)", typeof(Animator));
        var eps = new AbstractEpisode[] {
            Ep<p2theme1a_zoom_camera>("flush", true),
            Ep<p2theme11_choice>("buttonScript", Add<button>(btn), "clickObjectToDisable", hide, "objectToEnable", show,
                "initialResourceToPlay", "welcome_back", "finishResourceToPlay", "leave", "visualManager", vm),
            Ep<p2theme1a_object_return>("objectsToTurn", new[] { r }),
            Ep<p2theme1a_object_enter>("objects", new[] { a, b }, "duration", 0.5f, "speed", new Vector2(2, 0)),
            Ep<p2theme1a_horsie_jump>("horsieLeft", l, "horsieRight", r, "flyTime", 1f, "startFlyTime", 0.5f),
            Ep<p2theme12_cut1_moves>("rightBackground", Spr("bg", 10, 0, 8), "chedderToMove", chedder, "chedderSpeed", 2f, "cameraSpeed", 4f),
            Ep<p2theme19_move_camera>("cameraStopX", 6f, "cameraSpeed", 3f),
            Ep<transform_pawn_to_ball>(),
            Ep<save_info_finished_p2_intro>() };
        Add<episodes_manager>(new GameObject("manager"), "episodes", eps);

        Assert.True(Host.RunUntil(() => vm.isPlaying("welcome_back"), 10));
        Assert.Equal(7.2f, MainCamera.orthographicSize, 3); // fits 19.2 units across 1024x768
        Host.Steps(60);
        // Until the button is clicked, r is unflipped and show stays hidden.
        Assert.True(r.transform.localScale.x > 0 && !show.activeSelf); // the chain waits for the button
        Click(btn);
        Assert.True(show.activeSelf && !hide.activeSelf && vm.isPlaying("leave"));
        Assert.True(Host.RunUntil(() => Pos(l).y > 0.2f, 400)); // the horses rise mid-jump
        // eps[8] is the last episode in the chain.
        Assert.True(Host.RunUntil(eps[8].IsEpisodeFinished, 2000));

        float walked = Pos(pawns).x;
        Host.Steps(10);
        Assert.True(walked > 1.5f && Pos(pawns).x == walked); // walked until "leave" ended
        // object_return mirrored r by setting its x scale to -1.
        Assert.Equal(-1f, r.transform.localScale.x);
        // 0.5 s at 2 units a second moves each object 1 unit toward the middle: -3 to -2 and 3 to
        // 2.
        Assert.Equal(-2f, Pos(a).x, 1); Assert.Equal(2f, Pos(b).x, 1);
        // The jump leaves the two horses on each other's starting spots.
        Assert.True(Vector3.Distance(Pos(l), new Vector3(1, 0)) < 0.05f && Vector3.Distance(Pos(r), new Vector3(-1, 0)) < 0.05f);
        Assert.True(l.GetComponent<Animator>().GetBool("jump") && pawn.GetComponent<Animator>().GetBool("transform_to_ball"));
        // cut1 stopped the camera before its right edge (x + 9.6) passed the background's (14); cheddar at half its pace
        Assert.InRange(Pos(chedder).x, 2.1f, 2.2001f);
        // At 3 units a second, one step moves 0.05, so the camera stops between 6 and 6.05.
        Assert.InRange(MainCamera.transform.position.x, 6f, 6.051f);
        ResetStatics();
        Assert.Equal(0, GamePreferences.GetInt("GF_WE_CAN_PLAY_PART_TWO_INTRO", 1));
        AssertNoErrors();
    }

    [Fact]
    public void AnimationEventsTriggerFollowAndSwitch()
    {
        var anims = new[] { new GameObject("c1", typeof(Animator)), new GameObject("c2", typeof(Animator)) }.Select(g => g.GetComponent<Animator>()).ToArray();
        var ev = new GameObject("events");
        Add<actions_of_characters>(ev, "animators", anims);
        // SendMessage calls the method with that name on the object, as an animation event would.
        ev.SendMessage("triggerStop");
        Assert.True(anims.All(x => x.GetBool("stop")));

        GameObject rook = new GameObject("rook"), next = new GameObject("next");
        next.SetActive(false);
        // The rook switches to next on its second shot, since expectedShots is 2.
        Add<shooting_rook>(rook, "switchTo", next, "expectedShots", 2);
        rook.SendMessage("IncreaseShots");
        Assert.True(rook.activeSelf);
        rook.SendMessage("IncreaseShots");
        Assert.True(!rook.activeSelf && next.activeSelf);

        // the bow's event shoots its arrows; the camera follows one until it is 2 past the king
        GameObject bow = new GameObject("bow"), arrow = Spr("arrow", 0, 0), stray = Spr("stray", 0, 1);
        foreach (var x in new[] { arrow, stray }) { x.transform.parent = bow.transform; x.SetActive(false); }
        Add<p2theme1a_arrow_fly>(arrow, "speedMagnitude", 6f, "inverseX", false);
        Add<p2theme1a_arrow_fly>(stray, "speedMagnitude", 6f);
        Add<p2theme1a_arrow_activate>(bow);
        GameObject death = new GameObject("death"), dying = new GameObject("dying", typeof(Animator)), box = new GameObject("container"), scene = new GameObject("scene");
        dying.transform.parent = death.transform; dying.SetActive(false);
        death.transform.position = new Vector3(5, 0); death.SetActive(false);
        Add<black_king_arrowed>(scene, "blackKingDeath", death, "blackKingContainer", box, "arrowObject", arrow);
        bow.SendMessage("enableChildren"); scene.SendMessage("MakeScene");
        // The king's death sits at x 5, so following the arrow to 2 past it leaves the camera near
        // x 7.
        Assert.True(death.activeSelf && Host.RunUntil(() => !scene.activeSelf, 300));
        Assert.InRange(MainCamera.transform.position.x, 7f, 7.1f);
        Assert.True(arrow.transform.parent == box.transform && dying.GetComponent<Animator>().GetBool("die"));
        Assert.True(!stray.activeSelf && Pos(stray) == new Vector3(0, 1)); // off screen: back and hidden
        AssertNoErrors();
    }

    [Fact]
    public void MoversShuttleWrapLeaveAndExplode()
    {
        var s = new GameObject("shuttle");
        s.transform.position = new Vector3(2, 0);
        Add<shuttle_movement>(s, "speed", 0.5f); // between 2 and 5
        // Records x after each of 30 steps.
        var xs = Enumerable.Range(0, 30).Select(_ => { Host.Step(); return Pos(s).x; }).ToList();
        Assert.True(xs.Max() == 5f && xs.Min() == 2f && xs.Last() == 3f); // turns at both ends

        GameObject gone = Spr("gone", 7.8f, 0, 2), seen = Spr("seen", 0, 0, 2);
        Add<clouds_simple_move>(gone, "moveSpeedInMeters", 1f);
        Add<clouds_simple_move>(seen, "moveSpeedInMeters", 1f);
        var credit = Spr("credit", 0, -8);
        credit.AddComponent<Rigidbody2D>().gravityScale = 0;
        Add<credits>(credit, "force", 500f); // 10 units a second upwards
        Host.Step();
        // 40/3 is the view width. gone reappears half the view plus half its 2-unit width left of
        // centre: -(6.667 + 1) = -7.667.
        Assert.Equal(-(40f / 3 + 2) / 2, Pos(gone).x, 3); // re-enters from the left of the 13.33-wide view
        // 1 unit a second over one 1/60 s step.
        Assert.Equal(1 / 60f, Pos(seen).x, 4);
        Host.Steps(5);
        Assert.True(credit != null); // below the view, not yet seen
        // The credit is destroyed once it has passed the view, after more than 1.3 s.
        Assert.True(Host.RunUntil(() => credit == null, 200) && Time.time > 1.3f);

        var fx = Host.Prefab(new GameObject("explosion"));
        fx.transform.position = new Vector3(0, 1);
        var bomb = new GameObject("bomb");
        bomb.transform.position = new Vector3(1, 0);
        var bodies = new[] { 3f, 10f }.Select(x => { var g = new GameObject("body"); g.transform.position = new Vector3(x, 0); g.AddComponent<CircleCollider2D>(); return g.AddComponent<Rigidbody2D>(); }).ToArray();
        Add<Bomb>(bomb, "explosionPrefab", fx).Explode();
        // The body at x 3 is 2 units from the bomb: 10 × (1 - 2/5) × 0.02 = 0.12. The body 9 units
        // away gets no push.
        Assert.Equal(10 * (1 - 2 / 5f) * 0.02f, bodies[0].velocity.x, 4); // wears off with distance
        Assert.Equal(Vector2.zero, bodies[1].velocity);
        Host.Step();
        // The bomb is gone after one step, and the explosion sits at the bomb's position plus the
        // prefab's: (1,0) + (0,1).
        Assert.True(bomb == null && Pos(GameObject.Find("explosion(Clone)")) == new Vector3(1, 1));
        AssertNoErrors();
    }

    [Fact]
    public void AnimatorScriptsHoldAndCycle()
    {
        var go = Spr("held", 0, 0);
        var anim = go.AddComponent<Animator>();
        // Holds the animator and renderer off for 0.5 s.
        var start = Add<control_animator_start>(go, "startWaitDuration", 0.5f, "disableRenderAtStart", true);
        var cyc = new GameObject("cycling", typeof(Animator));
        cyc.transform.position = new Vector3(1, 0);
        Add<control_animator_wait>(cyc, "waitBetweenDuration", 0.5f, "animationDuration", 0.5f);
        MainCamera.transform.position = new Vector3(2, 0, -10);

        Host.Step();
        Assert.False(anim.enabled || go.renderer.enabled);
        // Forty steps in all is about 0.67 s, past the 0.5 s wait.
        Host.Steps(39);
        Assert.True(anim.enabled && go.renderer.enabled && !start.enabled);
        Assert.False(cyc.GetComponent<Animator>().enabled); // off after its 0.5 s of animation
        MainCamera.transform.position = new Vector3(4, 0, -10);
        // The camera moved 2 units, so cyc moves from x 1 to x 3.
        Host.Steps(25);
        Assert.True(cyc.GetComponent<Animator>().enabled && Pos(cyc).x == 3f); // on again, shifted as far as the camera moved
        AssertNoErrors();
    }

    [Fact]
    public void CameraScriptsFitAndPlace()
    {
        Screen.SetResolution(1920, 1080, false);
        var bg = Spr("bg", 0, 0, 30, 10);
        var cam = MainCamera.gameObject;
        Add<camera_with_fixed_width>(cam);
        Add<fix_camera_y>(cam, "backgroundObject", bg);
        Add<place_camera_at_left_edge>(cam, "backgroundObject", bg);
        Add<map_two_camera_adjust>(cam);
        var edge = Spr("edge", 0, 0);
        Add<attach_to_edge_of_camera>(edge, "fromLeft", true);
        var follower = camera_follower.AddToGameObject(Spr("follower", 0, 0), new Vector2(1, 1));
        Host.Step();
        // Size 5.4 shows 19.2 by 10.8 units at 16:9, so the half width is 9.6.
        Assert.Equal(5.4f, MainCamera.orthographicSize, 3);
        var c = MainCamera.transform.position;
        Assert.Equal(-15f, c.x - 9.6f, 3); // left edges meet
        Assert.Equal(-5f - 1.32f, c.y - 5.4f, 3); // bottom edges meet, then 16:9 lowers by 1.32
        // edge sits on the camera's left edge, one unit above its bottom.
        Assert.True(Vector3.Distance(new Vector3(c.x - 9.6f, c.y - 5.4f + 1), Pos(edge)) < 1e-3f);
        // The follower's (1, 1) places it at the camera's top right corner.
        Assert.Equal(c.x + 9.6f, Pos(follower.gameObject).x, 3);
        Assert.Equal(c.y + 5.4f, Pos(follower.gameObject).y, 3);
        Assert.Equal(5.4f / 7.676626f, follower.transform.localScale.x, 3);
        AssertNoErrors();
    }
}
