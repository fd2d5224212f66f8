/*
 * Marks its ring as placed when this trigger meets a collider tagged "R_Trigger", and records the
 * parent ring's name for RingController to find and remove.
 */
using UnityEngine;

public class RingTrigger : MonoBehaviour {
    public bool ringInto;
    public string thisRing;
	
	void start () {
        ringInto = false;


    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.tag == "R_Trigger")
        {
            ringInto = true;
            thisRing = transform.parent.name;
        }

    }

}
