/*
 * Each test here starts the kitchen with Play.Start, which resets the engine and clears
 * Play.Lines, then feeds commands and frame counts through Play.Input. It then checks printed
 * lines, the tool and GUI singletons and objects found by name. The tests cover the start of the
 * character view, the back button and Escape key returning to the title, and the back button from
 * a tool fading back to the character view.
 */
using UnityEngine;
using Xunit;

/// <summary>The kitchen's start and its way back to the title, through the kitchen scene's builder.</summary>
public class KitchenTests
{
	static int Count(string line)
	{
		// Only exact matches count, so a line printed twice gives 2.
		return Play.Lines.FindAll(l => l == line).Count;
	}

	[Fact]
	public void TheKitchenStartsTheCharacterViewThroughTheToolLoader()
	{
		Play.Start(Scenes.Kitchen);
		Play.Input("frames 3");
		Assert.True(Play.Printed("load additive: CharacterViewScene"));
		Assert.Equal(ToolType.CharacterView, SingleBehaviour<ToolRootController>.Instance.ToolType);
		Assert.NotNull(SingleBehaviour<CharacterViewController>.Instance);
	}

	[Fact]
	public void BackInTheCharacterViewFadesToWhiteAndOpensCharacterSelect()
	{
		Play.Start(Scenes.Kitchen);
		Play.Input("frames 5", "click BackButton", "click BackButton");
		Assert.Equal(1, Count("audio play: BackButton on Effect"));
		// The title is not loaded at once; it loads only after the 40 frames of the fade.
		Assert.False(Play.Printed("load: TitleScene"));
		Play.Input("frames 40");
		Assert.True(Play.Printed("load: TitleScene"));
		Play.Input("frames 2");
		// GIRLPlate's collider being enabled shows that character select is open.
		Assert.True(Commands.Find("GIRLPlate").collider.enabled);
		Assert.False(StartMenuTest.GoDirectlyToChracterScene);
	}

	[Fact]
	public void TheHardwareBackKeyDoesAsTheBackButton()
	{
		Play.Start(Scenes.Kitchen);
		Play.Input("frames 5", "key Escape", "frames 40");
		Assert.True(Play.Printed("load: TitleScene"));
	}

	[Fact]
	public void BackInAToolFadesThroughBlackToTheCharacterView()
	{
		Play.Start(Scenes.Kitchen);
		Material fade = Commands.Find("FadePlane").renderer.material;
		Color faded = Color.clear;
		SingleBehaviour<GUIController>.Instance.FadedToBlackDelegate += () => faded = fade.color;
		Play.Input("frames 5", "tool FryingPan", "frames 5", "click BackButton", "frames 30");
		Assert.Equal(Color.black, faded);
		Assert.Equal(ToolType.CharacterView, SingleBehaviour<ToolRootController>.Instance.ToolType);
		Play.Input("frames 30");
		// 30 more frames bring the plane's alpha back to zero.
		Assert.Equal(0f, fade.color.a);
	}
}
