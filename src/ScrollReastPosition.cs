/*
 * Resets the scroll view's position each time this object is enabled, after a short wait rather
 * than immediately.
 */
using UnityEngine;
using System.Collections;

public class ScrollReastPosition : MonoBehaviour {
    public UIScrollView scroll;

    void OnEnable() {
        StartCoroutine(Reast());
    }

    IEnumerator Reast() {
        // The wait moves the reset to a later frame than the enabling.
        yield return new WaitForSeconds(0.001f);
        scroll.ResetPosition();
    }
}
