using UnityEngine;

public class fishMovement : MonoBehaviour
{
    public float speed = 5f;
    public float leftlimit= -85;
    public float rightlimit = 81;
    // Use this for initialization
    void Start()
    {

    }

   // Update is called once per frame
    void Update()
    {
        // The fish is destroyed once it leaves the band from -85 to 81 on x, and moves toward
        // negative x in its local space.
        if (transform.position.x > rightlimit) 
            Destroy(this.gameObject);
        if(transform.position.x < leftlimit )
            Destroy(this.gameObject);
        transform.Translate(-speed * Time.deltaTime,0,0);
    }
}
