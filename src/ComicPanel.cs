/*
 * Fades a CanvasGroup in over four seconds and out over five, using coroutines that update alpha
 * each frame. IsCompleted becomes true when the fade-in reaches full alpha, and ComicManager polls
 * it to order the panels.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class ComicPanel : MonoBehaviour
{
    public bool IsCompleted;

    float _timeToFade = 4;
    CanvasGroup _cg;
    float _timer;

    void Start()
    {
        _cg = GetComponent<CanvasGroup>();
        _cg.alpha = 0;

        IsCompleted = false;
    }

    public void StartFade()
    {
        StartCoroutine(StartFadeIn());
    }

    public void StartFadeOut()
    {
        StartCoroutine(StartFadeOutE());
    }

    IEnumerator StartFadeIn()
    {
        while(_cg.alpha < 1)
        {
            _timer += Time.deltaTime;
            _cg.alpha = _timer / _timeToFade;

            yield return null;
        }

        IsCompleted = true;
        yield return null;
    }

    IEnumerator StartFadeOutE()
    {
        // Fade-out resets the timer to 5 and ignores the fade-in value, so alpha drops from 5/5 =
        // 1 to 0 over five seconds.
        _timer = 5;
        while(_cg.alpha > 0)
        {
            _timer -= Time.deltaTime;
            _cg.alpha = _timer / 5f;

            yield return null;
        }

        yield return null;
    }
}
