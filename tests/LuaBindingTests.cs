/*
 * Checks how the Lua bindings treat engine objects, enums and a struct: equality and tostring for
 * components, enum members that read as C# values but reject assignment, and struct fields set in
 * Lua that carry converted values back to C#.
 */
using LuaInterface;
using Spine.Unity;
using UnityEngine;
using UnityEngine.Rendering;
using Xunit;
using Object = UnityEngine.Object;

public class LuaBindingTests
{
    [Fact]
    public void SlidersCompareAndPrintFromLua()
    {
        LuaState lua = TestGame.Start();
        UISlider a = new GameObject("a").AddComponent<UISlider>();
        UISlider b = new GameObject("b").AddComponent<UISlider>();
        lua.DoString("function Compare(x, y) return x == y, x == x, tostring(x) end");

        // Distinct sliders are unequal in Lua, a slider equals itself, and tostring matches the C#
        // ToString.
        object[] results = lua.GetFunction("Compare").LazyCall(a, b);
        Assert.Equal(false, results[0]);
        Assert.Equal(true, results[1]);
        Assert.Equal(a.ToString(), results[2]);

        lua.DoString("function Keep(x, y) keptA, keptB = x, y end");
        lua.GetFunction("Keep").LazyCall(a, b);
        // Once both objects are destroyed, Lua's == reports the two kept references as equal.
        Object.DestroyImmediate(a.gameObject);
        Object.DestroyImmediate(b.gameObject);
        Assert.Equal(true, TestGame.Eval("keptA == keptB"));
    }

    [Fact]
    public void TexCoordsTypeIsAReadOnlyEnumInLua()
    {
        TestGame.Start();
        Assert.Equal(UISprite.TexCoordsType.Special1, TestGame.Eval("UISprite.TexCoordsType.Special1"));
        Assert.Equal("Normal", TestGame.Eval("tostring(UISprite.TexCoordsType.Normal)"));
        Assert.Equal(true, TestGame.Eval("UISprite.TexCoordsType.IntToEnum(1) == UISprite.TexCoordsType.Special1"));
        // pcall returns false because assigning to an enum member raises a Lua error.
        Assert.Equal(false, TestGame.Eval("pcall(function() UISprite.TexCoordsType.Normal = 1 end)"));
    }

    [Fact]
    public void CameraEventIsAReadOnlyEnumInLua()
    {
        TestGame.Start();
        Assert.Equal(CameraEvent.AfterEverything, TestGame.Eval("UnityEngine.Rendering.CameraEvent.AfterEverything"));
        Assert.Equal(CameraEvent.AfterHaloAndLensFlares, TestGame.Eval("UnityEngine.Rendering.CameraEvent.IntToEnum(24)"));
        Assert.Equal(false, TestGame.Eval("UnityEngine.Rendering.CameraEvent.BeforeSkybox == UnityEngine.Rendering.CameraEvent.AfterSkybox"));
        Assert.Equal(false, TestGame.Eval("pcall(function() UnityEngine.Rendering.CameraEvent.AfterSkybox = 0 end)"));
    }

    [Fact]
    public void SubmeshInstructionFieldsAreWrittenBackInLua()
    {
        LuaState lua = TestGame.Start();
        Material material = new Material();
        // endSlot = 5.9 is stored as 5; the three pcalls try to write the read-only SlotCount, a
        // string into an int field and a number into the material field.
        lua.DoString("function Build(m) local s = Spine.Unity.SubmeshInstruction.New() " +
            "s.startSlot = 2 s.endSlot = 5.9 s.hasClipping = true s.material = m " +
            "return s, s.SlotCount, pcall(function() s.SlotCount = 1 end), pcall(function() s.startSlot = 'x' end), " +
            "pcall(function() s.material = 3 end), s:ToString() end");

        object[] results = lua.GetFunction("Build").LazyCall(material);
        SubmeshInstruction s = (SubmeshInstruction)results[0];
        Assert.Equal(2, s.startSlot);
        Assert.Equal(5, s.endSlot);
        Assert.True(s.hasClipping);
        Assert.Same(material, s.material);
        // SlotCount comes back as a Lua number, 3.0, which here equals endSlot 5 minus startSlot
        // 2.
        Assert.Equal(3.0, results[1]);
        Assert.Equal(false, results[2]);
        Assert.Equal(false, results[3]);
        Assert.Equal(false, results[4]);
        Assert.Equal(s.ToString(), results[5]);
    }
}
