// Stand-in for the NGUI plug-in: widgets (UIRect, UIWidget, UIBasicSprite, UISprite, UITexture, UILabel), which only hold their values.
using UnityEngine;

public class UIRect : MonoBehaviour
{
	float rectAlpha = 1f;

	/// <summary>Opacity from 0 to 1.</summary>
	public virtual float alpha
	{
		get { return rectAlpha; }
		set { rectAlpha = Mathf.Clamp01(value); }
	}
}

public class UIWidget : UIRect
{
	public enum AspectRatioSource { Free, BasedOnWidth, BasedOnHeight }

	public Color color = Color.white;
	int widgetWidth = 100;
	int widgetHeight = 100;
	AspectRatioSource aspectSource = AspectRatioSource.Free;
	float aspectRatio = 1f;

	/// <summary>The alpha of a widget is its color's alpha.</summary>
	public override float alpha
	{
		get { return color.a; }
		set { color.a = Mathf.Clamp01(value); }
	}

	public int width
	{
		get { return widgetWidth; }
		set
		{
			widgetWidth = value;
			if (aspectSource == AspectRatioSource.BasedOnWidth) widgetHeight = (int)System.Math.Round(value / aspectRatio);
		}
	}

	public int height
	{
		get { return widgetHeight; }
		set
		{
			widgetHeight = value;
			if (aspectSource == AspectRatioSource.BasedOnHeight) widgetWidth = (int)System.Math.Round(value * aspectRatio);
		}
	}

	/// <summary>Keeps the width to height ratio the widget has when this is set.</summary>
	public AspectRatioSource keepAspectRatio
	{
		get { return aspectSource; }
		set
		{
			aspectSource = value;
			if (widgetHeight != 0) aspectRatio = (float)widgetWidth / widgetHeight;
		}
	}

	public virtual Texture mainTexture
	{
		get { return null; }
		set { }
	}

	/// <summary>There is no art to measure: the size stays as it is.</summary>
	public void MakePixelPerfect() { }
}

public class UIBasicSprite : UIWidget
{
	float fill = 1f;

	/// <summary>How much of a filled sprite shows, from 0 to 1.</summary>
	public float fillAmount
	{
		get { return fill; }
		set { fill = Mathf.Clamp01(value); }
	}
}

public class UISprite : UIBasicSprite
{
	public string spriteName = "";
}

public class UITexture : UIBasicSprite
{
	Texture texture;
	public Shader shader;

	public override Texture mainTexture
	{
		get { return texture; }
		set { texture = value; }
	}
}

public class UILabel : UIWidget
{
	public string text = "";
}
