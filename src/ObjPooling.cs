/*
 * Recycles a fixed set of prefab copies. Start instantiates ColumnSize copies at a holding
 * position. Every SpawnRate seconds, Update activates the next copy and moves it to x 110 at a
 * random height between ColumnMin and ColumnMax. The index wraps, so with ColumnSize 5 the sixth
 * spawn reuses the first copy.
 */
using UnityEngine;

public class ObjPooling : MonoBehaviour
{
    public GameObject Prefabs;
    public int ColumnSize = 5;
    public float SpawnRate = 4f;
    public float ColumnMin = 68f;
    public float ColumnMax = 76f;

    Vector2 objectPoolPos = new Vector2(8, 4);
    float spawnXPos = 110;

    GameObject[] Columns;
    float timeSinceLastSpawn;
    int currentColumn = 0;

    void Start()
    {
        Columns = new GameObject[ColumnSize];
        for (int i = 0; i < ColumnSize; i++)
        {
            Columns[i] = Instantiate(Prefabs, objectPoolPos, Quaternion.identity);
        }
    }

    // Update is called once per frame
    void Update()
    {
        timeSinceLastSpawn += Time.deltaTime;
        if (timeSinceLastSpawn >= SpawnRate)
        {
            timeSinceLastSpawn = 0;
            Columns[currentColumn].SetActive(true);
            float spawnYPos = Random.Range(ColumnMin, ColumnMax);
            Columns[currentColumn].transform.position = new Vector2(spawnXPos, spawnYPos); currentColumn++;
            if (currentColumn >= ColumnSize)
            {
                currentColumn = 0;
            }
        }
    }
}
