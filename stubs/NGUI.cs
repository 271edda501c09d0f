// Stand-in for NGUI, the UI library that draws the app's menus and screens: widgets that hold the
// state the app's scripts read and write (sizes, colours, sprite names, texts, inputs) and draw
// nothing. A stand-in written from the app's callers, not the library's code. Clicks reach the
// scripts as the Unity message OnClick, sent by the host; a UIButton passes it on to the methods
// that the scene names in its onClick.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>A drawn rectangle: size in pixels, colour, and an optional fixed aspect ratio.</summary>
public class UIWidget : MonoBehaviour
{
	public int height = 100;
	public Color color = Color.white;

	int widthValue = 100;
	float aspectRatioValue;

	/// <summary>Width in pixels; with a fixed aspect ratio, setting it also sets the height.</summary>
	public int width
	{
		get { return widthValue; }
		set
		{
			widthValue = value;
			ApplyAspectRatio();
		}
	}

	/// <summary>0 leaves the height free; above 0, the height follows the width (height = width / ratio).</summary>
	public float aspectRatio
	{
		get { return aspectRatioValue; }
		set
		{
			aspectRatioValue = value;
			ApplyAspectRatio();
		}
	}

	/// <summary>The colour's alpha.</summary>
	public float alpha
	{
		get { return color.a; }
		set { color.a = value; }
	}

	void ApplyAspectRatio()
	{
		if (aspectRatioValue > 0f)
			height = (int)Math.Round(widthValue / aspectRatioValue);
	}
}

/// <summary>A widget that shows a sprite of an atlas by name, optionally partly filled.</summary>
public class UISprite : UIWidget
{
	public string spriteName;

	float fillAmountValue = 1f;

	/// <summary>How much of the sprite is drawn, kept within 0..1.</summary>
	public float fillAmount
	{
		get { return fillAmountValue; }
		set { fillAmountValue = value < 0f ? 0f : (value > 1f ? 1f : value); }
	}
}

/// <summary>A widget that shows a text.</summary>
public class UILabel : UIWidget
{
	public string text = string.Empty;
	public int fontSize = 16;
}

/// <summary>A widget that shows a texture.</summary>
public class UITexture : UIWidget
{
	public Texture mainTexture;
}

/// <summary>A scrolled area: moving it moves its object.</summary>
public class UIScrollView : MonoBehaviour
{
	/// <summary>Moves the view's content by the given offset (its transform's local position).</summary>
	public void MoveRelative(Vector3 relative)
	{
		transform.localPosition = transform.localPosition + relative;
	}
}

/// <summary>Lays its children out in cells of a fixed size.</summary>
public class UIGrid : MonoBehaviour
{
	public float cellWidth = 200f;
	public float cellHeight = 200f;
}

/// <summary>A text field. One input at a time is selected (has the keyboard).</summary>
public class UIInput : MonoBehaviour
{
	public string value = string.Empty;

	/// <summary>The input that has the keyboard, or null.</summary>
	public static UIInput selection { get; private set; }

	/// <summary>Setting true selects this input and deselects the one selected before.</summary>
	public bool isSelected
	{
		get { return selection != null && ReferenceEquals(selection, this); }
		set
		{
			if (value)
				selection = this;
			else if (ReferenceEquals(selection, this))
				selection = null;
		}
	}

	void OnDestroy()
	{
		if (ReferenceEquals(selection, this))
			selection = null;
	}
}

/// <summary>A clickable button: the scripts switch it on and off through enabled, and a click calls its onClick.</summary>
public class UIButton : MonoBehaviour
{
	/// <summary>What a click calls, in order.</summary>
	public List<EventDelegate> onClick = new List<EventDelegate>();

	void OnClick()
	{
		foreach (EventDelegate d in onClick)
			d.Execute();
	}
}

/// <summary>A method that the scene names on a target, called when its widget's event fires.</summary>
public class EventDelegate
{
	readonly MonoBehaviour target;
	readonly string methodName;

	public EventDelegate(MonoBehaviour target, string methodName)
	{
		this.target = target;
		this.methodName = methodName;
	}

	public void Execute()
	{
		EngineHost.Call(target, methodName, false, null);
	}
}

/// <summary>Keeps its object at a side of the screen, shifted by pixelOffset.</summary>
public class UIAnchor : MonoBehaviour
{
	// A field, since the scripts assign its parts: GetComponent<UIAnchor>().pixelOffset.x = ...
	public Vector2 pixelOffset;
}
