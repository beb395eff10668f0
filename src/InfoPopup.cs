using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message over the level, then fades it out.
/// </summary>
public class InfoPopup : MonoBehaviour
{
    public Text infoText;

    public void ShowMessage(string msg, float duration, float fadeTime)
    {
        StopAllCoroutines();
        StartCoroutine(Message(msg, duration, fadeTime));
    }

    /// <summary>
    /// Shows msg with the whole seconds left, e.g. "Go 3", "Go 2", "Go 1", "Go 0", then fades out.
    /// </summary>
    public void ShowCountdown(string msg, float duration, float fadeTime)
    {
        StopAllCoroutines();
        StartCoroutine(Countdown(msg, duration, fadeTime));
    }

    IEnumerator Message(string msg, float duration, float fadeTime)
    {
        Show(msg);
        yield return new WaitForSeconds(duration);
        yield return FadeOut(fadeTime);
    }

    IEnumerator Countdown(string msg, float duration, float fadeTime)
    {
        for (int left = (int)duration; left > 0; left--)
        {
            Show(msg + " " + left);
            yield return new WaitForSeconds(1);
        }
        Show(msg + " 0");
        yield return FadeOut(fadeTime);
    }

    void Show(string msg)
    {
        infoText.text = msg;
        infoText.color = new Color(infoText.color.r, infoText.color.g, infoText.color.b, 1);
        infoText.gameObject.SetActive(true);
    }

    IEnumerator FadeOut(float fadeTime)
    {
        for (float t = 0; t < fadeTime; t += Time.deltaTime)
        {
            infoText.color = new Color(infoText.color.r, infoText.color.g, infoText.color.b, 1 - t / fadeTime);
            yield return null;
        }
        infoText.gameObject.SetActive(false);
    }
}
