/*
 * Checks that LuaSkillComponent keeps its keys and objects through OnBeforeSerialize and
 * OnAfterDeserialize, how it handles arrays of different lengths, and what an unsupported value
 * type does. xUnit builds a new instance per test, so the constructor clears the engine loop
 * before each one.
 */
using System;
using System.Collections.Generic;
using LuaFramework;
using UnityEngine;
using Xunit;

public class LuaSkillComponentTests
{
    public LuaSkillComponentTests()
    {
        EngineLoop.Clear();
    }

    static LuaSkillComponent RoundTrip(string[] keys, object[] objects)
    {
        LuaSkillComponent skill = new GameObject("skill").AddComponent<LuaSkillComponent>();
        skill.keys = keys;
        skill.objects = objects;
        for (int i = 0; i < 2; i++)
        {
            skill.OnBeforeSerialize();
            skill.keys = null;
            skill.objects = null;
            skill.OnAfterDeserialize();
        }
        return skill;
    }

    [Fact]
    public void KeysAndObjectsSurviveAndListsComeBackAsArrays()
    {
        LuaSkillComponent skill = RoundTrip(new string[] { "damage", "none", "targets", "slots" },
            new object[] { 12, null, new List<int> { 3, 4 }, new List<GameObject> { null } });

        Assert.Equal(new string[] { "damage", "targets", "slots" }, skill.keys);
        Assert.Equal(new object[] { null }, skill.GetObj("slots"));
        Assert.Equal(12, skill.GetObj("damage"));
        Assert.Equal(new object[] { 3, 4 }, skill.GetObj("targets"));
        Assert.Null(skill.GetObj("none"));
        // Index 1 is 'targets' because dropping 'none' shifted the later entries; index 3 is past
        // the three kept keys and gives null.
        Assert.Equal(new object[] { 3, 4 }, skill.GetObjByIndex(1));
        Assert.Null(skill.GetObjByIndex(3));
    }

    [Fact]
    public void MismatchedArraysKeepTheLastSaveAndAnUnknownTypeClearsIt()
    {
        LuaSkillComponent skill = new GameObject("skill").AddComponent<LuaSkillComponent>();
        skill.keys = new string[] { "range" };
        skill.objects = new object[] { 3.5f };
        skill.OnBeforeSerialize();

        skill.objects = new object[] { 1, 2 };
        // The mismatched call logs an error and leaves the earlier save in place, so deserializing
        // restores { 3.5f }.
        string log = TestGame.CaptureLog(skill.OnBeforeSerialize);
        Assert.Contains("[Error] objects_editor.Length != keys_editor.Length", log);
        skill.objects = null;
        skill.OnAfterDeserialize();
        Assert.Equal(new object[] { 3.5f }, skill.objects);

        skill.OnBeforeSerialize();
        skill.objects = new object[] { new DateTime(2020, 1, 1) };
        // The save just before held { 3.5f } again; the DateTime throws and leaves nothing saved,
        // so objects deserialize to null.
        Assert.Throws<Exception>(() => skill.OnBeforeSerialize());
        skill.objects = null;
        skill.OnAfterDeserialize();
        Assert.Null(skill.objects);
    }
}
