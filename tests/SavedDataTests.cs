using System;
using System.IO;
using UnityEngine;
using Xunit;

public class SavedDataTests
{
    public class Level
    {
        public int number;
        public string[] bricks;
    }

    public SavedDataTests()
    {
        Host.Clear();
    }

    [Fact]
    public void SavedProgressKeepsOnlyBetterScoresStarsAndLevels()
    {
        Assert.True(GameSharePref.IsFirst);
        GameSharePref.SetFirst();
        Assert.False(GameSharePref.IsFirst);
        GameSharePref.SaveScore(2, 50);
        GameSharePref.SaveScore(2, 30);
        Assert.Equal(50, GameSharePref.GetScore(2));
        Assert.Equal(0, GameSharePref.GetScore(1));
        GameSharePref.SaveStar(1, 2);
        GameSharePref.SaveStar(1, 1);
        Assert.Equal(2, GameSharePref.GetStar(1));
        GameSharePref.SetMaxLevel(3);
        GameSharePref.SetMaxLevel(2);
        Assert.Equal(3, GameSharePref.GetMaxLevel());
        GameSharePref.SetCurrentLevel(2);
        GameSharePref.SetCurrentState(4);
        Assert.Equal(2, GameSharePref.GetCurrentLevel());
        Assert.Equal(4, GameSharePref.GetCurrentState());
    }

    [Fact]
    public void JsonHelpersReadResourcesAndStringsAndWriteJsonThatReadsBack()
    {
        Directory.CreateDirectory("Resources");
        File.WriteAllText("Resources/level1.json", "{\"number\":1,\"bricks\":[\"red\"]}");
        var level = JsonUtils.ParserDataFromTxtFile<Level>("level1");
        Assert.Equal(new[] { "red" }, level.bricks);
        Assert.Equal("{\"number\":1,\"bricks\":[\"red\"]}", JsonUtils.ParserContentDataToText("level1"));
        var copy = JsonUtils.ParserDataFromJsonString<Level>(JsonUtils.ExportDataString(level));
        Assert.Equal(1, copy.number);
        Assert.Equal(level.bricks, copy.bricks);
        Assert.Throws<NullReferenceException>(() => JsonUtils.ParserDataFromTxtFile<Level>("missing"));
    }
}
