using UnityEngine;
using Xunit;
using static Harness;

// J1-J7: splash, menu, mode and level select, free-kill clock, loading screen, store.
public class MenuTests
{
    [Fact]
    public void J1_SplashFadesAndAnyTouchOpensTheMenu()
    {
        Boot("Splash");
        Run("wait 1");
        float faded = Get<UnityEngine.UI.Text>("TapToContinue").color.a;
        Assert.InRange(faded, 0f, 0.99f);
        string shown = Run("tap 100 100", "show");
        Assert.Contains("scene 1 MainMenu", shown);
        Assert.Contains("sounds: Click", shown);
    }
}
