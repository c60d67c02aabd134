/*
 * Shows a white splash image at full opacity, then fades it out a little each frame until it is
 * hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class BloodSplash : MonoBehaviour
{

    public Image splashImage;

    public float splashFadeSpeed = 1f;

    float t;

    public void ShowSplash()
    {
        splashImage.color = Color.white;
        splashImage.enabled = true;

        t = 0;
        enabled = true;
    }

    void Update()
    {
        // t climbs from 0, so at speed 2 the alpha reaches zero after half a second.
        t += Time.deltaTime * splashFadeSpeed;
        Color c = new Color(1f, 1f, 1f, Mathf.Lerp(1f, 0f, t));
        splashImage.color = c;

        if(t >= 1f)
        {
            enabled = false;
            splashImage.enabled = false;
        }
    }

}
