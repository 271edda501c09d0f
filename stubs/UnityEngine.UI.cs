// Stand-in for Unity's UI text (UnityEngine.UI.Text): it holds its text and colour and draws
// nothing. A stand-in written from the app's callers, not the engine's code.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public Color color = Color.white;
		public string text;
	}
}
