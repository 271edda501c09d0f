/*
 * Three checks on main-scene objects driven through host commands: the music's eased volume, the
 * second camera's copied field of view, and the contact inputs across orientation changes.
 */
using UnityEngine;
using Xunit;

public class MainSceneTests : SceneTest
{
	[Fact]
	public void MusicVolumeEasesTowardItsTarget ()
	{
		Run("send Music setVolumen 1");
		Run("wait 1");
		float volume = Get<AudioSource>("Music").volume;
		// After one second the volume has moved toward 1 without reaching it, so it eases rather
		// than jumps.
		Assert.InRange(volume, 0.3f, 0.99f);
	}

	[Fact]
	public void SecondCameraCopiesTheFieldOfView ()
	{
		Get<Camera>("Main Camera").fieldOfView = 30;
		// One frame is enough for Camera2 to take the value from Main Camera.
		EngineHost.Frame(Host.FrameTime);
		Assert.Equal(30, Get<Camera>("Camera2").fieldOfView);
	}

	[Fact]
	public void ContactFormKeepsTextAndFocusAcrossTurns ()
	{
		Run("type UI/Contact/NamePortrait Ada");
		Run("turn landscape");
		UIInput name = Get<UIInput>("UI/Contact/NameLS");
		Assert.Equal("Ada", name.value);
		Assert.True(name.isSelected);

		Run("type UI/Contact/ContactLS ada@example.org");
		Run("turn portrait");
		UIInput contact = Get<UIInput>("UI/Contact/ContactPortait");
		Assert.Equal("ada@example.org", contact.value);
		Assert.True(contact.isSelected);

		// A turn to the other side of the landscape layout keeps what was typed in it.
		Run("turn landscape");
		Run("type UI/Contact/NameLS Ada King");
		Screen.orientation = ScreenOrientation.LandscapeRight;
		Run("wait 0.1");
		Assert.Equal("Ada King", name.value);
	}
}
