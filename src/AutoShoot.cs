/*
 * Flips the shared ParameterManager.autoShoot flag on each call to Auto, so two calls restore it.
 */
using UnityEngine;

public class AutoShoot : MonoBehaviour
{
    public void Auto()
    {
        if (ParameterManager.autoShoot)
        {
            ParameterManager.autoShoot = false;
        }
        else
        {
            ParameterManager.autoShoot = true;
        }
    }
}
