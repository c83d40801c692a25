/*
 * Shows ParameterManager's gold and ring counts in two labels, set in Awake and refreshed every
 * LateUpdate so changes made earlier in the frame appear.
 */
using UnityEngine;

/// <summary>
/// 金币监听器
/// </summary>
public class GoldListener : MonoBehaviour
{
    public UILabel gold;
    public UILabel ring;
    private void Awake()
    {
        gold.text = ParameterManager.gold.ToString();
        ring.text = ParameterManager.ring.ToString();
    }

    private void LateUpdate()
    {
        gold.text = ParameterManager.gold.ToString();
        ring.text = ParameterManager.ring.ToString();
    }
}
