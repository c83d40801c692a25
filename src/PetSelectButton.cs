using UnityEngine;

/// <summary>
/// One pet in the formation's pet list: its picture and name, and the toggle SelectPet listens
/// to. The toggles share a group, so only one pet is on.
/// </summary>
public class PetSelectButton : MonoBehaviour
{
    public UITexture petImage;
    public UISprite sprite_PetName;

    public UIToggle toggle;

    public Collider petCollider;

    /// <summary>
    /// unlock 0 means not owned: the picture is drawn black and the collider is turned off so it
    /// cannot be picked.
    /// </summary>
    public void SetValue(string str, int unlock)
    {
        petImage.mainTexture = Resources.Load("Textures/PetImage/" + str) as Texture2D;
        sprite_PetName.spriteName = str + "Name";

        if (unlock == 0)
        {
            petImage.color = new Color(0, 0, 0);
            petCollider.enabled = false;
        }
    }
}
