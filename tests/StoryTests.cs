using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StoryTests
{
	[Fact]
	public void StoryOpeningRunsInOrderAndActivatesTheTools()
	{
		Level level = Level.Build();
		Assert.Equal(new[] { "sound: intro", "sound: music" }, Play.Frames(100, "Vertical=1").Where(l => l.StartsWith("sound")));
		Assert.Equal(1, level.player.transform.position.y, 1);
		Assert.Equal(0, level.player.transform.position.x, 1);
		Assert.Empty(Play.Alive<EnemyRunnerBot>());
		Play.Frames(130);
		Assert.Single(Play.Alive<EnemyRunnerBot>());
		Assert.Single(Play.Alive<EnemyFixBot>());
		Assert.True(level.beacon.GetComponent<Renderer>().enabled);
		Assert.Single(Play.Alive<Rigidbody>(), body => body.name == "Crate(Clone)");
		Play.Frames(10, "Vertical=1");
		Assert.True(level.player.transform.position.x > 1);
	}
}
