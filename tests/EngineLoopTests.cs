using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EngineLoopTests
{
    [Fact]
    public void AwakeRunsOnLoadWithTheFieldsTheBuilderSet()
    {
        Host.Reset();
        MenuScript script = null;
        Host.Register(0, () => {
            script = new GameObject("Menu").AddComponent<MenuScript>();
            script.WinUI = new GameObject("WinUI");
            script.LoseUI = new GameObject("LoseUI");
        });
        SceneManager.LoadScene(0);
        Assert.False(script.WinUI.activeSelf);
        Assert.False(script.LoseUI.activeSelf);
    }
}
