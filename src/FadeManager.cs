/*
 * Fades the full-screen image from clear to black (fade out) or from black to clear (fade in)
 * over the given seconds of game time.
 */
using UnityEngine;
using UnityEngine.UI;

public class FadeManager : MonoBehaviour
{
    public Image fadeImage;

    bool fadeOut;
    float fadeTime;
    float fadeDuration;

    public void Fade(bool fadeOut, float seconds)
    {
        this.fadeOut = fadeOut;
        fadeDuration = seconds;
        fadeTime = 0;
    }

    void Update()
    {
        if (fadeDuration <= 0)
        {
            return;
        }
        fadeTime += Time.deltaTime;
        float t = Mathf.Clamp(fadeTime / fadeDuration, 0, 1);
        Color color = Color.black;
        color.a = fadeOut ? t : 1 - t;
        fadeImage.color = color;
    }
}
