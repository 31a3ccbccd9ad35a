/*
 * Drives a full-screen fade overlay through sprBG's alpha. Each public Start method cancels any
 * running fade, sets the starting alpha, activates the object and runs a coroutine that starts a
 * TweenAlpha, optionally after a delay. Fade-in goes from 1 to 0 and then deactivates the overlay;
 * fade-out goes from 0 to 1 and leaves it shown. OnDisable resets alpha to 0.
 */
using UnityEngine;
using System.Collections;

public class VFX_ScreenFade : MonoBehaviour {
    public UISprite sprBG;

    public void StartFadeIn(float duration) {
        // Stop All Coroutines
        StopAllCoroutines();

        sprBG.alpha = 1f;

        // Active Gameobject
        gameObject.SetActive(true);

        // FadeIn Coroutine
        StartCoroutine(FadeIn(duration));
    }

    public void StartFadeIn(float delay, float duration) {
        // Stop All Coroutines
        StopAllCoroutines();

        sprBG.alpha = 1f;

        // Active Gameobject
        gameObject.SetActive(true);

        // FadeIn Coroutine
        StartCoroutine(FadeIn(delay, duration));
    }

    public void StartFadeOut(float duration) {
        // Stop All Coroutines
        StopAllCoroutines();

        sprBG.alpha = 0f;

        // Active Gameobject
        gameObject.SetActive(true);

        // FadeOut Coroutine
        StartCoroutine(FadeOut(duration));
    }

    public void StartFadeOut(float delay, float duration) {
        // Stop All Coroutines
        StopAllCoroutines();

        sprBG.alpha = 0f;

        // Active Gameobject
        gameObject.SetActive(true);

        // FadeOut Coroutine
        StartCoroutine(FadeOut(delay, duration));
    }

    IEnumerator FadeOut(float duration) {
        sprBG.alpha = 0f;

        // The one-argument fade-out waits only until the end of the current frame before tweening.
        yield return new WaitForEndOfFrame();

        TweenAlpha.Begin(sprBG.gameObject, duration, 1f);
    }

    IEnumerator FadeOut(float delay, float duration) {
        sprBG.alpha = 0f;

        yield return new WaitForSeconds(delay);

        TweenAlpha.Begin(sprBG.gameObject, duration, 1f);
    }

    IEnumerator FadeIn(float duration) {
        sprBG.alpha = 1f;

        TweenAlpha.Begin(sprBG.gameObject, duration, 0f);

        // The object stays active for the tween's length before hiding, so with delay 0.5 and
        // duration 1 the overlay disappears about 1.5 seconds after the call.
        yield return new WaitForSeconds(duration);

        gameObject.SetActive(false);
    }

    IEnumerator FadeIn(float delay, float duration) {
        sprBG.alpha = 1f;

        yield return new WaitForSeconds(delay);

        TweenAlpha.Begin(sprBG.gameObject, duration, 0f);

        yield return new WaitForSeconds(duration);

        gameObject.SetActive(false);
    }

    /// <summary>
    /// Every deactivation, including the one that ends a fade-in, leaves alpha at 0.
    /// </summary>
    private void OnDisable() {
        sprBG.alpha = 0f;
    }
}
