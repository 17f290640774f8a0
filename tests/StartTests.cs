/*
 * From the menu, opening level 1 makes level1 active within 3 s and prints no error.
 */
using Xunit;

public class StartTests
{
    [Fact]
    public void TheExampleOpensLevel1FromTheMenu()
    {
        var game = new Session();
        var output = game.Run("call UIStartGame.MenuGame", "call UIStartGame.OpenLevel 1", "wait 3", "show");
        Assert.Contains("scene level1", output);
        Assert.DoesNotContain("Error", output);
    }
}
