/*
 * Builds the title scene and wires it together. A camera group holds the main camera, two marker
 * transforms stand for the start pan and the character-select view, and there is one plate per
 * character, the play and home buttons and a fade plane. All of these are then handed to the
 * StartMenuTest on the Title object. Services and Music are shared with the kitchen builder, which
 * calls them with its own camera and tracks.
 */
using UnityEngine;

/// <summary>
/// Stands in for the title scene: camera group with the start-pan and character-select views,
/// three character plates, the play and home buttons, the fade plane and the scene's services.
/// </summary>
public static class TitleScene
{
	public static void Build()
	{
		GameObject cameraGroup = Art.Object("CameraGroup", null, new Vector3(0, 2, -4));
		GameObject cam = Art.Object("Main Camera", cameraGroup.transform, Vector3.zero);
		cam.tag = "MainCamera";
		Camera camera = cam.AddComponent<Camera>();
		Transform startPan = Art.Object("StartPan", null, Vector3.zero).transform;
		Transform characterSelect = Art.Object("CharacterSelect", null, new Vector3(20, 0, 0)).transform;

		// The array sets both the plate count and their left-to-right order.
		Character[] characters = { Character.GIRL, Character.BOY, Character.MONSTER };
		GameObject[] plates = new GameObject[characters.Length];
		for (int i = 0; i < characters.Length; i++)
		{
			// Plates sit in a row at x 17, 20 and 23 (for i 0, 1, 2), around the CharacterSelect
			// marker at x 20, and each is named after its enum value, such as GIRLPlate.
			plates[i] = Art.Quad(characters[i] + "Plate", null, new Vector3(17 + 3 * i, 0, 10), new Vector3(2, 2, 1), true);
			// CharacterPlate requires this button and hooks its release in its own Start.
			plates[i].AddComponent<STColliderButton>();
			plates[i].AddComponent<CharacterPlate>().Character = characters[i];
		}

		GameObject play = Art.Quad("PlayButton", cameraGroup.transform, new Vector3(0, -2, 8), new Vector3(2, 1, 1), true);
		PlayButton playButton = play.AddComponent<PlayButton>();
		GameObject home = Art.Quad("HomeButton", cameraGroup.transform, new Vector3(-4, 2.5f, 8), Vector3.one, true);
		Art.Quad("HomeIcon", home.transform, Vector3.zero, Vector3.one, false);
		CharacterSelectHomeButton homeButton = home.AddComponent<CharacterSelectHomeButton>();
		// The home and play buttons each get the other's transform and the same 0.5 second delay.
		homeButton.FadeRenderer = home.renderer;
		homeButton.ActivationDelay = 0.5f;
		homeButton.PlayButtonTransform = play.transform;
		playButton.HomeButtonTransform = home.transform;
		playButton.AcivationDelay = 0.5f;

		// As a child of the camera group, the plane stays one unit ahead of the camera wherever
		// the group moves.
		GameObject fadePlane = Art.Quad("FadePlane", cameraGroup.transform, new Vector3(0, 0, 1), new Vector3(3, 3, 1), false);
		GameObject title = Art.Object("Title", null, Vector3.zero);
		FadeQuad fade = title.AddComponent<FadeQuad>();
		fade.FadeTransforms = new Transform[] { fadePlane.transform };
		fade.LerpTime = 0.5f;
		fade.StartWhite = true;
		StartMenuTest menu = title.AddComponent<StartMenuTest>();
		menu.gameCameraGroup = cameraGroup;
		menu.startPanTransform = startPan;
		menu.characterSelecetTransform = characterSelect;
		menu.characterPlates = plates;
		menu.PlayButtonTransform = play.transform;
		menu.HomeButtonTransform = home.transform;
		menu.fadePlane = fadePlane;

		// SimplyTouch gets this camera as its MainCamera.
		Services(camera);
		Art.Sounds(Art.Object("Audio", null, Vector3.zero).AddComponent<SelectionAudioHub>());
		Music("TitleTheme");
	}

	/// <summary>Touch, hardware buttons and the audio player, in every scene with a menu.</summary>
	public static void Services(Camera camera)
	{
		GameObject services = Art.Object("Services", null, Vector3.zero);
		services.AddComponent<SimplyTouch>().MainCamera = camera;
		services.AddComponent<HardwareButtons>();
		services.AddComponent<SimplyAudio>();
	}

	public static void Music(params string[] tracks)
	{
		MusicPlayer music = Art.Object("Music", null, Vector3.zero).AddComponent<MusicPlayer>();
		music.Tracks = new AudioClip[tracks.Length];
		// Tracks keep the order of the names passed, one clip per name.
		for (int i = 0; i < tracks.Length; i++)
			music.Tracks[i] = Art.Clip(tracks[i], 30);
	}
}
