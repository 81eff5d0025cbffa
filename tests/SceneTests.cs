/*
 * Runs each scene for 12 seconds, with the race in both single and multiplayer, and expects no
 * exception text in the output.
 */
using Xunit;

public class SceneTests
{
	[Theory]
	[InlineData("mainMenu", 0)]
	[InlineData("garage", 1)]
	[InlineData("map", 0)]
	[InlineData("race", 0)]
	[InlineData("race", 1)]
	public void EachSceneRunsWithoutAnException(string scene, int multiplayer)
	{
		Host host = Play.Start(scene, ("isMultiplayer", multiplayer));
		Assert.DoesNotContain("Exception", host.Run("wait 12"));
	}
}
