using UnityEngine;
using Xunit;

public class SplashTests : SceneTest
{
	public SplashTests () : base(scene: 0)
	{
	}

	static GameObject Portrait { get { return EngineHost.Find("UI/Splash/Portrait"); } }
	static GameObject Landscape { get { return EngineHost.Find("UI/Splash/Landscape"); } }
	/// <summary>
	/// The permission step's messages are checked by substring in this label's text, so the tests
	/// do not depend on how the messages are ordered or joined.
	/// </summary>
	static string Label { get { return Get<UILabel>("UI/Permissions/Label").text; } }

	[Fact]
	public void StartShowsThePortraitSplashAsksThePermissionAndLoadsTheMainScene ()
	{
		GameObject splash = EngineHost.Find("UI/Splash");
		Run("wait 0.1");
		Assert.True(Portrait.activeSelf);
		Assert.False(Landscape.activeSelf);
		UITexture texture = Portrait.GetComponent<UITexture>();
		Assert.Equal(1080, texture.width);
		Assert.Equal(1930, texture.height);
		Assert.Contains("asking for the camera permission", Label);
		Assert.Contains("camera permission granted", Label);
		Assert.Contains("in goToMainScene", Label);

		// secondsToWait (2) of game time after the permission step, scene 1 replaces scene 0.
		Run("wait 1.8");
		Assert.NotNull(EngineHost.Find("UI/Splash"));
		Assert.Null(EngineHost.Find("Main Camera"));
		// This brings the total to 2.1 seconds, which is past the two-second wait.
		Run("wait 0.2");
		Assert.NotNull(EngineHost.Find("Main Camera"));
		// The reference taken before any wait now compares false because Unity treats a destroyed
		// object as false.
		Assert.False(splash);
		Assert.Null(EngineHost.Find("UI/Splash"));
		Assert.Null(EngineHost.Find("UI/Permissions"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void TurnDuringTheSplashSwapsTheVariantsAndScalesAgain ()
	{
		Run("wait 0.1");
		Run("turn landscape");
		Assert.True(Landscape.activeSelf);
		Assert.False(Portrait.activeSelf);
		UITexture texture = Landscape.GetComponent<UITexture>();
		Assert.Equal(1930, texture.width);
		Assert.Equal(1080, texture.height);

		Run("turn portrait");
		Assert.True(Portrait.activeSelf);
		Assert.False(Landscape.activeSelf);
		Assert.Equal(1080, Portrait.GetComponent<UITexture>().width);
	}

	[Fact]
	public void FlipShowsTheLandscapeSplashOnAPortraitScreen ()
	{
		// The flag is set before the first wait, while the screen is still portrait.
		Get<SplashScreenController>("UI/Splash").flip = true;
		Run("wait 0.1");
		Assert.True(Landscape.activeSelf);
		Assert.False(Portrait.activeSelf);
		Assert.Equal(1920, Landscape.GetComponent<UITexture>().height);
	}

	[Fact]
	public void DeniedPermissionIsToldAndTheSplashStillGoesOn ()
	{
		// Denial is set before any time runs. After 2.3 seconds the main scene must still load.
		EngineHost.PermissionsGranted = false;
		Run("wait 0.1");
		Assert.Contains("camera permission denied", Label);
		Assert.DoesNotContain("granted", Label);
		Run("wait 2.2");
		Assert.NotNull(EngineHost.Find("Main Camera"));
	}
}
