using UnityEngine;

/// <summary>
/// One house in the formation's house list: its picture and name, and the toggle SelectHouse
/// listens to. The toggles share a group, so only one house is on.
/// </summary>
public class HouseSelectButton : MonoBehaviour
{
    public UITexture houseImage;
    public UISprite sprite_HouseName;

    public UIToggle toggle;

    public Collider houseCollider;

    /// <summary>
    /// unlock 0 means not owned: the picture is drawn black and the collider is turned off so it
    /// cannot be picked.
    /// </summary>
    public void SetValue(string str, int unlock)
    {
        houseImage.mainTexture = Resources.Load("Textures/HouseImage/" + str) as Texture2D;
        sprite_HouseName.spriteName = str + "Name";

        if (unlock == 0)
        {
            houseImage.color = new Color(0, 0, 0);
            houseCollider.enabled = false;
        }
    }
}
