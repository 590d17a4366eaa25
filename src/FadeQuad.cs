/*
 * Fades full-screen quads by setting the color of their materials, between black or white and the
 * transparent form of the same color. Awake gathers the materials and can apply a starting color,
 * and each public Fade method starts FadeRoutine, which blends over LerpTime seconds and raises an
 * event when done. isFadeing reports whether a fade is in progress.
 */
using System.Collections;
using UnityEngine;

public class FadeQuad : MonoBehaviour
{
    public Transform[] FadeTransforms;
    private Material[] fadeMaterials;
    public float LerpTime;
    private Color black;
    private Color clearBlack;
    public bool StartBlack;
    private Color clearWhite;
    public bool StartWhite;
    private bool fadeing;


	public delegate void FadeQuadDelegate();
	public event FadeQuadDelegate FadedToBlack;
	public event FadeQuadDelegate FadedToClear;
	public event FadeQuadDelegate FadedToWhite;
	
	private void Awake()
	{
		
		fadeMaterials = new Material[FadeTransforms.Length];
		for (int i = 0; i < FadeTransforms.Length; i++)
		{
			Transform trans = FadeTransforms[i];
			fadeMaterials[i] = new Material(trans.renderer.material.shader);
			// The renderer's own material instance is stored, so later color writes change what
			// that quad draws.
			fadeMaterials[i] = trans.renderer.material;
		}

		// The clear colors keep their RGB and only drop alpha to zero, so a fade changes opacity,
		// not hue.
		clearBlack = Color.black;
        clearBlack.a = 0;
		clearWhite = Color.white;
		clearWhite.a = 0;
		
		black = Color.black;
        // If both flags are set, black wins.
        if(StartBlack)
            SetColor(black);
        else if(StartWhite)
            SetColor(Color.white);
    }
	
    private void SetColor(Color color)
	{
		foreach (Material material in fadeMaterials)
		{
			material.color = color;
		}
	}
	
	public void FadeToBlack()
	{
		StartCoroutine(FadeRoutine(clearBlack, black, FadedToBlack));
    }

    public void FadeToClear()
	{
		StartCoroutine(FadeRoutine(black, clearBlack, FadedToClear));
	}
	
	public void FadeToClearFromWhite()
	{
		// Also raises FadedToClear, the same event as FadeToClear.
		StartCoroutine(FadeRoutine(Color.white, clearWhite, FadedToClear));
	}
	
	public void FadeToWhite()
	{
		StartCoroutine(FadeRoutine(clearWhite, Color.white, FadedToWhite));
	}

    private IEnumerator FadeRoutine(Color startColor, Color endColor, FadeQuadDelegate endDelegate)
    {
        fadeing = true;
        float currentLerpValue = 0;
        while (currentLerpValue < 1.0f)
        {
            // The step is deltaTime divided by LerpTime, for example 2 seconds at 60 fps gives
            // about 0.0083 per frame, roughly 120 frames; Color.Lerp clamps t, so the last frame
            // lands exactly on endColor.
            currentLerpValue += (1 / LerpTime) * Time.deltaTime;
            foreach (Material fadeMaterial in fadeMaterials)
            {
                fadeMaterial.color = Color.Lerp(startColor, endColor, currentLerpValue);
            }
            yield return null;
        }
        // The flag clears before the event is raised, so handlers already see the fade as
        // finished.
        fadeing = false;
        if (endDelegate != null)
        {
            endDelegate();
        }
    }

    internal bool isFadeing()
    {
        return fadeing;
    }
}
