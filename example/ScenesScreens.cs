/*
 * Builds the menus and screens for both device UIs and wires their controllers to one another.
 * BuildScreens makes the shared message top bars and the update options screen, then calls
 * BuildDeviceScreens once per keeper. Each call builds the top bar, menu, panels and message
 * screen under that keeper's object and returns the top bar. Every panel is an
 * orientationController with hidden portrait and landscape children, and PanelSides puts buttons
 * on both. The code reads the keepers, device objects, Content and Modal, which BuildMain sets
 * before it calls BuildScreens.
 */
using UnityEngine;

/// <summary>
/// Scene 1's menus and screens. Each device UI (UI/iPhoneUI, UI/iPadUI) holds its top bar with the
/// menu button and title, the settings menu and the panels it opens (Info, Terms, Help, About), and a
/// message screen; the message top bars (a web-view screen with phone and iPad layouts) and the update
/// options screen are shared by both.
/// </summary>
public static partial class Scenes
{
	static partial void BuildScreens (GameObject ui)
	{
		// One bar object holds phone and iPad layouts, each in portrait and landscape, so it sits
		// under UI rather than under either keeper.
		webViewOrientaionController bars = Add<webViewOrientaionController>(Obj("MessageTopBars", ui));
		bars.portraitObjectPhone = Hidden("PhonePortrait", bars.gameObject);
		bars.landscapeObjectPhone = Hidden("PhoneLandscape", bars.gameObject);
		bars.portraitObjectIPad = Hidden("iPadPortrait", bars.gameObject);
		bars.landscapeObjectIPad = Hidden("iPadLandscape", bars.gameObject);
		bars.screenKeeperPhone = PhoneKeeper;
		bars.screenKeeperIPAD = PadKeeper;
		bars.title = "Updates";

		GameObject update = Hidden("UpdateOptions", ui);
		UpdateOptionsScreenController options = Add<UpdateOptionsScreenController>(update);
		options.topBarsController = bars;
		// Each call builds a whole device UI, including its menu's Update button, which shows this
		// screen.
		options.iPhoneTobBar = BuildDeviceScreens(PhoneKeeper, update);
		options.iPadTopBar = BuildDeviceScreens(PadKeeper, update);
		// This Close passes null as the object to show, unlike the message screen's Close, which
		// names the menu.
		CloseScreenButton("Close", update, update, null);
	}

	/// <summary>One device UI's screens; returns its top bar.</summary>
	static orientationController BuildDeviceScreens (ObjectsOnScreenKeeper keeper, GameObject update)
	{
		GameObject root = keeper.gameObject;
		// An identity check: BuildScreens passes only PhoneKeeper and PadKeeper, so false means
		// the phone UI.
		bool pad = keeper == PadKeeper;
		// The top bar is given null as its own top bar, so ScreenPanel leaves both of its top bar
		// fields empty; the menu and every later panel point back to it.
		orientationController top = ScreenPanel("TopBar", root, keeper, null);
		top.showIt = true;
		orientationController menu = ScreenPanel("Menu", root, keeper, top);
		// Each device object is paired with a portrait and a landscape size; on the default
		// 1080x1920 screen the active one is FullHD, paired with 36 and 30.
		SetFontSizeByDevice fonts = Add<SetFontSizeByDevice>(top.gameObject);
		fonts.HD = HD; fonts.sizeHD = 24; fonts.sizeHD_Landscape = 20;
		fonts.FullHD = FullHD; fonts.sizeFullHD = 36; fonts.sizeFullHD_Landscape = 30;
		fonts.UltraHD = UltraHD; fonts.sizeUltraHD = 48; fonts.sizeUltraHD_Landscape = 40;
		fonts.SmallTab = SmallTab; fonts.sizeSmallTab = 30; fonts.sizeSmallTab_Landscape = 26;
		fonts.Tab = Tab; fonts.sizeTab = 40; fonts.sizeTab_Landscape = 34;
		// There is one label per top bar side: index 0 is the portrait title and index 1 the
		// landscape one, in PanelSides' order.
		fonts.labels = new UILabel[2];
		for (int i = 0; i < 2; i++)
		{
			GameObject side = PanelSides(top)[i];
			ToggleMenuButton toggle = ScreenButton<ToggleMenuButton>("MenuButton", side);
			Add<UIButton>(toggle.gameObject);
			toggle.Menu = menu;
			toggle.crossHairTexture = Content.crossHairTexture;
			toggle.modal = Modal;
			fonts.labels[i] = ScreenLabel("Title", side, "AR Viewer");
			Add<TitleController>(fonts.labels[i].gameObject);
		}

		// Info, Terms and Help scroll; About is a plain panel whose pages BuildAbout adds.
		orientationController info = ScrolledPanel("Info", keeper, top, menu);
		info.infoMenu = true;
		orientationController terms = ScrolledPanel("Terms", keeper, top, menu);
		terms.termsMenu = true;
		// TermsStateKeeper takes the Terms panel's objects and scroll views, so ScrolledPanel must
		// have made them first; it gets the phone UI's object even when built for the iPad.
		TermsStateKeeper state = Add<TermsStateKeeper>(terms.gameObject);
		state.portraitPanel = terms.portraitObject;
		state.landscapePanel = terms.landscapeObject;
		state.iPhoneUI = PhoneKeeper.gameObject;
		state.ratio = 0.5625f;
		state.portraitView = terms.scrollViewPortrait;
		state.landscapeView = terms.scrollViewLandscape;
		orientationController help = ScrolledPanel("Help", keeper, top, menu);
		help.helpMenu = true;
		orientationController about = ScreenPanel("About", root, keeper, top);
		BuildAbout(about, pad);
		BackButtons(about, top, menu);

		GameObject message = Hidden("Message", root);
		// screenItem gets the keeper on its device's field and leaves the other field unset.
		screenItem item = Add<screenItem>(message);
		item.modal = Modal;
		if (pad)
			item.screenKeeperIPAD = keeper;
		else
			item.screenKeeperOthers = keeper;
		Add<UISprite>(message);
		messagesContainerController width = Add<messagesContainerController>(message);
		// Only the iPad's message gets orientation containers, 1200 wide in portrait and 1600 in
		// landscape.
		if (pad)
		{
			width.containerPortrait = Add<UISprite>(Obj("ContainerPortrait", message));
			width.containerPortrait.width = 1200;
			width.containerLandscape = Add<UISprite>(Obj("ContainerLandscape", message));
			width.containerLandscape.width = 1600;
		}
		ScreenLabel("Text", message, "");
		// Closing the message shows this UI's menu, whose Messages button opens it.
		CloseScreenButton("Close", message, message, menu.gameObject);

		// Each menu side gets the same buttons: one per panel, named after that panel's object
		// (Info, Terms, Help, About), then Messages, Update and the version label.
		foreach (GameObject side in PanelSides(menu))
		{
			foreach (orientationController panel in new[] { info, terms, help, about })
			{
				settingsMenuButtonsScript open = ScreenButton<settingsMenuButtonsScript>(panel.name, side);
				open.toShowPanel = panel;
				open.settingsPanel = menu;
				open.topBar = top;
			}
			CloseScreenButton("Messages", side, menu.gameObject, message);
			CloseScreenButton("Update", side, menu.gameObject, update);
			Add<VersionKeeperScript>(ScreenLabel("Version", side, "1.0").gameObject);
		}
		return top;
	}

	/// <summary>A screen with a portrait and a landscape object, both hidden until it is shown.</summary>
	static orientationController ScreenPanel (string name, GameObject root, ObjectsOnScreenKeeper keeper, orientationController top)
	{
		orientationController screen = Add<orientationController>(Obj(name, root));
		screen.portraitObject = Hidden("Portrait", screen.gameObject);
		screen.landscapeObject = Hidden("Landscape", screen.gameObject);
		screen.screenKeeper = keeper;
		// The keeper check decides whether top goes in the tablet field or the phone field; every
		// panel gets the same five device objects.
		if (keeper == PadKeeper)
			screen.topBarTab = top;
		else
			screen.topBarPhone = top;
		screen.HD = HD;
		screen.FullHD = FullHD;
		screen.UltraHD = UltraHD;
		screen.smallTab = SmallTab;
		screen.Tab = Tab;
		return screen;
	}

	/// <summary>A settings panel whose portrait and landscape objects hold a scroll view with a grid.</summary>
	static orientationController ScrolledPanel (string name, ObjectsOnScreenKeeper keeper, orientationController top, orientationController menu)
	{
		// Each orientation gets its own scroll view and grid, and the grids are kept as their
		// transforms.
		orientationController screen = ScreenPanel(name, keeper.gameObject, keeper, top);
		screen.scrollViewPortrait = Add<UIScrollView>(Obj("ScrollView", screen.portraitObject));
		screen.gridPortrait = Add<UIGrid>(Obj("Grid", screen.scrollViewPortrait.gameObject)).transform;
		screen.scrollViewLandscape = Add<UIScrollView>(Obj("ScrollView", screen.landscapeObject));
		screen.gridLandscape = Add<UIGrid>(Obj("Grid", screen.scrollViewLandscape.gameObject)).transform;
		BackButtons(screen, top, menu);
		return screen;
	}

	/// <summary>Back (to the settings menu) and Close (to the AR view) on both sides of a panel.</summary>
	static void BackButtons (orientationController screen, orientationController top, orientationController menu)
	{
		foreach (GameObject side in PanelSides(screen))
		{
			// Back also gets the menu to return to; Close gets only the panel and the top bar.
			BackToSettingsPanel back = ScreenButton<BackToSettingsPanel>("Back", side);
			back.toHidePanel = screen;
			back.settingsPanel = menu;
			back.topBar = top;
			hidePanel close = ScreenButton<hidePanel>("Close", side);
			close.toHidePanel = screen;
			close.tobBar = top;
		}
	}

	/// <summary>The about pages: a scroll view, the top sprite and the two arrows on each side.</summary>
	static void BuildAbout (orientationController about, bool pad)
	{
		// The panels and views are set on the keeper before the arrows are made, because
		// AboutArrow reads them from the keeper.
		AboutStateKeeper keeper = Add<AboutStateKeeper>(about.gameObject);
		keeper.controller = about;
		keeper.portraitPanel = about.portraitObject;
		keeper.landscapePanel = about.landscapeObject;
		keeper.portraitView = Add<UIScrollView>(Obj("ScrollView", about.portraitObject));
		keeper.landscapeView = Add<UIScrollView>(Obj("ScrollView", about.landscapeObject));
		keeper.topPortrait = Add<UISprite>(Obj("Top", about.portraitObject));
		keeper.topLandscape = Add<UISprite>(Obj("Top", about.landscapeObject));
		keeper.leftPortrait = AboutArrow("Left", keeper, false, pad, out keeper.leftPortraitArrow);
		keeper.rightPortrait = AboutArrow("Right", keeper, false, pad, out keeper.rightPortraitArrow);
		keeper.leftLandscape = AboutArrow("Left", keeper, true, pad, out keeper.leftLandscapeArrow);
		keeper.rightLandscape = AboutArrow("Right", keeper, true, pad, out keeper.rightLandscapeArrow);
	}

	static UISprite AboutArrow (string name, AboutStateKeeper keeper, bool landscape, bool pad, out UISprite arrow)
	{
		navigatePostsScript nav = ScreenButton<navigatePostsScript>(name, landscape ? keeper.landscapePanel : keeper.portraitPanel);
		nav.left = name == "Left";
		nav.landscape = landscape;
		nav.ipad = pad;
		nav.stateKeeper = keeper;
		// In landscape the two views swap places, so each arrow holds its own orientation's scroll
		// view and the other's.
		nav.myView = landscape ? keeper.landscapeView : keeper.portraitView;
		nav.otherOrientationView = landscape ? keeper.portraitView : keeper.landscapeView;
		// The arrow sprite sits on a child, so the GetComponent below returns the button's own
		// sprite, the one ScreenButton added.
		arrow = Add<UISprite>(Obj("Arrow", nav.gameObject));
		arrow.spriteName = "arrow";
		return nav.GetComponent<UISprite>();
	}

	/// <summary>A CloseScreen button; its two fields are serialized private ones, set as the editor does.</summary>
	static void CloseScreenButton (string name, GameObject parent, GameObject hide, GameObject show)
	{
		CloseScreen close = ScreenButton<CloseScreen>(name, parent);
		// SetField fails if a name does not match a field on CloseScreen, because GetField then
		// returns null.
		SetField(close, "toHideObject", hide);
		SetField(close, "toShowObject", show);
	}

	static GameObject[] PanelSides (orientationController screen)
	{
		// A new array each call, with portrait first; the title labels' indexes depend on that
		// order.
		return new[] { screen.portraitObject, screen.landscapeObject };
	}

	/// <summary>A clickable sprite with the given script.</summary>
	static T ScreenButton<T> (string name, GameObject parent) where T : Component
	{
		GameObject go = Obj(name, parent);
		// The sprite goes on before the script; AboutArrow reads it back with GetComponent.
		Add<UISprite>(go);
		return Add<T>(go);
	}

	static UILabel ScreenLabel (string name, GameObject parent, string text)
	{
		UILabel label = Add<UILabel>(Obj(name, parent));
		label.text = text;
		return label;
	}
}
