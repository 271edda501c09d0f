// Stand-in for Unity's video player (UnityEngine.Video.VideoPlayer): it holds what it plays and
// whether it plays, logs it, and renders nothing. A stand-in written from the app's callers, not the
// engine's code.
namespace UnityEngine.Video
{
	public class VideoPlayer : MonoBehaviour
	{
		public string url;

		public bool isPlaying { get; private set; }

		public void Play()
		{
			isPlaying = true;
			Debug.Log("VideoPlayer plays " + url);
		}

		public void Stop()
		{
			if (isPlaying)
				Debug.Log("VideoPlayer stops " + url);
			isPlaying = false;
		}
	}
}
