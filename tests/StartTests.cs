using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void TheStartReachesTheHomeScreenWithTheSingletonsAlive()
    {
        StartGame();
        Assert.NotNull(AudioManager.Instance);
        Assert.NotNull(AdManager.Instance);
        Assert.NotNull(DreamloSocialPlatform.Instance);
        Assert.NotNull(Game.Instance);
        Assert.NotNull(BTGameDelegate.Instance);
        Assert.True(GameObject.Find("HomePanel").activeInHierarchy);
        Assert.Empty(Engine.Errors);
    }
}
