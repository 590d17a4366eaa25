/*
 * These tests start the title scene on a fresh engine and play clicks, keys and frame counts
 * through Play.Input. Camera position, fade colour, whether the news facade is showing and whether
 * the plates' colliders are on show where the menu is. The two helpers read the CameraGroup
 * position and the GIRLPlate collider, which is enabled only while character select is open. The
 * tests also check the handheld touch path and that input is ignored during the opening fade.
 */
using UnityEngine;
using Xunit;

/// <summary>Title screen and character select, through the title scene's builder.</summary>
public class TitleTests
{
	static Vector3 CameraPosition()
	{
		return Commands.Find("CameraGroup").transform.position;
	}

	static bool PlatesOn()
	{
		return Commands.Find("GIRLPlate").collider.enabled;
	}

	[Fact]
	public void TitleFadesInFromWhiteDriftsTowardStartPanAndShowsNewsAfterTwoSeconds()
	{
		Play.Start(Scenes.Title);
		Material fade = Commands.Find("FadePlane").renderer.material;
		Assert.Equal(1f, fade.color.a);
		// The distance is taken before any frame runs, so a smaller value later shows the camera
		// moving toward the origin.
		float before = Vector3.Distance(CameraPosition(), Vector3.zero);
		Play.Input("frames 60");
		Assert.Equal(0f, fade.color.a);
		Assert.Equal(Color.white.r, fade.color.r);
		Assert.True(Vector3.Distance(CameraPosition(), Vector3.zero) < before);
		// The news is still hidden after 60 frames but shows after 125.
		Assert.False(TelvelixGrowTool.Facade.Showing);
		Play.Input("frames 65");
		Assert.True(TelvelixGrowTool.Facade.Showing);
	}

	[Fact]
	public void PlayGoesToCharacterSelectAndHomeComesBack()
	{
		Play.Start(Scenes.Title);
		Play.Input("frames 40", "click PlayButton", "frames 150");
		Assert.True(PlatesOn());
		// Character select sits with the camera within 0.1 of (20, 0, 0).
		Assert.True(Vector3.Distance(CameraPosition(), new Vector3(20, 0, 0)) < 0.1f);
		Assert.False(TelvelixGrowTool.Facade.Showing);
		Play.Input("click HomeButton", "frames 125");
		Assert.False(PlatesOn());
		Assert.True(TelvelixGrowTool.Facade.Showing);
	}

	[Fact]
	public void MenuKeyGoesHomeFromCharacterSelectAndQuitsFromTheTitle()
	{
		Play.Start(Scenes.Title);
		// A Menu press in character select goes home without quitting; only a second press, made
		// on the title, asks to quit.
		Play.Input("frames 40", "click PlayButton", "frames 60", "key Menu");
		Assert.False(PlatesOn());
		Assert.False(EngineHost.QuitRequested);
		Play.Input("key Menu");
		Assert.True(EngineHost.QuitRequested);
	}

	[Fact]
	public void TappingAPlateLoadsTheKitchenWithThatCharacter()
	{
		Play.Start(Scenes.Title);
		Play.Input("frames 40", "click PlayButton", "frames 150", "click BOYPlate");
		// LoadingScene loads first with CharacterToLoad already set, and the kitchen follows three
		// frames later.
		Assert.True(Play.Printed("load: LoadingScene"));
		Assert.Equal(Character.BOY, CharacterLoader.CharacterToLoad);
		Play.Input("frames 3");
		Assert.True(Play.Printed("load: KitchenScene"));
	}

	[Fact]
	public void TouchesTapAsTheMouseDoes()
	{
		// The true argument makes the device handheld, so the click arrives as a touch.
		Play.Start(Scenes.Title, true);
		Play.Input("frames 40", "click PlayButton", "frames 150");
		Assert.True(PlatesOn());
		Play.Input("click MONSTERPlate");
		Assert.Equal(Character.MONSTER, CharacterLoader.CharacterToLoad);
	}

	[Fact]
	public void ButtonsIgnoreTapsWhileTheTitleFades()
	{
		Play.Start(Scenes.Title);
		// A click at frame 10 is dropped, while the same click at frame 40 works elsewhere.
		Play.Input("frames 10", "click PlayButton", "frames 150");
		Assert.False(PlatesOn());
	}

	[Fact]
	public void AGUIButtonFiresOnlyWhenReleasedOverIt()
	{
		Play.Start(Scenes.Title);
		Vector3 play = Camera.main.WorldToScreenPoint(Commands.Find("PlayButton").transform.position);
		Play.Input("frames 40");
		// The press starts over the button, and the release comes 300 pixels to the right.
		Commands.Mouse(play.x, play.y, "down");
		Commands.Mouse(play.x + 300, play.y, "move");
		Commands.Mouse(play.x + 300, play.y, "up");
		Play.Input("frames 150");
		Assert.False(PlatesOn());
		Play.Input("click PlayButton", "frames 5");
		Assert.True(PlatesOn());
	}
}
