/*
 * Spawns mini-game boxes at random child points of this object while games is true, and speeds up
 * as it goes. Start copies each child into spawnPoint. Each spawn then picks a prefab by a
 * weighted roll and shortens the interval before the next one.
 */
using UnityEngine;

public class SpavnBox : MonoBehaviour
{
    public float spawnTime = 1.2f;

    [SerializeField]
    private GameObject[] spawnPoint = new GameObject[29];
    public GameObject[] prefabsBox;
    public bool games;

    [SerializeField]
    private float timerSpawn;
    private int randomBox;
    void Start()
    {
        int f = 0;
        foreach (Transform point in this.transform)
        {
            
            spawnPoint[f] = point.gameObject;
            f++;
        }

    }

    // Update is called once per frame
    void Update()
    {
        if(games)
        {
            timerSpawn += Time.deltaTime;
            if (timerSpawn > spawnTime)
            {
                // Roll 0..999: 0-200 (about 20%) spawns prefabsBox[0], 201-700 (50%) spawns
                // prefabsBox[1] and the remaining 30% spawns prefabsBox[2].
                randomBox = UnityEngine.Random.Range(0, 1000);
                if (randomBox <= 200)
                {
                    Instantiate(prefabsBox[0], spawnPoint[UnityEngine.Random.Range(0, spawnPoint.Length)].transform.position, Quaternion.identity, transform);
                    timerSpawn = 0;
                }
                else if (randomBox > 200 && randomBox <= 700)
                {
                    Instantiate(prefabsBox[1], spawnPoint[UnityEngine.Random.Range(0, spawnPoint.Length)].transform.position, Quaternion.identity, transform);
                    timerSpawn = 0;
                }
                else
                {
                    Instantiate(prefabsBox[2], spawnPoint[UnityEngine.Random.Range(0, spawnPoint.Length)].transform.position, Quaternion.identity, transform);
                    timerSpawn = 0;
                }

                // Each spawn cuts the interval by 0.008 s until it is no longer above 0.35.
                // Starting from 1.2 s, this takes about 107 spawns.
                if (spawnTime > 0.35)
                {
                    spawnTime -= 0.008f;
                }
            }
        }

    }
}
