/*
 * Drives the UI helpers and components through a fresh scene per test and checks the sizes,
 * positions, orders and indices they produce. Each test builds its GameObjects, calls the code or
 * steps the engine loop once so Awake, Start and Update run, then asserts on the results. Emoji
 * hooks, string ids and the safe area are static, so a test that sets a hook puts it back in a
 * finally block.
 */
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using Xunit;

public class UITests
{
    /// <summary>
    /// xUnit builds a new instance for every test, so this runs before each one and no objects
    /// carry over between tests.
    /// </summary>
    public UITests()
    {
        EngineLoop.Clear();
    }

    /// <summary>
    /// The height of 1000 and ResizeHeight keep wrapping tied to the 100-unit width. The assertions
    /// below imply 10 units per glyph at size 20.
    /// </summary>
    static UILabel AddLabel(NGUIText.Alignment alignment)
    {
        UILabel label = new GameObject("label").AddComponent<UILabel>();
        label.width = 100;
        label.height = 1000;
        label.fontSize = 20;
        label.defaultFontSize = 20;
        label.overflowMethod = UILabel.Overflow.ResizeHeight;
        label.alignment = alignment;
        return label;
    }

    [Fact]
    public void WrapTextWithEmojiReplacesTokensAndWrapsToTheLabelWidth()
    {
        UILabel label = AddLabel(NGUIText.Alignment.Left);
        List<string> emojis = new List<string>();
        List<Vector3> positions = new List<Vector3>();
        // The matcher returns the token length, 4, when "[e1]" starts at offset, and 0 for no
        // emoji there.
        EmojiText.emojiMatching = delegate(string text, int offset)
        {
            return string.CompareOrdinal(text, offset, "[e1]", 0, 4) == 0 ? 4 : 0;
        };
        EmojiText.onEmoji = delegate(Vector3 leftBottom, string emoji)
        {
            positions.Add(leftBottom);
            emojis.Add(emoji);
        };
        try
        {
            // The token becomes four spaces, so "aaaa    " is 80 wide. Adding eight b's would make
            // 160, past the 100 width, so they wrap to a second line. The emoji's bottom-left is
            // expected at x = 4 glyphs × 10 = 40 and y = -20, one line down.
            Assert.Equal("aaaa    \nbbbbbbbb", EmojiText.WrapTextWithEmoji(label, "aaaa[e1]bbbbbbbb"));
            Assert.Equal(new List<string> { "[e1]" }, emojis);
            TestGame.AssertNear(new Vector3(40, -20, 0), positions[0]);
        }
        finally
        {
            // The hooks are static, so they are cleared even when an assert fails, or later tests
            // would still see them.
            EmojiText.emojiMatching = null;
            EmojiText.onEmoji = null;
        }
    }

    /// <summary>
    /// Each call makes its own 100-wide label and loads its settings into NGUIText before the
    /// positions are printed.
    /// </summary>
    static int TapIndex(NGUIText.Alignment alignment, Vector2 tap)
    {
        AddLabel(alignment).UpdateNGUIText();
        BetterList<Vector3> verts = new BetterList<Vector3>();
        BetterList<int> indices = new BetterList<int>();
        EmojiText.PrintApproximateCharacterPositions("abc", verts, indices);
        return EmojiText.GetApproximateCharacterIndex(verts, indices, tap);
    }

    [Fact]
    public void TapPositionGivesTheNearestCharacterIndexByAlignment()
    {
        // With 10-unit glyphs, x = 21 is nearest the boundary after two characters and x = 29
        // nearest the end, index 3. Centred text 30 wide starts at (100 - 30) / 2 = 35.
        // Right-aligned text starts at 70, so x = 69 gives index 0.
        Assert.Equal(2, TapIndex(NGUIText.Alignment.Left, new Vector2(21, -10)));
        Assert.Equal(3, TapIndex(NGUIText.Alignment.Left, new Vector2(29, -12)));
        Assert.Equal(2, TapIndex(NGUIText.Alignment.Center, new Vector2(35 + 21, -10)));
        Assert.Equal(0, TapIndex(NGUIText.Alignment.Right, new Vector2(69, -10)));
    }

    static UIPanel AddPanel()
    {
        return new GameObject("panel").AddComponent<UIPanel>();
    }

    static GameObject AddChild(Component parent, string name)
    {
        GameObject go = new GameObject(name);
        go.transform.parent = parent.transform;
        return go;
    }

    [Fact]
    public void RawMeshOnUIAddsPanelDepthAndOffsetToTheSavedOrders()
    {
        UIPanel panel = AddPanel();
        panel.depth = 5;
        GameObject mesh = AddChild(panel, "mesh");
        mesh.AddComponent<MeshRenderer>().sortingOrder = 2;
        MeshRenderer child = AddChild(mesh.transform, "child").AddComponent<MeshRenderer>();
        child.sortingOrder = 3;
        RawMeshOnUI raw = mesh.AddComponent<RawMeshOnUI>();
        raw.includeChildren = true;
        GameObject early = AddChild(panel, "early");
        early.AddComponent<MeshRenderer>().sortingOrder = 1;
        early.AddComponent<RawMeshOnUI>().Rebuild();

        // Each saved order is expected to gain the panel depth plus one: 2 + 5 + 1 = 8, 3 + 5 + 1
        // = 9 for the included child, and 1 + 5 + 1 = 7 for the object rebuilt by hand.
        EngineLoop.Step(0.02f);
        Assert.Equal(8, mesh.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(9, child.sortingOrder);
        Assert.Equal(7, early.GetComponent<Renderer>().sortingOrder);

        // Turning the object off and on should apply the new depth again: 2 + 10 + 1 = 13 and 3 +
        // 10 + 1 = 14.
        panel.depth = 10;
        mesh.SetActive(false);
        mesh.SetActive(true);
        Assert.Equal(13, mesh.GetComponent<Renderer>().sortingOrder);
        Assert.Equal(14, child.sortingOrder);
    }

    [Fact]
    public void EffectOrderUsesThePanelSortingOrderAndIsDisabledWithoutAPanel()
    {
        UIPanel panel = AddPanel();
        panel.sortingOrder = 10;
        GameObject effect = AddChild(panel, "effect");
        effect.AddComponent<MeshRenderer>().sortingOrder = 2;
        effect.AddComponent<UIEffectOrderHandler>();
        UIEffectOrderHandler lone = new GameObject("lone").AddComponent<UIEffectOrderHandler>();

        // The renderer is expected at the panel order plus its own plus one: 10 + 2 + 1 = 13. The
        // handler with no panel above it turns itself off.
        EngineLoop.Step(0.02f);
        Assert.Equal(13, effect.GetComponent<Renderer>().sortingOrder);
        Assert.False(lone.enabled);
    }

    [Fact]
    public void RenderCoverDrawsJustAboveItsWidgetAndWarnsWithoutOne()
    {
        UIPanel panel = AddPanel();
        AddChild(panel, "back").AddComponent<UIWidget>().depth = 1;
        GameObject front = AddChild(panel, "front");
        front.AddComponent<UIWidget>().depth = 5;
        GameObject effect = AddChild(front.transform, "effect");
        Material material = new Material();
        effect.AddComponent<MeshRenderer>().sharedMaterial = material;
        effect.AddComponent<RenderCover>();
        GameObject lone = new GameObject("lone");
        lone.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        lone.AddComponent<RenderCover>();
        GameObject cover = AddChild(new GameObject("unpanelled").AddComponent<UIWidget>(), "cover");
        cover.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        cover.AddComponent<RenderCover>();

        // Only the effect under the depth-5 widget is checked for its queue. The lone cover should
        // log a warning but no error. So should the cover whose widget has no panel.
        string log = TestGame.CaptureLog(() => EngineLoop.Step(0.02f));
        Assert.Equal(3002, material.renderQueue);
        Assert.Contains("[Warning] Parents do not has UIWidget component.", log);
        Assert.DoesNotContain("[Error]", log);
    }

    static Camera AddCamera(string name, Vector3 position)
    {
        GameObject go = new GameObject(name);
        go.transform.position = position;
        return go.AddComponent<Camera>();
    }

    [Fact]
    public void FollowTargetPutsTheWidgetOverTheSceneTarget()
    {
        Camera scene = AddCamera("scene", new Vector3(0, 0, -10));
        // The scene camera is found by the MainCamera tag and sees layer 0. The UI camera sees
        // layer 5, the widget's layer.
        scene.gameObject.tag = "MainCamera";
        scene.cullingMask = 1;
        Camera ui = AddCamera("ui", Vector3.zero);
        ui.orthographic = true;
        ui.orthographicSize = 1;
        ui.cullingMask = 1 << 5;
        GameObject target = new GameObject("target");
        target.transform.position = new Vector3(1, 0, 0);
        GameObject widget = new GameObject("widget");
        widget.layer = 5;
        widget.AddComponent<UIFollowTarget>().SetTarget(target);
        // A second follower is given its cameras directly. Its camera sits straight in front of
        // the target, so it is expected at the origin.
        Camera side = AddCamera("side", new Vector3(1, 0, -10));
        side.cullingMask = 1;
        UIFollowTarget follower = new GameObject("follower").AddComponent<UIFollowTarget>();
        follower.SetTarget(target);
        follower.SetSceneCamera(side);
        follower.SetNguiCamera(ui);

        EngineLoop.Step(0.02f);
        // The target lies 1 unit to the side at 10 units depth. With a 30° half-angle it is 1 /
        // (10 × tan 30°) of the half-height off centre. On a UI camera of orthographic size 1 that
        // is about 0.173.
        float expected = (float)(0.1 / System.Math.Tan(System.Math.PI / 6));
        TestGame.AssertNear(new Vector3(expected, 0, 0), widget.transform.position);
        TestGame.AssertNear(Vector3.zero, follower.transform.position);
    }

    [Fact]
    public void ViewportTakesItsRectAndSizeFromTheCorners()
    {
        Camera source = AddCamera("source", Vector3.zero);
        source.orthographic = true;
        source.orthographicSize = 5.4f;
        UIViewport viewport = new GameObject("viewport").AddComponent<UIViewport>();
        viewport.sourceCamera = source;
        viewport.fullSize = 768;
        viewport.topLeft = new GameObject("topLeft").transform;
        viewport.topLeft.position = new Vector3(-4.8f, 2.7f, 0);
        viewport.bottomRight = new GameObject("bottomRight").transform;
        viewport.bottomRight.position = new Vector3(4.8f, -2.7f, 0);

        // For a 1920×1080 screen, size 5.4 spans 19.2 × 10.8 units. The corner at (-4.8, -2.7)
        // maps to (4.8 / 19.2, 2.7 / 10.8) = (0.25, 0.25). The 9.6 × 5.4 span gives a 0.5 × 0.5
        // rect. The size is expected to be half of fullSize, 768 / 2 = 384.
        EngineLoop.Step(0.02f);
        Camera cam = viewport.GetComponent<Camera>();
        Assert.Equal(0.25f, cam.rect.x, 4);
        Assert.Equal(0.25f, cam.rect.y, 4);
        Assert.Equal(0.5f, cam.rect.width, 4);
        Assert.Equal(0.5f, cam.rect.height, 4);
        Assert.Equal(384f, cam.orthographicSize, 2);
    }

    [Fact]
    public void SwitchStateShowsOnlyTheObjectsOfThatState()
    {
        UIMultiState multi = new GameObject("multi").AddComponent<UIMultiState>();
        multi.states = new List<UIObjState>();
        for (int i = 0; i < 3; i++)
        {
            UIObjState state = AddChild(multi, "state" + i).AddComponent<UIObjState>();
            state.state = i;
            multi.states.Add(state);
        }

        // Only the child whose state number matches should stay active.
        multi.SwitchState(1);
        Assert.False(multi.states[0].gameObject.activeSelf);
        Assert.True(multi.states[1].gameObject.activeSelf);
        Assert.False(multi.states[2].gameObject.activeSelf);
    }

    [Fact]
    public void ScreenSizesAndPixelRectAreClampedToTheSafeArea()
    {
        // The safe area is static screen state, and this test leaves it set.
        Screen.safeArea = new Rect(100, 0, 1720, 1000);
        Camera cam = AddCamera("cam", Vector3.zero);

        // Without the flag the full 1920×1080 screen is returned. With it the safe area's size and
        // offset are used.
        Assert.Equal(new Vector2(1920, 1080), ScreenUtils.ScreenSize());
        Assert.Equal(new Vector2(1720, 1000), ScreenUtils.ScreenSize(true));
        Assert.Equal(new Rect(0, 0, 1920, 1080), cam.PixelRect());
        Assert.Equal(new Rect(100, 0, 1720, 1000), cam.PixelRect(true));
    }

    [Fact]
    public void StringCacheGivesOneIdPerStringAndNeverReusesIds()
    {
        int id = StringCache.Add("hero");
        Assert.Equal(id, StringCache.Add("hero"));
        Assert.NotEqual(id, StringCache.Add("villain"));
        Assert.Equal("hero", StringCache.Get(id));

        // A removed id reads back as empty. Adding the same string again gives a new id, not the
        // old one.
        StringCache.Remove(id);
        Assert.Equal(string.Empty, StringCache.Get(id));
        Assert.NotEqual(id, StringCache.Add("hero"));
    }

    [Fact]
    public void CameraManagerOrbitsTheTargetAtDistance()
    {
        CameraManager manager = AddCamera("camera", Vector3.zero).gameObject.AddComponent<CameraManager>();
        manager.Target = new GameObject("target").transform;
        manager.Distance = 10;
        manager.RotateX = 45;
        manager.RotateY = 90;

        // Pitch 45° at distance 10 puts the camera 10 sin 45° ≈ 7.07 up. Yaw 90° puts the other
        // 7.07 on the negative x side of the target.
        EngineLoop.Step(0.02f);
        float side = (float)(10 * System.Math.Sin(System.Math.PI / 4));
        TestGame.AssertNear(new Vector3(-side, side, 0), manager.transform.position);
    }
}
