/*
 * Each test drives the phone or tablet UI of scene 1 through host commands. It checks the showIt
 * flags of the orientationController screens, which of their portrait and landscape children are
 * active, and the screens lists of the phone and pad keepers. Flags are asserted right after a
 * click, while the active children are checked only after a wait. Tablet rebuilds the scene at
 * tablet size, after which the iPadUI paths take the place of the iPhoneUI ones.
 */
using UnityEngine;
using Xunit;

public class ScreensTests : SceneTest
{
	const string P = "UI/iPhoneUI/";
	/// <summary>
	/// Menu clicks the portrait top bar's button, so it is used only while the screen is portrait;
	/// in landscape the tests click TopBar/Landscape/MenuButton instead.
	/// </summary>
	const string Menu = "click UI/iPhoneUI/TopBar/Portrait/MenuButton";

	/// <summary>The first frame: the screens start and the top bar shows.</summary>
	public ScreensTests ()
	{
		Run("wait 0.1");
	}

	static orientationController Ctl (string path)
	{
		return Get<orientationController>(P + path);
	}

	static bool Active (string path)
	{
		return EngineHost.Find(path).activeSelf;
	}

	static float Y (Component c)
	{
		return c.transform.localPosition.y;
	}

	static float X (Component c)
	{
		return c.transform.localPosition.x;
	}

	/// <summary>Scene 1 built again on a portrait 1536 x 2048 tablet (the Tab device, the iPad UI).</summary>
	void Tablet ()
	{
		Reload(1536, 2048, ScreenOrientation.Portrait);
		Run("wait 0.1");
	}

	[Fact]
	public void MenuButtonTogglesTheMenuAndOnlyClosesItWhileTheModalIsUp ()
	{
		// Help is shown first so that the menu click can be seen to hide it.
		Ctl("Help").showIt = true;
		Run("wait 0.1");
		Run(Menu);
		Assert.True(Ctl("Menu").showIt);
		Assert.False(Ctl("Help").showIt);
		Assert.True(Ctl("TopBar").showIt);
		Run("wait 0.1");
		Assert.True(Active(P + "Menu/Portrait"));
		Assert.False(Active(P + "Help/Portrait"));
		Run(Menu);
		Assert.False(Ctl("Menu").showIt);

		Run(Menu);
		// With the modal up, the button is disabled a frame later, yet a click still closes the
		// open menu and a further click does not reopen it.
		Scenes.Modal.SetActive(true);
		Run("wait 0.1");
		Assert.False(Get<UIButton>(P + "TopBar/Portrait/MenuButton").enabled);
		Run(Menu);
		Assert.False(Ctl("Menu").showIt);
		Run(Menu);
		Assert.False(Ctl("Menu").showIt);
		// Once the modal is hidden, the button is enabled again a frame later and the menu opens
		// as before.
		Scenes.Modal.SetActive(false);
		Run("wait 0.1");
		Assert.True(Get<UIButton>(P + "TopBar/Portrait/MenuButton").enabled);
		Run(Menu);
		Assert.True(Ctl("Menu").showIt);
		Assert.Empty(Errors);
	}

	[Fact]
	public void SettingsButtonsOpenAndClosePanelsAndPlainScreens ()
	{
		Run(Menu);
		// Help hides both the menu and the top bar. Back returns to the menu with the top bar,
		// while Close returns only the top bar.
		Run("click UI/iPhoneUI/Menu/Portrait/Help");
		Assert.True(Ctl("Help").showIt);
		Assert.False(Ctl("Menu").showIt);
		Assert.False(Ctl("TopBar").showIt);
		Run("click UI/iPhoneUI/Help/Portrait/Back");
		Assert.True(Ctl("Menu").showIt);
		Assert.False(Ctl("Help").showIt);
		Assert.True(Ctl("TopBar").showIt);
		Run("click UI/iPhoneUI/Menu/Portrait/Help");
		Run("click UI/iPhoneUI/Help/Portrait/Close");
		Assert.False(Ctl("Help").showIt);
		Assert.False(Ctl("Menu").showIt);
		Assert.True(Ctl("TopBar").showIt);

		// CloseScreen: a screen through showIt, a plain object through SetActive, both ways.
		Run(Menu);
		// Messages is a plain object that is opened with SetActive and hides the menu; its Close
		// deactivates it and shows the menu again.
		Run("click UI/iPhoneUI/Menu/Portrait/Messages");
		Assert.True(Active(P + "Message"));
		Assert.False(Ctl("Menu").showIt);
		Run("click UI/iPhoneUI/Message/Close");
		Assert.False(Active(P + "Message"));
		Assert.True(Ctl("Menu").showIt);
		Assert.DoesNotContain("not active", Output.ToString());
		Assert.Empty(Errors);
	}

	[Fact]
	public void ScreenFollowsTheOrientationAndPlacesItsGridOnFirstShowing ()
	{
		Run(Menu);
		Run("click UI/iPhoneUI/Menu/Portrait/Info");
		Run("wait 0.2");
		orientationController info = Ctl("Info");
		Assert.True(info.portraitObject.activeSelf);
		Assert.False(info.landscapeObject.activeSelf);
		// The first showing places the grid at y 695 in portrait and at 379 in landscape.
		Assert.Equal(695, Y(info.gridPortrait));
		Assert.Contains(info.gameObject, Scenes.PhoneKeeper.screens);

		Run("turn landscape");
		Run("wait 0.2");
		Assert.False(info.portraitObject.activeSelf);
		Assert.True(info.landscapeObject.activeSelf);
		Assert.Equal(379, Y(info.gridLandscape));
		// Only the first showing in an orientation places the grid.
		info.gridLandscape.localPosition = Vector3.zero;
		Run("turn portrait");
		Run("turn landscape");
		Run("wait 0.2");
		Assert.Equal(0, Y(info.gridLandscape));

		// The scroll view is moved away from its rest place so that the close can be seen to reset
		// it: x is kept, while y and z go to 0.
		info.scrollViewLandscape.transform.localPosition = new Vector3(5, 300, 2);
		Run("click UI/iPhoneUI/Info/Landscape/Close");
		Run("wait 0.1");
		Assert.False(info.landscapeObject.activeSelf);
		Assert.Equal(new Vector3(5, 0, 0), info.scrollViewLandscape.transform.localPosition);
		Assert.DoesNotContain(info.gameObject, Scenes.PhoneKeeper.screens);

		Run("click UI/iPhoneUI/TopBar/Landscape/MenuButton");
		Run("click UI/iPhoneUI/Menu/Landscape/Info");
		Run("wait 0.2");
		// After a close, the next showing places the grid again, so the zeroed position does not
		// stick.
		Assert.Equal(379, Y(info.gridLandscape));

		// The handler's flip keeps the landscape layout in portrait.
		Scenes.Handler.flip = true;
		Run("turn portrait");
		Run("wait 0.1");
		Assert.True(info.landscapeObject.activeSelf);
		Assert.False(info.portraitObject.activeSelf);
		Assert.Empty(Errors);
	}

	[Fact]
	public void WebViewScreenUsesTheIPadLayoutsAndKeeperOnATablet ()
	{
		Tablet();
		Run("click UI/iPadUI/TopBar/Portrait/MenuButton");
		// On the tablet, Update shows the iPad bars and adds them to PadKeeper, not PhoneKeeper. A
		// landscape turn swaps in the iPad landscape bars, and closing hides them and removes them
		// from the keeper.
		Run("click UI/iPadUI/Menu/Portrait/Update");
		Run("wait 0.1");
		GameObject bars = EngineHost.Find("UI/MessageTopBars");
		Assert.True(Active("UI/MessageTopBars/iPadPortrait"));
		Assert.False(Active("UI/MessageTopBars/PhonePortrait"));
		Assert.Contains(bars, Scenes.PadKeeper.screens);
		Assert.DoesNotContain(bars, Scenes.PhoneKeeper.screens);
		Run("turn landscape");
		Assert.True(Active("UI/MessageTopBars/iPadLandscape"));
		Assert.False(Active("UI/MessageTopBars/iPadPortrait"));
		Run("click UI/UpdateOptions/Close");
		Run("wait 0.1");
		Assert.False(Active("UI/MessageTopBars/iPadLandscape"));
		Assert.DoesNotContain(bars, Scenes.PadKeeper.screens);
		Assert.Empty(Errors);
	}

	[Fact]
	public void MessageScreenShowsTheModalAndJoinsTheKeeperWhileEnabled ()
	{
		Run(Menu);
		Run("click UI/iPhoneUI/Menu/Portrait/Messages");
		GameObject message = EngineHost.Find(P + "Message");
		// The modal is up, and the message is in the keeper, only while the message is enabled.
		Assert.True(Scenes.Modal.activeSelf);
		Assert.Contains(message, Scenes.PhoneKeeper.screens);
		Run("click UI/iPhoneUI/Message/Close");
		Assert.False(Scenes.Modal.activeSelf);
		Assert.DoesNotContain(message, Scenes.PhoneKeeper.screens);

		// Another screen's dismissal deactivates it, as a plain object.
		Run("click UI/iPhoneUI/Menu/Portrait/Messages");
		Run("send UI/iPhoneUI/Help dismissOtherScreens");
		Assert.False(message.activeSelf);
		Assert.False(Scenes.Modal.activeSelf);
		Assert.DoesNotContain(message, Scenes.PhoneKeeper.screens);
		// The top bar stays in the keeper when the message is dismissed.
		Assert.Contains(EngineHost.Find(P + "TopBar"), Scenes.PhoneKeeper.screens);
	}

	[Fact]
	public void AboutPagesSlideOnePagePerClickWithinOneToFour ()
	{
		Run(Menu);
		Run("click UI/iPhoneUI/Menu/Portrait/About");
		Run("wait 0.1");
		AboutStateKeeper about = Get<AboutStateKeeper>(P + "About");
		// The first page shows post01Top, with the left arrow disabled.
		Assert.Equal("post01Top", about.topPortrait.spriteName);
		Assert.False(about.leftPortrait.enabled);
		Assert.Equal("disableArrow", about.leftLandscapeArrow.spriteName);

		Run("click UI/iPhoneUI/About/Portrait/Right");
		// Each page past the first moves the portrait view 1000 and the landscape view 2000 to the
		// left: page 2 gives -1000 and -2000, page 3 gives -2000 and -4000, and page 4 puts
		// landscape at -6000.
		Run("wait 0.5");
		Assert.Equal(2, about.counter);
		Assert.Equal(-1000, X(about.portraitView));
		Assert.Equal(-2000, X(about.landscapeView));
		Assert.Equal("post02Top", about.topLandscape.spriteName);
		Assert.True(about.leftPortrait.enabled);
		Assert.Equal("arrow", about.leftPortraitArrow.spriteName);

		Run("turn landscape");
		Run("click UI/iPhoneUI/About/Landscape/Right");
		Run("wait 0.5");
		Assert.Equal(-4000, X(about.landscapeView));
		Assert.Equal(-2000, X(about.portraitView));
		Run("click UI/iPhoneUI/About/Landscape/Right");
		Run("wait 0.5");
		Run("click UI/iPhoneUI/About/Landscape/Right");
		Run("wait 0.5");
		// The counter stops at 4, where the right arrows are disabled, and Left goes back one
		// page.
		Assert.Equal(4, about.counter);
		Assert.Equal(-6000, X(about.landscapeView));
		Assert.False(about.rightLandscape.enabled);
		Assert.Equal("disableArrow", about.rightPortraitArrow.spriteName);
		Run("click UI/iPhoneUI/About/Landscape/Left");
		Run("wait 0.5");
		Assert.Equal(3, about.counter);
		Assert.Equal(-4000, X(about.landscapeView));

		// Back resets to page 1, with both views at 0 and the right arrow enabled.
		Run("click UI/iPhoneUI/About/Landscape/Back");
		Run("wait 0.1");
		Assert.Equal(1, about.counter);
		Assert.Equal("post01Top", about.topPortrait.spriteName);
		Assert.Equal(0, X(about.landscapeView));
		Assert.Equal(0, X(about.portraitView));
		Assert.True(about.rightPortrait.enabled);
		Assert.Empty(Errors);
	}

	[Fact]
	public void TermsViewsKeepTheSamePlaceScaledOnlyOnThePhone ()
	{
		Run(Menu);
		Run("click UI/iPhoneUI/Menu/Portrait/Terms");
		TermsStateKeeper terms = Get<TermsStateKeeper>(P + "Terms");
		// Dragging one view moves the other to the same place, scaled between layouts. 400 in
		// portrait gives 225 in landscape, and landscape at 450, after a further 225, gives 800 in
		// portrait by the same 400 to 225 ratio.
		Run("drag " + P + "Terms/Portrait/ScrollView 0 400");
		Run("wait 0.1");
		Assert.Equal(225, Y(terms.landscapeView));
		Run("turn landscape");
		Run("drag " + P + "Terms/Landscape/ScrollView 0 225");
		Run("wait 0.1");
		Assert.Equal(800, Y(terms.portraitView));

		Tablet();
		Run("click UI/iPadUI/TopBar/Portrait/MenuButton");
		Run("click UI/iPadUI/Menu/Portrait/Terms");
		terms = Get<TermsStateKeeper>("UI/iPadUI/Terms");
		Run("drag UI/iPadUI/Terms/Portrait/ScrollView 0 400");
		Run("wait 0.1");
		// On the tablet the same drag maps without scaling, 400 to 400.
		Assert.Equal(400, Y(terms.landscapeView));
		Assert.Empty(Errors);
	}

	[Fact]
	public void TitlesTakeTheFontSizesOfTheActiveDevice ()
	{
		// The title's font size follows the orientation: 36 in portrait and 30 in landscape, for
		// the portrait and landscape labels alike.
		Assert.Equal(36, Get<UILabel>(P + "TopBar/Portrait/Title").fontSize);
		Run("turn landscape");
		Assert.Equal(30, Get<UILabel>(P + "TopBar/Portrait/Title").fontSize);
		Assert.Equal(30, Get<UILabel>(P + "TopBar/Landscape/Title").fontSize);
	}

	[Fact]
	public void MessageWidthComesFromTheContainersOrElseTheScreen ()
	{
		Run(Menu);
		Run("click UI/iPhoneUI/Menu/Portrait/Messages");
		// On the phone the width follows the orientation: 1005 in portrait and 655 in landscape.
		Assert.Equal(1005, Get<UISprite>(P + "Message").width);
		Run("turn landscape");
		Assert.Equal(655, Get<UISprite>(P + "Message").width);

		Tablet();
		Run("click UI/iPadUI/TopBar/Portrait/MenuButton");
		Run("click UI/iPadUI/Menu/Portrait/Messages");
		Run("wait 0.1");
		UISprite message = Get<UISprite>("UI/iPadUI/Message");
		Assert.Equal(1200, message.width);
		Run("turn landscape");
		Assert.Equal(1600, message.width);
		// On the tablet, a change to the landscape container's width is picked up a frame later.
		Get<UISprite>("UI/iPadUI/Message/ContainerLandscape").width = 1500;
		Run("wait 0.1");
		Assert.Equal(1500, message.width);
	}

	[Fact]
	public void UpdateOptionsScreenSwapsTheTopBarsForTheMessageBars ()
	{
		Run(Menu);
		Run("click UI/iPhoneUI/Menu/Portrait/Update");
		webViewOrientaionController bars = Get<webViewOrientaionController>("UI/MessageTopBars");
		// Update shows the message bars and hides the top bars of both devices; Close reverses
		// both.
		Assert.True(bars.showIt);
		Assert.False(Ctl("TopBar").showIt);
		Assert.False(Get<orientationController>("UI/iPadUI/TopBar").showIt);
		Run("wait 0.1");
		Assert.True(bars.portraitObjectPhone.activeSelf);
		Assert.False(Active(P + "TopBar/Portrait"));
		Assert.Contains(bars.gameObject, Scenes.PhoneKeeper.screens);
		Run("turn landscape");
		Assert.True(bars.landscapeObjectPhone.activeSelf);
		Assert.False(bars.portraitObjectPhone.activeSelf);

		Run("click UI/UpdateOptions/Close");
		Assert.False(bars.showIt);
		Assert.True(Ctl("TopBar").showIt);
		Assert.True(Get<orientationController>("UI/iPadUI/TopBar").showIt);
		Run("wait 0.1");
		// After closing, the phone's landscape bar is off, the top bar's landscape child is back,
		// and the bars are no longer in the keeper.
		Assert.False(bars.landscapeObjectPhone.activeSelf);
		Assert.True(Active(P + "TopBar/Landscape"));
		Assert.DoesNotContain(bars.gameObject, Scenes.PhoneKeeper.screens);
		Assert.Empty(Errors);
	}
}
