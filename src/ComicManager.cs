/*
 * Runs a comic cutscene: it fades panels in one at a time, fades them out, then loads the next
 * scene through Controller. Start picks the start or end sequence from Type. The end sequence also
 * fades in a second list, ComicsTwo, after the first list fades out. The first Submit press
 * reveals the skip prompt, and a second press while the prompt shows skips straight to the scene
 * load.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public enum CutsceneType
{
    Start,
    End
}

public class ComicManager : MonoBehaviour
{
    public CutsceneType Type;
    public List<ComicPanel> Comics = new List<ComicPanel>();
    public List<ComicPanel> ComicsTwo = new List<ComicPanel>();

    [SerializeField]
    GameObject skipInstruction;

    void Start()
    {
        if(skipInstruction != null)
        {
            skipInstruction.SetActive(false);
        }

       if(Type == CutsceneType.Start)
       {
        StartCoroutine(StartComics());
       }
       else
       {
         StartCoroutine(StartComicsEnd());
       }
    }

    void Update()
    {
      if(Input.GetButtonDown("Submit"))
      {
        // With no skip prompt assigned, Submit does nothing and the cutscene plays to the end.
        if(skipInstruction != null) 
        {
          if(skipInstruction.activeInHierarchy)
          {
            // Stopping the coroutines keeps the sequence from starting a second scene load later,
            // and turning Update off keeps later presses from starting more.
            StopAllCoroutines();
            enabled = false;
            if(Type == CutsceneType.Start)
            {
                Controller.Instance.LoadSceneAsync(SceneType.Tutorial);
            }
            else
            {
                Controller.Instance.LoadSceneAsync(SceneType.MainMenu);
            }
          }
          else
          {
            skipInstruction.SetActive(true);
          }
        }
      }
    }

    IEnumerator StartComics()
    {
        // After a two-second pause, each panel starts fading only when the one before it reports
        // IsCompleted, so panels appear in list order.
        yield return new WaitForSeconds(2);
        for (int i = 0; i < Comics.Count; i++)
        {
            Comics[i].StartFade();

            while(!Comics[i].IsCompleted)
            {
                yield return null;
            }
        }
      
        yield return new WaitForSeconds(3);

       for (int i = 0; i < Comics.Count; i++)
        {
            Comics[i].StartFadeOut();
        }
      
        // Waits eight seconds, longer than ComicPanel's five-second fade-out, before loading the
        // tutorial.
        yield return new WaitForSeconds(8);

        enabled = false;
        Controller.Instance.LoadSceneAsync(SceneType.Tutorial);
       yield return null;
    }

     IEnumerator StartComicsEnd()
    {
        yield return new WaitForSeconds(2);
        for (int i = 0; i < Comics.Count; i++)
        {
            Comics[i].StartFade();

            while(!Comics[i].IsCompleted)
            {
                yield return null;
            }
        }
      
        yield return new WaitForSeconds(3);

       for (int i = 0; i < Comics.Count; i++)
        {
            Comics[i].StartFadeOut();
        }
      
        // Waits five seconds, the length of ComicPanel's fade-out, before the second panel list
        // begins.
        yield return new WaitForSeconds(5);

       for (int i = 0; i < ComicsTwo.Count; i++)
        {
            ComicPanel cp = ComicsTwo[i]; 
            cp.StartFade();

            while(!cp.IsCompleted)
            {
                yield return null;
            }
        }
      
        yield return new WaitForSeconds(5);

        enabled = false;
        Controller.Instance.LoadSceneAsync(SceneType.MainMenu);
       yield return null;
    }
}
