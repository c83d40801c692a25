/*
 * Sets up one super combo button: it loads the SC_ image and the Name sprite, and for unlock 0
 * darkens the image and disables the collider so it can't be clicked.
 */
using UnityEngine;

public class SuperComboSelectButton : MonoBehaviour
{
    public string superComboName;
    public UITexture superComboImage;
    public UISprite sprite_SuperComboNmae;

    public UIToggle toggle;

    public Collider superComboCollider;


    public void SetValue(string str,int unlock)
    {
        superComboImage.mainTexture = Resources.Load("Textures/SuperCombo/SC_" + str) as Texture2D;
        sprite_SuperComboNmae.spriteName = str + "Name";
        sprite_SuperComboNmae.MakePixelPerfect();
        // Native size first, then a fixed height of 28 with width scaled to keep the sprite's
        // ratio.
        sprite_SuperComboNmae.keepAspectRatio = UIWidget.AspectRatioSource.BasedOnHeight;
        sprite_SuperComboNmae.height = 28;

        if (unlock == 0)
        {
            ToGary(superComboImage);
            superComboCollider.enabled = false;
        }
    }

    void ToGary(UITexture texture)
    {
        Shader shader = Shader.Find("Sprites/Default");
        texture.color = new Color(0, 0, 0);

        texture.shader = shader;
        // The off-and-on cycle runs the widget's OnDisable and OnEnable after the shader change.
        texture.enabled = false;
        texture.enabled = true;
    }
}
