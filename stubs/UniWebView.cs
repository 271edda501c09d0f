// Stand-in for UniWebView, the plug-in that shows web pages over the app: it holds and logs the
// address of the page it shows and renders nothing. A stand-in written from the app's callers, not
// the plug-in's code.
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	bool shown;

	/// <summary>Where the view sits on the screen, in pixels.</summary>
	public Rect Frame { get; set; }

	/// <summary>The address of the page the view holds, or null before Load.</summary>
	public string Url { get; private set; }

	public void SetShowToolbar(bool show, bool animate, bool onTop, bool adjustInset)
	{
	}

	public void SetBackButtonEnabled(bool enabled)
	{
	}

	/// <summary>Takes the page to show.</summary>
	public void Load(string url, bool skipEncoding)
	{
		Url = url;
		if (shown)
			Debug.Log("UniWebView shows " + Url);
	}

	/// <summary>Shows the view with its page.</summary>
	public void Show()
	{
		shown = true;
		Debug.Log("UniWebView shows " + Url);
	}
}
