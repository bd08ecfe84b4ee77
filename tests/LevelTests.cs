using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest
{
    [Fact]
    public void Smoke()
    {
        LevelScene.AfterMenu(server);
        var l = LevelScene.Play("Baby1");
        l.StartPlaying();
        Host.RunFor(1);
        Assert.Empty(Host.Exceptions);
    }
}
