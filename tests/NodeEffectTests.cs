/*
 * Runs the node animation components on the stub engine loop with fixed time steps and checks the
 * transform, material or UI values they produce at chosen moments. Some components start on their
 * own once active, others wait for BeginPlay. Time advances through EngineLoop.Step or
 * TestGame.Steps, and the constructor clears the loop before each test.
 */
using LuaInterface;
using UnityEngine;
using Xunit;

public class NodeEffectTests
{
    public NodeEffectTests()
    {
        EngineLoop.Clear();
    }

    [Fact]
    public void ColorChangeShowsEachColourInTurnAndPausesWhileInvisible()
    {
        Color red = new Color(1, 0, 0, 1), green = new Color(0, 1, 0, 1), blue = new Color(0, 0, 1, 1);
        GameObject go = new GameObject("node");
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material("_Color");
        AnimationColorChange anim = go.AddComponent<AnimationColorChange>();
        anim.colorArray = new Color[] { red, green, blue };
        anim.changeTime = 1f;

        // BeginPlay shows the first colour at once; 0.5 s passes, the five invisible seconds are
        // not counted, and 0.7 s more makes 1.2 s, past the one-second changeTime, so green shows.
        anim.BeginPlay();
        Assert.Equal(red, renderer.material.color);
        EngineLoop.Step(0.5f);
        renderer.isVisible = false;
        TestGame.Steps(5, 1f);
        renderer.isVisible = true;
        EngineLoop.Step(0.7f);
        Assert.Equal(green, renderer.material.color);
        // Three more seconds end on blue, the last colour, which holds while loop is false.
        TestGame.Steps(3, 1f);
        Assert.Equal(blue, renderer.material.color);

        // BeginPlay restarts from red; 1.2 s gives green again, and two more seconds run to the
        // end of the array.
        anim.BeginPlay();
        Assert.Equal(red, renderer.material.color);
        EngineLoop.Step(1.2f);
        Assert.Equal(green, renderer.material.color);
        TestGame.Steps(2, 1f);

        // With loop set, the next second wraps back to red.
        anim.loop = true;
        EngineLoop.Step(1f);
        Assert.Equal(red, renderer.material.color);
    }

    /// <summary>
    /// The object is built inactive so moveY, speed and style are in place before the component's
    /// Awake runs on SetActive(true).
    /// </summary>
    static AnimationMove AddMove(AnimationMove.Style style)
    {
        GameObject go = TestGame.Inactive("node");
        AnimationMove move = go.AddComponent<AnimationMove>();
        move.moveY = 10;
        move.speed = 2;
        move.animStype = style;
        go.SetActive(true);
        return move;
    }

    [Fact]
    public void MoveOnceReachesTheOffsetAndRevertPlayReturns()
    {
        GameObject idle = new GameObject("idle");
        idle.transform.localPosition = new Vector3(0, 5, 0);
        idle.AddComponent<AnimationMove>();
        EngineLoop.Step(0.5f);
        // An AnimationMove that is never started leaves the position where it was.
        TestGame.AssertNear(new Vector3(0, 5, 0), idle.transform.localPosition);

        AnimationMove move = AddMove(AnimationMove.Style.Once);
        move.BeginPlay();
        // The expected points fit moveY over speed, 5 units per second, counted from the second
        // step after BeginPlay: 0.5 s of motion gives 2.5, and the move stops at 10.
        TestGame.Steps(2, 0.5f);
        TestGame.AssertNear(new Vector3(0, 2.5f, 0), move.transform.localPosition);
        TestGame.Steps(4, 0.5f);
        TestGame.AssertNear(new Vector3(0, 10, 0), move.transform.localPosition);

        // RevertPlay runs back toward zero the same way: one half-second of motion leaves 7.5.
        move.RevertPlay();
        TestGame.Steps(2, 0.5f);
        TestGame.AssertNear(new Vector3(0, 7.5f, 0), move.transform.localPosition);
        TestGame.Steps(4, 0.5f);
        TestGame.AssertNear(Vector3.zero, move.transform.localPosition);
    }

    [Fact]
    public void MovePingPongGoesAndComesBackThenStops()
    {
        AnimationMove move = AddMove(AnimationMove.Style.PingPong);
        move.BeginPlay();
        // PingPong reaches 10 after five steps, turns and comes back to zero, and then the
        // component disables itself.
        TestGame.Steps(5, 0.5f);
        TestGame.AssertNear(new Vector3(0, 10, 0), move.transform.localPosition);
        TestGame.Steps(2, 0.5f);
        TestGame.AssertNear(new Vector3(0, 7.5f, 0), move.transform.localPosition);
        TestGame.Steps(3, 0.5f);
        TestGame.AssertNear(Vector3.zero, move.transform.localPosition);
        Assert.False(move.enabled);
    }

    [Fact]
    public void MoveLoopStartsAgainFromTheBeginning()
    {
        AnimationMove move = AddMove(AnimationMove.Style.Loop);
        move.BeginPlay();
        // Loop is back at zero when the fifth step ends a run, and the next run starts over,
        // giving 2.5 two steps later.
        TestGame.Steps(5, 0.5f);
        TestGame.AssertNear(Vector3.zero, move.transform.localPosition);
        TestGame.Steps(2, 0.5f);
        TestGame.AssertNear(new Vector3(0, 2.5f, 0), move.transform.localPosition);
    }

    static AnimationRotate AddRotate(AnimationRotate.Style style)
    {
        // As in AddMove the fields are set while inactive; rotation then starts on activation
        // without BeginPlay.
        GameObject go = TestGame.Inactive("node");
        AnimationRotate rotate = go.AddComponent<AnimationRotate>();
        rotate.RotateZ = 90;
        rotate.speed = 1;
        rotate.animStype = style;
        go.SetActive(true);
        return rotate;
    }

    [Fact]
    public void RotatePlaysFromAwakeAndStopRestoresTheRestAngles()
    {
        AnimationRotate rotate = AddRotate(AnimationRotate.Style.Once);
        // Three quarter-second steps give 45 and five give the full 90 of RotateZ, which fits 90
        // degrees over the one-second speed value counted from the second step.
        TestGame.Steps(3, 0.25f);
        TestGame.AssertNear(new Vector3(0, 0, 45), rotate.transform.localEulerAngles);
        TestGame.Steps(2, 0.25f);
        TestGame.AssertNear(new Vector3(0, 0, 90), rotate.transform.localEulerAngles);

        rotate.RevertPlay();
        TestGame.Steps(3, 0.25f);
        TestGame.AssertNear(new Vector3(0, 0, 45), rotate.transform.localEulerAngles);

        // Stop puts the rest angles back at once and disables the component.
        rotate.Stop();
        TestGame.AssertNear(Vector3.zero, rotate.transform.localEulerAngles);
        Assert.False(rotate.enabled);
    }

    [Fact]
    public void RotatePingPongTurnsBackToRestThenStops()
    {
        AnimationRotate rotate = AddRotate(AnimationRotate.Style.PingPong);
        TestGame.Steps(5, 0.25f);
        TestGame.AssertNear(new Vector3(0, 0, 90), rotate.transform.localEulerAngles);
        // After reaching 90 the rotation comes back through 45 to the rest angles and then
        // disables itself.
        TestGame.Steps(3, 0.25f);
        TestGame.AssertNear(new Vector3(0, 0, 45), rotate.transform.localEulerAngles);
        TestGame.Steps(3, 0.25f);
        TestGame.AssertNear(Vector3.zero, rotate.transform.localEulerAngles);
        Assert.False(rotate.enabled);
    }

    [Fact]
    public void RotateLoopStartsAgainFromTheRestAngles()
    {
        AnimationRotate rotate = AddRotate(AnimationRotate.Style.Loop);
        TestGame.Steps(5, 0.25f);
        TestGame.AssertNear(Vector3.zero, rotate.transform.localEulerAngles);
        TestGame.Steps(3, 0.25f);
        TestGame.AssertNear(new Vector3(0, 0, 45), rotate.transform.localEulerAngles);
    }

    [Fact]
    public void SimpleMoveTakesTheTargetToTheDistanceOverSpeedSeconds()
    {
        GameObject go = new GameObject("node");
        Transform target = new GameObject("target").transform;
        AnimationSimpleMove move = go.AddComponent<AnimationSimpleMove>();
        move.Target = target;
        // Speed 0 moves nothing; with Speed 2 the target is at 2 after 1 s and held at XDis = 4
        // after 2.5 s more, and it is Target, not the component's own object, that moves.
        move.Speed = 0;
        move.XDis = 4;
        move.BeginPlay();
        EngineLoop.Step(1f);
        TestGame.AssertNear(Vector3.zero, target.localPosition);

        move.Speed = 2;
        move.BeginPlay();
        EngineLoop.Step(1f);
        TestGame.AssertNear(new Vector3(2, 0, 0), target.localPosition);
        EngineLoop.Step(1.5f);
        TestGame.AssertNear(new Vector3(4, 0, 0), target.localPosition);
    }

    [Fact]
    public void PlayClipRestartsTheClipAndStopSamplesTimeZero()
    {
        GameObject go = new GameObject("node");
        Animation animation = go.AddComponent<Animation>();
        animation.clip = new AnimationClip();
        animation.clip.name = "open";
        AnimationPlayClip player = go.AddComponent<AnimationPlayClip>();
        player.Clip = animation;

        // BeginPlay starts the assigned Animation; Stop halts it and leaves the clip sampled at
        // time 0.
        player.BeginPlay();
        Assert.True(animation.isPlaying);
        player.Stop();
        Assert.False(animation.isPlaying);
        Assert.Equal(0f, animation.clip.sampledTime);
    }

    [Fact]
    public void UVScrollsToTheTargetLoopsAndRunsInReverse()
    {
        GameObject go = new GameObject("node");
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material("_MainTex");
        AnimationUV uv = go.AddComponent<AnimationUV>();
        uv.duration = 2;
        uv.moveToX = 1;
        uv.moveToY = 0.5f;
        uv.loop = true;

        // Scrolling runs without BeginPlay: 1 s of the 2 s duration gives half of (1, 0.5); with
        // loop on the offset is back at zero after three seconds, and IsReverse brings it to
        // halfway again two seconds later.
        EngineLoop.Step(1f);
        Assert.Equal(new Vector2(0.5f, 0.25f), renderer.material.GetTextureOffset("_MainTex"));
        TestGame.Steps(2, 1f);
        Assert.Equal(Vector2.zero, renderer.material.GetTextureOffset("_MainTex"));

        uv.IsReverse = true;
        TestGame.Steps(2, 1f);
        Assert.Equal(new Vector2(0.5f, 0.25f), renderer.material.GetTextureOffset("_MainTex"));
    }

    [Fact]
    public void UVSpriteMovieStepsThroughTheCellsThenHoldsOrLoops()
    {
        GameObject go = new GameObject("node");
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterial = new Material("_MainTex");
        AnimationUVSpriteMovie movie = go.AddComponent<AnimationUVSpriteMovie>();
        // 4 × 2 cells over CostTime 2 gives 0.25 s per cell and a texture scale of (1/4, 1/2); the
        // step taken before BeginPlay does not advance the movie.
        movie.USize = 4;
        movie.VSize = 2;
        movie.CostTime = 2;
        EngineLoop.Step(0.25f);

        movie.BeginPlay();
        Assert.Equal(new Vector2(0.25f, 0.5f), renderer.material.GetTextureScale("_MainTex"));
        // The first cell is at offset (0, 0.5), the top row; three steps reach the fourth cell of
        // that row, four more the last cell of the bottom row, where it holds while IsLoop is
        // false.
        Assert.Equal(new Vector2(0, 0.5f), renderer.material.GetTextureOffset("_MainTex"));
        TestGame.Steps(3, 0.25f);
        Assert.Equal(new Vector2(0.75f, 0.5f), renderer.material.GetTextureOffset("_MainTex"));
        TestGame.Steps(4, 0.25f);
        Assert.Equal(new Vector2(0.75f, 0), renderer.material.GetTextureOffset("_MainTex"));
        TestGame.Steps(3, 0.25f);
        Assert.Equal(new Vector2(0.75f, 0), renderer.material.GetTextureOffset("_MainTex"));

        movie.IsLoop = true;
        // With IsLoop, seven steps reach the last cell and the eighth wraps to the first.
        movie.BeginPlay();
        TestGame.Steps(7, 0.25f);
        Assert.Equal(new Vector2(0.75f, 0), renderer.material.GetTextureOffset("_MainTex"));
        EngineLoop.Step(0.25f);
        Assert.Equal(new Vector2(0, 0.5f), renderer.material.GetTextureOffset("_MainTex"));
    }

    [Fact]
    public void UITextureUVScrollsTheRectLoopsAndRunsInReverse()
    {
        UITexture texture = new GameObject("node").AddComponent<UITexture>();
        AnimationUITextureUV uv = texture.gameObject.AddComponent<AnimationUITextureUV>();
        uv.duration = 2;
        uv.moveToX = 0.5f;
        uv.loop = true;

        // Works like AnimationUV but on UITexture.uvRect and only in x: halfway is 0.25 of moveToX
        // 0.5, and the size stays 1 × 1.
        EngineLoop.Step(1f);
        Assert.Equal(new Rect(0.25f, 0, 1, 1), texture.uvRect);
        TestGame.Steps(2, 1f);
        Assert.Equal(new Rect(0, 0, 1, 1), texture.uvRect);

        uv.IsReverse = true;
        TestGame.Steps(2, 1f);
        Assert.Equal(new Rect(0.25f, 0, 1, 1), texture.uvRect);
    }

    [Fact]
    public void SpProgressFillsTheSpriteThenCallsLuaOnce()
    {
        LuaState lua = TestGame.Start();
        lua.DoString("finished = 0 function OnFinish() finished = finished + 1 end");
        GameObject go = new GameObject("bar");
        UISprite sprite = go.AddComponent<UISprite>();
        AnimationSpProgress progress = go.AddComponent<AnimationSpProgress>();

        // Fill goes from 0 to 1 over 2 s; the Lua callback runs once, on reaching the end, not at
        // the halfway point or on the later step.
        progress.StartMovie(0, 1, 2, lua.GetFunction("OnFinish"));
        EngineLoop.Step(1f);
        Assert.Equal(0.5f, sprite.fillAmount);
        Assert.Equal(0.0, TestGame.Eval("finished"));
        TestGame.Steps(2, 1f);
        Assert.Equal(1f, sprite.fillAmount);
        Assert.Equal(1.0, TestGame.Eval("finished"));

        // A 0.5 s run stepped in 0.3 s steps, 0.9 s in all, stops at the target 0.5, and the
        // counter rises by one only, to 2.
        progress.StartMovie(0, 0.5f, 0.5f, lua.GetFunction("OnFinish"));
        TestGame.Steps(3, 0.3f);
        Assert.Equal(0.5f, sprite.fillAmount);
        Assert.Equal(2.0, TestGame.Eval("finished"));
    }

    [Fact]
    public void DelayHidesItsObjectThenShowsItAfterDelayTime()
    {
        GameObject go = new GameObject("node");
        // Delay hides its own object on the first step and shows it again after delayTime: by the
        // summed step times it is still hidden at 0.6 s and shown at 1.2 s.
        go.AddComponent<Delay>().delayTime = 1f;
        EngineLoop.Step(0.1f);
        Assert.False(go.activeSelf);
        EngineLoop.Step(0.5f);
        Assert.False(go.activeSelf);
        EngineLoop.Step(0.6f);
        Assert.True(go.activeSelf);
    }
}
