/*
 * Controls the start menu scene as a singleton. Play and home releases switch the camera group
 * between the pan anchor and the character-select anchor, and turn on or off the colliders on the
 * character plates. The enabled state of those colliders also serves as the flag
 * OnHardwareButtonClicked uses to tell which screen is showing. Other duties are starting the
 * scene with a fade from white, showing the news GUI after a delay or hiding it, forwarding fade
 * requests, loading the loading scene for a chosen character, and mapping the hardware Options
 * button to back or quit.
 */
using System.Collections;
using UnityEngine;

public class StartMenuTest : SingleBehaviour<StartMenuTest>
{
	public GameObject gameCameraGroup;
	public Transform startPanTransform;
	public Transform characterSelecetTransform;
	public GameObject[] characterPlates;
	public Transform PlayButtonTransform;
	public Transform HomeButtonTransform;
	public GameObject fadePlane;
	private FadeQuad fadeQuad;
	private PlayButton playButton;
	private CharacterSelectHomeButton homeButton;
	private Character character;
	private Coroutine showNewsCoroutine;
    /// <summary>
    /// A static flag, so a value set before this scene loads is read once in Start and then
    /// cleared.
    /// </summary>
    public static bool GoDirectlyToChracterScene = false;

    public float panSpeed = 0.3f;

	private bool cameraFollowPanTransform = true;

	/// <summary>
	/// The camera starts with a slow drift to the pan anchor; the first play press raises this to 3
	/// and it is never lowered, so later returns are fast.
	/// </summary>
	private float lerpPanSpeed = 0.4f;

	private void Start()
	{
		SingleBehaviour<SimplyTouch>.Instance.MainCamera = Camera.main;

        // Plates cannot be picked until play has been pressed.
        UpdatePlateColliders(false);
		
		playButton = PlayButtonTransform.GetComponent<PlayButton>();
		playButton.OnPlayButtonRelease += OnPlayButtonRelease;

		homeButton = HomeButtonTransform.GetComponent<CharacterSelectHomeButton>();
		homeButton.OnHomeButtonReleased += OnHomeButtonReleased;
		
		fadePlane.SetActive(true);
		fadeQuad = GetComponent<FadeQuad>();
        fadeQuad.FadeToClearFromWhite();

        // Reproduces a play press, then hides the play button at once and starts the home button's
        // delayed activation.
        if (GoDirectlyToChracterScene)
        {
            OnPlayButtonRelease();
            playButton.Hide();
            homeButton.Show();
            GoDirectlyToChracterScene = false;
        }
        else
        {
            ShowTelvelixNews();
        }

        InitListeners();

	}
	
	private void ShowTelvelixNews()
	{
        // The handle is kept so HideTelvelixNews can cancel a show that is still waiting.
        showNewsCoroutine = StartCoroutine(ShowTelvelixNewsCO());
	}

    private IEnumerator ShowTelvelixNewsCO()
    {
        // The news GUI appears two seconds after the pan screen is shown.
        yield return new WaitForSeconds(2f);
        TelvelixGrowTool.Facade.ShowGUI(true);
    }

    private void HideTelvelixNews()
    {
        // The pending show is cancelled if one was started, and the GUI is hidden either way.
        if (showNewsCoroutine != null)
        {
            StopCoroutine(showNewsCoroutine);
        }
        TelvelixGrowTool.Facade.HideGUI(true);
    }

    private void OnDestroy()
    {
        if (playButton != null)
        {
            playButton.OnPlayButtonRelease -= OnPlayButtonRelease;
        }

        if (homeButton != null)
        {
            homeButton.OnHomeButtonReleased -= OnHomeButtonReleased;
        }

        DestroyListeners();
    }

    private void Update()
	{
		if (cameraFollowPanTransform)
		{
            // Each frame moves a fraction equal to deltaTime times the speed, for example about
            // 0.7 percent at 60 fps with 0.4, so the camera eases in rather than reaching the
            // anchor on a fixed schedule.
            gameCameraGroup.transform.position = Vector3.Lerp(gameCameraGroup.transform.position, startPanTransform.transform.position, Time.deltaTime  * lerpPanSpeed);
            gameCameraGroup.transform.rotation = Quaternion.Lerp(gameCameraGroup.transform.rotation, startPanTransform.transform.rotation, Time.deltaTime * lerpPanSpeed);
		}
		else
		{
            gameCameraGroup.transform.position = Vector3.Lerp(gameCameraGroup.transform.position, characterSelecetTransform.transform.position, Time.deltaTime * 3f);
            gameCameraGroup.transform.rotation = Quaternion.Lerp(gameCameraGroup.transform.rotation, characterSelecetTransform.transform.rotation, Time.deltaTime * 3f);
		}
	}
	
	private void OnPlayButtonRelease()
	{
		cameraFollowPanTransform = false;

        UpdatePlateColliders(true);
		
		lerpPanSpeed=3;
		HideTelvelixNews();
	}

    private void OnHomeButtonReleased()
    {
        cameraFollowPanTransform = true;

        UpdatePlateColliders(false);
		ShowTelvelixNews();
	}

	private void UpdatePlateColliders(bool colliderStatus)
	{
        foreach (GameObject plate in characterPlates)
		{
			plate.collider.enabled = colliderStatus;
		}
	}
	
	public void FadeToBlack()
	{
		fadeQuad.FadeToBlack();
	}
	
	public void FadeToWhite()
	{
		fadeQuad.FadeToWhite();
	}
	
	/// <summary>
	/// Hides the news GUI, loads the loading scene and stores the chosen character in a static
	/// field for the next scene to read.
	/// </summary>
	public void LoadNewScene(Character character)
	{
		HideTelvelixNews();
		Application.LoadLevel("LoadingScene");
		CharacterLoader.CharacterToLoad = character;
		
	}

    internal bool IsFadeing()
    {
        return fadeQuad.isFadeing();
    }


    public void OnHardwareButtonClicked(HardwareButtons.HardwareButton button)
    {
        if (button == HardwareButtons.HardwareButton.Options)
        {
            // Enabled plate colliders mean character select is showing; there Options acts like
            // the home button, and anywhere else it quits the application.
            bool isInCharacterSelect = characterPlates[0] != null && characterPlates[0].collider.enabled;
            Debug.Log(string.Format("OnHardwareButtonClicked: isInCharacterSelect{0}", isInCharacterSelect));
            if (isInCharacterSelect)
            {
                if (homeButton != null)
                {
                    homeButton.triggerOnRelease();
                }
            }
            else
            {
                Application.Quit();
            }
        }    
    }

    private void DestroyListeners()
    {
        // The hardware listener is added only if a HardwareButtons instance exists, and the same
        // check guards its removal.
        if (SingleBehaviour<HardwareButtons>.Instance != null)
        {
            SingleBehaviour<HardwareButtons>.Instance.OnHardwareButtonClick -= OnHardwareButtonClicked;
        }     
    }

    private void InitListeners()
    {
        if (SingleBehaviour<HardwareButtons>.Instance != null)
        {
            SingleBehaviour<HardwareButtons>.Instance.OnHardwareButtonClick += OnHardwareButtonClicked;
        }       
    }
}
