/*
 * Makes the attached particle system emit 50 particles every frame.
 */
using UnityEngine;

public class BubbleController : MonoBehaviour {
    void Start () {
    }
    void Update () {

        gameObject.GetComponent<ParticleSystem>().Emit(50);

    }
}
