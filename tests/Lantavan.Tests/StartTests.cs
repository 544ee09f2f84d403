using UserInterface.States;
using UserInterface.System;
using Xunit;

public class StartTests
{
    [Fact]
    public void StartReachesTitleThenLandingWithCatalogue()
    {
        string output = Game.Output(() => { Game.Start(); Game.Do("wait 2"); });
        Assert.Contains("GA NewDesignEvent General:OpenedApp", output);
        Assert.IsType<TitleState>(StateMachine.State);
        Game.Do("tap TapStart", "wait 2");
        Assert.IsType<LandingState>(StateMachine.State);
    }
}
