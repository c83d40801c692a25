/*
 * Spins the object about its local Z axis by minus angle degrees each second.
 */
using UnityEngine;

public class ObjectRotate : MonoBehaviour {
    public float angle;
    void FixedUpdate()
    {
        this.transform.Rotate(Vector3.forward * -angle * Time.deltaTime);
    }
}
