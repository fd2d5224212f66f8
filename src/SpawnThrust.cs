/*
 * Replaces the bubble effect under this object. It destroys every existing child, then
 * instantiates BubblesPrefab as a child named "ThrustBubbles" on the requested side.
 */
using UnityEngine;

public class SpawnThrust : MonoBehaviour
{
    public GameObject BubblesPrefab;
   


    public void ThrustParticlesSpawn(string place)
    {
        
        foreach (Transform child in transform)
        {
            Destroy(child.gameObject);
        }

        Vector3 spawnPosition=new Vector3(0,0,0);
        Quaternion angle;
        // Any value other than "Right" takes the left placement, (-33, -30, 0) tilted to -70
        // degrees.
        if (place == "Right")
        {
            spawnPosition= new Vector3(33, -30, 0);
            angle = Quaternion.Euler(-110, 90, 0);
        }
        else
        {
            spawnPosition = new Vector3(-33, -30, 0);
            angle = Quaternion.Euler(-70, 90, 0);
        }
        GameObject newSpawn = Instantiate(BubblesPrefab, spawnPosition, angle);
        newSpawn.name = "ThrustBubbles";
        newSpawn.transform.parent = transform;
    }
}
