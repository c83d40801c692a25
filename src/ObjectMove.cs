/*
 * Moves the object left along its own axes at speed units per second, using the fixed step.
 */
using UnityEngine;

public class ObjectMove : MonoBehaviour
{
    public float speed;
    private void FixedUpdate()
    {
        this.transform.Translate(Vector3.left * speed * Time.deltaTime);
    }
}
