/*
 * Checks start-up: the app-open event fires, the title state opens with the product catalogue
 * already loaded, and closing the first popup and tapping start reaches the landing screen with
 * the welcome tip.
 */
using Purchasing;
using UserInterface.States;
using UserInterface.System;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartLoadsCatalogueThenTitleThenLanding()
    {
        string output = Game.Output(() => { Game.Start(); Game.Do("wait 2"); });
        Assert.Contains("GA NewDesignEvent General:OpenedApp", output);
        Assert.IsType<TitleState>(StateMachine.State);
        Assert.IsType<PremiumCurrencyProduct>(ProductList.GetProduct("hb.diamond.50"));
        Assert.IsType<RestaurantThemeProduct>(ProductList.GetProduct("hb.r.thm.cn.t1"));
        Game.Do("tap Close", "tap TapStart", "wait 2");
        Assert.IsType<LandingState>(StateMachine.State);
        Assert.Contains("Popups/Ui_Tip_0(Clone)/Text: Welcome to your restaurant!", Game.Look());
    }
}
