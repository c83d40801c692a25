/*
 * On each frame the left mouse button goes down, spawns the "Pingmudianji" effect from the pool at
 * the pointer's world position.
 */
using UnityEngine;

public class ScreenClickEffect : MonoBehaviour {
    public PathologicalGames.SpawnPool pool;
    public Camera _Camera;
    Vector3 pos;
    void Update()
    {
        if (Input.GetMouseButtonDown(0)) {
            pos = _Camera.ScreenToWorldPoint(Input.mousePosition);
            // The converted point lies at the camera's own depth, so z is reset to put the effect
            // on the z = 0 plane.
            pos.z = 0;
            pool.Spawn("Pingmudianji", pos, Quaternion.identity);
        }
    }
}
