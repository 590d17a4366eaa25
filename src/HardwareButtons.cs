/*
 * Polls keys each frame and raises OnHardwareButtonClick with Back when Escape is released and
 * Options when Menu is released; with no subscribers nothing is raised.
 */
using UnityEngine;

public class HardwareButtons : SingleBehaviour<HardwareButtons>
{
  public enum HardwareButton
  {
    Back,
    Options
  }

  public delegate void HardwareButtonCallback(HardwareButton buttonType);
  public event HardwareButtonCallback OnHardwareButtonClick;

  void Update()
  {
    if (Input.GetKeyUp(KeyCode.Escape))
		{
			if (OnHardwareButtonClick != null)
				OnHardwareButtonClick(HardwareButton.Back);
		}
	
		if (Input.GetKeyUp(KeyCode.Menu))
		{
			if (OnHardwareButtonClick != null)
				OnHardwareButtonClick(HardwareButton.Options);
		}
  }
}
