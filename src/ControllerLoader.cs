/*
 * Creates the Controller from its prefab only if none exists yet, then destroys itself.
 */
using UnityEngine;

public class ControllerLoader : MonoBehaviour
{
    public Controller ControllerPrefab;

    void Start()
    {
        if(Controller.Instance == null)
        {
            Instantiate(ControllerPrefab);
        }
        
        Destroy(gameObject);
    }
}
