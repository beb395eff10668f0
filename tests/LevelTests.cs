using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void AHuntIsWonByAShotToTheHead()
    {
        Level(0);
        Assert.False(Shown("cutScenePanel"));
        Assert.Equal("0min:59sec", Text("timeText"));
        Assert.Contains("Sound HeadShot", Printed("click Head.Damage 50"));
        Do("wait 3.1");
        Assert.True(Shown("winPanel"));
        Assert.Equal("Reward +100 Cash", Text("winReward"));
        Assert.Equal(200, PlayerPrefs.GetInt("Currency"));
        Assert.Equal(1, PlayerPrefs.GetInt("Forest1"));
        Assert.True(Scenes.levelData.subLevelData[0].subLevelUnlocked[1]);
    }

    [Fact]
    public void AHuntIsLostWhenTheTimeRunsOut()
    {
        Level(0);
        Do("wait 62");
        Assert.Equal("0min:0sec", Text("timeText"));
        Assert.True(Shown("losePanel"));
        Assert.False(Shown("winPanel"));
    }
}
