using UnityEngine;
using Xunit;

/// <summary>Title screen and character select, through the title scene's builder.</summary>
public class TitleTests
{
	static Vector3 CameraPosition()
	{
		return Commands.Find("CameraGroup").transform.position;
	}

	[Fact]
	public void TitleFadesInFromWhiteDriftsTowardStartPanAndShowsNewsAfterTwoSeconds()
	{
		Play.Start(Scenes.Title);
		Material fade = Commands.Find("FadePlane").renderer.material;
		Assert.Equal(1f, fade.color.a);
		float before = Vector3.Distance(CameraPosition(), Vector3.zero);
		Play.Input("frames 60");
		Assert.Equal(0f, fade.color.a);
		Assert.Equal(Color.white.r, fade.color.r);
		Assert.True(Vector3.Distance(CameraPosition(), Vector3.zero) < before);
		Assert.False(TelvelixGrowTool.Facade.Showing);
		Play.Input("frames 65");
		Assert.True(TelvelixGrowTool.Facade.Showing);
	}
}
