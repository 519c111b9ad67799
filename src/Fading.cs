/*
 * Makes a CanvasGroup pulse without end: alpha falls from 1 to 0 over Duration seconds, rises
 * back, and repeats. For example, with Duration 2, alpha half a second into a fade-out is 1.5/2 =
 * 0.75.
 */
using UnityEngine;

public class Fading : MonoBehaviour
{
    bool _fading = true;
    CanvasGroup _cg;
    public float Duration;

    float _timer;

    void Start()
    {
        _cg = GetComponent<CanvasGroup>();
        _timer = Duration;
    }

    void Update()
    {
       if(_fading)
       {
        _timer -= Time.deltaTime;
        _cg.alpha = _timer / Duration;
        if(_timer <= 0)
        {
          _fading = false;
          ResetTimer(0);
        }
       }
       else
       {
        _timer += Time.deltaTime;
        _cg.alpha = _timer / Duration;

        if(_timer >= Duration)
        {
          _fading = true;
          ResetTimer(Duration);
        }
       }
    }
    void ResetTimer(float time)
    {
        _timer = time;
    }
}
