/*
 * Keeps a reusable set of AudioSource objects, instantiated from a prefab under this object, so
 * one-shot sounds can overlap. Start creates seven inactive sources. GetPooledObject activates and
 * returns the first inactive one, or creates a new one because Start sets canGrow. Each LateUpdate
 * deactivates sources that have stopped playing, which returns them to the pool, and StopAll sends
 * every source back at once.
 */
using System.Collections.Generic;
using UnityEngine;

public class Audiopooling : MonoBehaviour
{
    private static Audiopooling instance;
    public static Audiopooling Instance => instance;

    public GameObject AudioSourcePrefab;
    
    readonly int poolAmount = 7;
    
    bool canGrow;

    List<AudioSource> thePool = new List<AudioSource>();

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        instance = null;
    }

    void Start()
    {
        canGrow = true;

        for (int i = 0; i < poolAmount; i++)
        {
            CreatePoolObject();
        }
    }
    
    void LateUpdate()
    {
        foreach (AudioSource source in thePool)
        {
            if(!source.isPlaying)
            {
                source.Stop();
                source.gameObject.SetActive(false);
            }
        }
    }

    public void StopAll()
    {
        foreach(AudioSource source in thePool)
        {
                source.Stop();
               source.gameObject.SetActive(false); 
        }
    }

    public AudioSource GetPooledObject()
    {
        for (int i = 0; i < thePool.Count; i++)
        {
            // An inactive object marks a free source, and LateUpdate sets that state once playback
            // ends.
            if (!thePool[i].gameObject.activeInHierarchy)
            {
                thePool[i].gameObject.SetActive(true);
               return thePool[i];
            }
        }

       if(canGrow)
       {
        AudioSource source = CreatePoolObject();
         source.gameObject.SetActive(true);
         return source;
       }
       return null;
    }
    
    AudioSource CreatePoolObject()
    {
        AudioSource toAdd = Instantiate(AudioSourcePrefab,transform).GetComponent<AudioSource>();
        toAdd.gameObject.SetActive(false);

        thePool.Add(toAdd);

        return toAdd;
    }
}
