using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class BootTests : GameTest
{
    [Fact]
    public void StartCreatesTheManagersAndRequestsTheMenuMode()
    {
        List<string> loaded = new List<string>();
        SceneManager.sceneLoaded += (scene, mode) => loaded.Add(scene.name + ":" + mode);

        GameObject boot = Boot.BuildEntryPoint();
        RunFrames(3);

        JalleTix game = Singleton<JalleTix>.Instance;
        Assert.NotNull(game.ProfileManager);
        Assert.NotNull(game.UIManager);
        Assert.IsType<RemoteInputManager>(game.InputManager);
        Assert.Same(boot.GetComponent<NetworkManager>(), game.NetworkManager);
        Assert.Equal("BKMenuGameMode", game.GameManager.GetCurrentGameModeName());
        Assert.Equal(new[] { "LoadingScreen:Single", "BKMenuGameMode:Additive" }, loaded);
        Assert.True(boot);
    }
}
