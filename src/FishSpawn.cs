/*
 * Instantiates the enemy prefab at a randomly chosen spawn point, first after spawnTime seconds
 * and then every 25 seconds.
 */
using UnityEngine;

public class FishSpawn : MonoBehaviour {
    public GameObject enemy;
    public Transform[] spawnPoints;
    public float spawnTime = 3f;

    void Start () {
        InvokeRepeating("Spawn",spawnTime,25);
    }
    void Spawn()
    {
      // The integer Random.Range excludes its upper bound, so the index stays within spawnPoints.
      int spawnPointIdx=Random.Range(0, spawnPoints.Length);
      Instantiate(enemy,spawnPoints[spawnPointIdx].position, spawnPoints[spawnPointIdx].rotation);
    }
}
