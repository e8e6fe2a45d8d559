/*
 * Checks that a first launch shows the Intro and then the first level, while a second launch opens
 * the main menu.
 */
using Xunit;

public class StartTests : GameTest
{
    [Fact]
    public void FirstLaunchPlaysTheFirstLevelAndLaterLaunchesOpenTheMainMenu()
    {
        Launch();
        Wait(2.1f);
        Assert.Equal("Intro", Scene);
        Wait(0.3f);
        Assert.Equal("World0Level0", Scene);

        Launch();
        Wait(2.1f);
        Assert.Equal("MainMenu", Scene);
    }
}
