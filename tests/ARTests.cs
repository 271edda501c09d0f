using System.IO;
using System.Linq;
using EasyAR;
using UnityEngine;
using UnityEngine.Video;
using Xunit;

/// <summary>
/// The AR core through scene 1: the app JSON from a stand-in CMS in the test's folder (file:// links),
/// the targets of each mode seen by the camera, the island show, the info-link bars and the buttons.
/// </summary>
public class ARTests : SceneTest
{
	/// <summary>
	/// Path prefix of the island target's anchor, which holds both the loaded island model and the
	/// show's clone; the tests append object names to it.
	/// </summary>
	const string Island = "AR/Targets/Island(Clone)/Content/Anchor/";
	/// <summary>
	/// Prefix of the phone layout's bottom bar, which holds both the one-button and the four-button
	/// forms of the info-link bar.
	/// </summary>
	const string PhoneBar = "UI/iPhoneUI/BottomBar/";
	readonly string cms;

	public ARTests ()
	{
		cms = Directory.CreateDirectory(DataFolder + "/cms").FullName + "/";
		Scenes.Content.jsonURL = "file://" + cms + "app.json";
		string[] triggers = { "Intro", "Poster", "TV", "Model", "Island", "Green", "Extra" };
		// Trigger images differ only in width, 8 for Intro up to 14 for Extra, and are all 8
		// pixels high.
		for (int i = 0; i < triggers.Length; i++)
			File.WriteAllBytes(cms + triggers[i] + ".png", Png(8 + i, 8));
		// Square Buy, 2:1 Learn and 3:1 Win icons set up the scaling that
		// IconBarSizesItsButtonsFromTheBarAndTheIcons checks.
		File.WriteAllBytes(cms + "Buy.png", Png(64, 64));
		File.WriteAllBytes(cms + "Learn.png", Png(96, 48));
		File.WriteAllBytes(cms + "Win.png", Png(300, 100));
		// Media files only have to exist: the tests check URLs, clip names and playing state,
		// never the content.
		foreach (string media in new[] { "Intro.mp4", "Poster.mp4", "TV.mp4", "Green.mp4", "Poster.mp3", "Model.mp3", "Island.mp3" })
			File.WriteAllText(cms + media, "placeholder");
		// Each line of a bundle names an object path under the model and, after a space, a
		// component it may carry; the tests later look up root/Body, the Animation on root/Island2
		// and the Renderer on root/Mar/sea.
		File.WriteAllText(cms + "Model.bundle", "root/Body Renderer\n");
		File.WriteAllText(cms + "Island.bundle", "root/Island2 Animation\nroot/Island2/Group001/poolWaterLevel\nroot/Mar/sea Renderer\n");
	}

	/// <summary>A PNG's signature and IHDR: all that the stand-ins read of an image.</summary>
	static byte[] Png (int width, int height)
	{
		byte[] png = { 0x89, 80, 78, 71, 13, 10, 26, 10, 0, 0, 0, 13, 73, 72, 68, 82, 0, 0, 0, 0, 0, 0, 0, 0, 8, 2, 0, 0, 0, 0, 0, 0, 0 };
		// Width and height go big-endian into the low two bytes of their four-byte fields, so 300
		// writes 1 and 44; sizes above 65535 would lose their high bits.
		png[18] = (byte)(width >> 8); png[19] = (byte)width;
		png[22] = (byte)(height >> 8); png[23] = (byte)height;
		return png;
	}

	string Link (string file)
	{
		return file == null ? "\"null\"" : "\"file://" + cms + file + "\"";
	}

	string Asset (string name, int mode, string video = null, string audio = null, string model = null, int active = 1, string[] info = null, string[] triggers = null)
	{
		// Each info entry gets a web link and a label named after it, and an icon of the same name
		// except More, which is left without one to exercise the text-only button.
		string links = string.Join(",", (info ?? new string[0]).Select(i => "{\"link\":\"https://example.org/" + i + "\",\"label\":\"" + i + "\",\"image\":" + Link(i == "More" ? null : i + ".png") + "}"));
		// The mode picks the prefab built for the asset, as the tests show: 1 FullScreenVideo, 2
		// PlaneVideo, 4 Model, 5 Island, 6 GreenVideo. The same bundle serves as model and
		// modelIOS, and placement is fixed.
		return "{\"name\":\"" + name + "\",\"tag\":\"" + name.ToLower() + "\",\"active\":" + active + ",\"mode\":" + mode
			+ ",\"triggers\":[" + string.Join(",", (triggers ?? new[] { name + ".png" }).Select(Link)) + "],\"video\":" + Link(video)
			+ ",\"audio\":" + Link(audio) + ",\"model\":" + Link(model) + ",\"modelIOS\":" + Link(model) + ",\"info\":[" + links
			+ "],\"location\":[0,1,0],\"rotation\":[0,0,0],\"scale\":[1,1,1]}";
	}

	string[] All ()
	{
		// One asset per mode from 1 to 6, each triggered by its own image; Extra.png stays free
		// for tests that add a second trigger or asset.
		return new[] {
			Asset("Intro", 1, "Intro.mp4"),
			Asset("Poster", 2, "Poster.mp4", "Poster.mp3", info: new[] { "Buy", "Learn", "Win", "More" }),
			Asset("TV", 3, "TV.mp4", info: new[] { "Buy" }),
			Asset("Model", 4, audio: "Model.mp3", model: "Model.bundle"),
			Asset("Island", 5, audio: "Island.mp3", model: "Island.bundle", info: new[] { "Buy" }),
			Asset("Green", 6, "Green.mp4"),
		};
	}

	string Publish (params string[] assets)
	{
		// The assets become the single app of the JSON, and the exact text is returned so tests
		// can compare it with the app.json the app saves in the data folder.
		string json = "{\"apps\":[{\"assets\":[" + string.Join(",", assets) + "]}]}";
		File.WriteAllText(cms + "app.json", json);
		return json;
	}

	/// <summary>What the assets screen does: every file of the CMS into the data folder.</summary>
	void DownloadAll ()
	{
		// app.json is skipped so the data folder only ever holds the app's own saved copy;
		// existing files are overwritten.
		foreach (string file in Directory.GetFiles(cms).Where(f => !f.EndsWith("app.json")))
			File.Copy(file, DataFolder + "/" + Path.GetFileName(file), true);
	}

	void StartWithAll ()
	{
		Publish(All());
		DownloadAll();
		// Gives the scene 0.1 s to start, fetch the JSON and build its targets before the test
		// acts.
		Run("wait 0.1");
	}

	void See (string trigger)
	{
		// The camera shows either a trigger image from the data folder or nothing, which loses any
		// target in view; the 0.2 s wait lets the found and lost handling run before the checks.
		Run("camera " + (trigger == null ? "none" : DataFolder + "/" + trigger + ".png"));
		Run("wait 0.2");
	}

	static bool Active (string path)
	{
		GameObject go = EngineHost.Find(path);
		// A path that is not found counts as inactive, so these checks also hold after an object
		// has been destroyed.
		return go != null && go.activeInHierarchy;
	}

	static string[] Targets ()
	{
		// Child order is build order, which the tests compare exactly.
		Transform parent = Scenes.Cms.easyarTriggersParent;
		return Enumerable.Range(0, parent.childCount).Select(i => parent.GetChild(i).name).ToArray();
	}

	[Fact]
	public void CheckThenUpdateTakesTheNewContent ()
	{
		string first = Publish(Asset("Intro", 1, "Intro.mp4"));
		DownloadAll();
		Run("wait 0.1");
		// After the first start the app has saved exactly the published JSON.
		Assert.Equal(first, File.ReadAllText(DataFolder + "/app.json"));
		string second = Publish(Asset("Intro", 1, "Intro.mp4"), Asset("Green", 6, "Green.mp4"));
		// The first click only checks: it sees new content but keeps the current JSON, and the
		// second click saves it and rebuilds the targets from both assets.
		Run("click UI/UpdateButton");
		Run("wait 0.1");
		Assert.True(Scenes.Content.updateButton.checkingDone);
		Assert.Equal(first, Scenes.Content.jsonDATA);
		Run("click UI/UpdateButton");
		Assert.Equal(second, File.ReadAllText(DataFolder + "/app.json"));
		Assert.Equal(new[] { "FullScreenVideo(Clone)", "GreenVideo(Clone)" }, Targets());
		// Once applied, the update button hides; the message button then checks again and finds
		// the content up to date.
		Assert.False(Active("UI/UpdateButton"));

		Run("click UI/UpdateMessageButton");
		Run("wait 0.1");
		Assert.True(Active("UI/UpToDateMessage"));
		Assert.False(Active("UI/UpdateMessageButton"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void UpdateButtonIsDisabledWhileTheModalIsShown ()
	{
		// Nothing is downloaded here, since only the button's state is checked.
		Publish(Asset("Intro", 1, "Intro.mp4"));
		Run("wait 0.1");
		Publish(Asset("Green", 6, "Green.mp4"));
		// With the modal shown, the click neither finishes a check nor leaves the button enabled;
		// hiding the modal enables it again.
		Scenes.Modal.SetActive(true);
		Run("click UI/UpdateButton");
		Run("wait 0.1");
		Assert.False(Get<UIButton>("UI/UpdateButton").enabled);
		Assert.False(Scenes.Content.updateButton.checkingDone);
		Scenes.Modal.SetActive(false);
		Run("wait 0.1");
		Assert.True(Get<UIButton>("UI/UpdateButton").enabled);
	}

	[Fact]
	public void UnreachableCmsKeepsTheSavedContent ()
	{
		string saved = Publish(Asset("Intro", 1, "Intro.mp4"));
		// The saved copy plays the part of an earlier run, and the URL names a file the CMS lacks,
		// so the fetch fails and the saved content builds the targets.
		File.WriteAllText(DataFolder + "/app.json", saved);
		DownloadAll();
		Scenes.Content.jsonURL = "file://" + cms + "missing.json";
		Run("wait 0.1");
		Assert.Contains(Log, line => line.StartsWith("Couldn't get the app JSON"));
		Assert.Equal(saved, Scenes.Content.jsonDATA);
		Assert.Equal(new[] { "FullScreenVideo(Clone)" }, Targets());
	}

	[Fact]
	public void TargetsAreBuiltPerTriggerOfActiveAssetsWithTheirImage ()
	{
		// Poster has two triggers and so two targets; Green is inactive and Gone has no trigger
		// image anywhere, so neither gets one. Before the download the data folder has no trigger
		// images, so nothing is built.
		Publish(Asset("Poster", 2, "Poster.mp4", triggers: new[] { "Poster.png", "Extra.png" }), Asset("Intro", 1, "Intro.mp4"),
			Asset("Green", 6, "Green.mp4", active: 0), Asset("Gone", 1, "Intro.mp4"));
		Run("wait 0.1");
		Assert.Empty(Targets());
		DownloadAll();
		// Checking the assets builds from the downloaded images, in asset order and each trigger
		// in turn, with one loaded target behaviour per target.
		Run("click UI/CheckAssetsButton");
		Assert.Equal(new[] { "PlaneVideo(Clone)", "PlaneVideo(Clone)", "FullScreenVideo(Clone)" }, Targets());
		Assert.Equal(3, Scenes.Tracker.LoadedTargetBehaviours.Count);
	}

	[Fact]
	public void BuildingAgainAddsOnlyTheAssetsNotYetBuilt ()
	{
		Publish(Asset("Green", 6, "Green.mp4", active: 0), Asset("Intro", 1, "Intro.mp4"),
			Asset("Poster", 2, "Poster.mp4", triggers: new[] { "Poster.png", "Extra.png" }));
		DownloadAll();
		// Without its trigger images Poster is skipped at start, leaving only Intro's target.
		File.Delete(DataFolder + "/Poster.png");
		File.Delete(DataFolder + "/Extra.png");
		Run("wait 0.1");
		Assert.Equal(new[] { "FullScreenVideo(Clone)" }, Targets());

		DownloadAll();
		// The second send finds every asset built and adds nothing; Poster's two targets follow
		// Intro's and the tracker holds three behaviours.
		Run("send AR/CMS createEasyarPrefabs");
		Run("send AR/CMS createEasyarPrefabs");
		Assert.Equal(new[] { "FullScreenVideo(Clone)", "PlaneVideo(Clone)", "PlaneVideo(Clone)" }, Targets());
		Assert.Equal(3, Scenes.Tracker.LoadedTargetBehaviours.Count);
	}

	[Fact]
	public void RefreshBuildsTheTargetsFromTheDataFolderAsItIsNow ()
	{
		StartWithAll();
		Assert.Equal(6, Targets().Length);
		File.Delete(DataFolder + "/Green.png");
		// The CMS JSON is unchanged, so the check only shows the up-to-date message; refresh then
		// rebuilds from the data folder as it now is, dropping Green and hiding the message.
		Run("click UI/UpdateButton");
		Run("wait 0.1");
		Assert.True(Active("UI/UpToDateMessage"));
		Run("click UI/RefreshButton");
		Assert.Equal(5, Targets().Length);
		Assert.DoesNotContain("GreenVideo(Clone)", Targets());
		Assert.Equal(5, Scenes.Tracker.LoadedTargetBehaviours.Count);
		Assert.False(Active("UI/UpToDateMessage"));
	}

	[Fact]
	public void VideoTargetsPlayWhileSeen ()
	{
		StartWithAll();
		VideoPlayer video = Scenes.Cms.videoPlayer;
		// Each video mode plays its own file from the data folder while seen and hides the
		// crosshair; losing the target stops playback and shows the crosshair again.
		foreach (string target in new[] { "Intro", "Poster", "TV", "Green" })
		{
			See(target);
			Assert.True(video.isPlaying);
			Assert.Equal("file://" + DataFolder + "/" + target + ".mp4", video.url);
			Assert.False(Active("UI/CrossHair"));
			See(null);
			Assert.False(video.isPlaying);
			Assert.True(Active("UI/CrossHair"));
		}
		// Poster also plays its audio, shows its plane and hands its four info links to the pad's
		// bar; losing it stops the audio, empties the phone's bar and hides the content.
		See("Poster");
		Assert.True(Active("AR/Targets/PlaneVideo(Clone)/Content/Plane"));
		Assert.Equal("Poster.mp3", Scenes.Cms.audioSource.clip.name);
		Assert.True(Scenes.Cms.audioSource.isPlaying);
		Assert.Equal(4, Scenes.Cms.iPadBottomBar.links.Count);
		See(null);
		Assert.False(Scenes.Cms.audioSource.isPlaying);
		Assert.Empty(Scenes.Cms.iPhoneBottomBar.links);
		Assert.False(Active("AR/Targets/PlaneVideo(Clone)/Content"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void MissingFilesShowNotAvailable ()
	{
		StartWithAll();
		// The files go after the targets are built, so the targets stay, and finding each one
		// shows the not-available notice: one video, one model bundle and one island bundle.
		foreach (string file in new[] { "Green.mp4", "Model.bundle", "Island.bundle" })
			File.Delete(DataFolder + "/" + file);
		foreach (string target in new[] { "Green", "Model", "Island" })
		{
			See(target);
			Assert.True(Active("UI/NotAvailable"));
			See(null);
			Assert.False(Active("UI/NotAvailable"));
		}
		Assert.False(Scenes.Cms.videoPlayer.isPlaying);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ModelTargetShowsClosesAndHidesItsModel ()
	{
		// A second model target, built after the one seen.
		Publish(All().Append(Asset("Extra", 4, model: "Model.bundle")).ToArray());
		DownloadAll();
		Run("wait 0.1");
		See("Model");
		// The bundle is loaded under the target's content, and root/Body comes from the
		// Model.bundle listing.
		const string model = "AR/Targets/Model(Clone)/Content/Model(Clone)";
		Assert.True(Active(model + "/root/Body"));
		Assert.True(Active("UI/CloseButton"));
		Assert.True(Scenes.Cms.audioSource.isPlaying);
		// Closing hides the model, the close button and the audio while the target is still in
		// view; losing the target then removes the loaded model, and finding it again loads it
		// anew.
		Run("click UI/CloseButton");
		Assert.False(Active(model));
		Assert.False(Active("UI/CloseButton"));
		Assert.False(Scenes.Cms.audioSource.isPlaying);
		See(null);
		Assert.Null(EngineHost.Find(model));
		See("Model");
		Assert.True(Active(model));
		Assert.Empty(Errors);
	}

	[Fact]
	public void IslandShowRunsOnGameTime ()
	{
		StartWithAll();
		// Counting beforehand shows that one find adds exactly one assignment, keyed island
		// viewed.
		int pushes = PushNotificationsUtilities.Instance.Assignments.Count;
		See("Island");
		Assert.True(Scenes.Cms.audioSource.isPlaying);
		Assert.Equal("island viewed", PushNotificationsUtilities.Instance.Assignments.Last().Key);
		Assert.Equal(pushes + 1, PushNotificationsUtilities.Instance.Assignments.Count);
		string island = Island + "Island(Clone)/root/Island2";
		// Times run from the camera change 0.2 s earlier: at about 7 s the island is hidden while
		// the first logo fades.
		Run("wait 7");
		Assert.False(Active(island));
		Assert.InRange(Get<SpriteRenderer>(Island + "IslandShow(Clone)/Logo1").color.a, 0.1f, 1);
		// By about 10 s the island is shown at height 0 and the sea's green lies between 0.6 and
		// 0.8.
		Run("wait 3");
		Assert.True(Active(island));
		Assert.Equal(0, EngineHost.Find(island).transform.localPosition.y);
		Color sea = Get<Renderer>(Island + "Island(Clone)/root/Mar/sea").material.GetColor("_BaseColor");
		Assert.InRange(sea.g, 0.6f, 0.8f);
		// By about 21 s the pool's water has risen to between 0.5 and 0.55.
		Run("wait 11");
		Assert.InRange(EngineHost.Find(island + "/Group001/poolWaterLevel").transform.localPosition.y, 0.5f, 0.55f);
		// By about 26 s at least one of the four bursts plays and the first caption shows; 8 s
		// later it has faded and the second caption's text shows.
		Run("wait 5");
		Assert.Contains(Enumerable.Range(1, 4), i => Get<ParticleSystem>(Island + "IslandShow(Clone)/Particles/Burst" + i).isPlaying);
		string caption = Island + "IslandShow(Clone)/Captions/Caption";
		Assert.InRange(Get<UITexture>(caption + "1").alpha, 0.5f, 1);
		Assert.InRange(Get<UnityEngine.UI.Text>(caption + "1").color.a, 0.5f, 1);
		Run("wait 8");
		Assert.InRange(Get<UITexture>(caption + "1").alpha, 0, 0.5f);
		Assert.InRange(Get<UnityEngine.UI.Text>(caption + "2").color.a, 0.1f, 1);

		// playAnimation takes a bool that starts or stops the island's Animation.
		Run("send " + Island + "IslandShow(Clone) playAnimation true");
		Assert.True(Get<Animation>(island).isPlaying);
		Run("send " + Island + "IslandShow(Clone) playAnimation false");
		Assert.False(Get<Animation>(island).isPlaying);

		// Losing the target stops the audio, destroys the show, hides the loaded island and
		// empties the phone bar's links.
		See(null);
		Assert.False(Scenes.Cms.audioSource.isPlaying);
		Assert.Null(EngineHost.Find(Island + "IslandShow(Clone)"));
		Assert.False(Active(Island + "Island(Clone)"));
		Assert.Empty(Scenes.Cms.iPhoneBottomBar.links);

		// Found again: the kept copy plays, the loaded model goes, and the page view is logged.
		See("Island");
		Assert.True(Active(Island + "Island(Clone)(Clone)"));
		Assert.Null(EngineHost.Find(Island + "Island(Clone)"));
		Assert.True(Active(Island + "IslandShow(Clone)"));
		// Only one page view is on record though the target was found twice, and it carries the
		// asset name and the platform.
		Assert.Equal(new[] { "Island | android" }, Get<GoogleScript>("AR/Analytics").PageViews);
		Assert.Empty(Errors);
	}

	[Fact]
	public void IslandShowStopsWhereverItIsAndAQuickFindAgainStillShowsIt ()
	{
		StartWithAll();
		// The target holds a child after its content root, and is found, lost and found again while
		// the model loads.
		Scenes.Obj("Frame", EngineHost.Find("AR/Targets/Island(Clone)"));
		Run("camera " + DataFolder + "/Island.png");
		Run("camera none");
		See("Island");
		// Despite the quick changes, the loaded island shows and no not-available notice appears.
		Assert.True(Active(Island + "Island(Clone)"));
		Assert.False(Active("UI/NotAvailable"));

		// Stopped while it waits for its texts, the show starts none of its later steps.
		const string pool = "/root/Island2/Group001/poolWaterLevel";
		Run("wait 5");
		Run("send " + Island + "IslandShow(Clone) callStopSequence");
		Run("wait 20");
		Assert.Equal(0, EngineHost.Find(Island + "Island(Clone)" + pool).transform.localPosition.y);
		Assert.DoesNotContain(Enumerable.Range(1, 4), i => Get<ParticleSystem>(Island + "IslandShow(Clone)/Particles/Burst" + i).isPlaying);
		Assert.Equal(0, Get<UITexture>(Island + "IslandShow(Clone)/Captions/Caption1").alpha);

		// Stopped while the pool fills, the water stays at the start.
		See(null);
		See("Island");
		// The stop comes 20.4 s after this find, just under a second before the island test sees
		// the pool risen.
		Run("wait 20.2");
		Run("send " + Island + "IslandShow(Clone) callStopSequence");
		Run("wait 1");
		// The check reads the kept copy, Island(Clone)(Clone), which is what a second find shows
		// instead of the loaded model.
		Assert.Equal(0, EngineHost.Find(Island + "Island(Clone)(Clone)" + pool).transform.localPosition.y);
		Assert.Empty(Errors);
	}

	[Fact]
	public void IconBarSizesItsButtonsFromTheBarAndTheIcons ()
	{
		StartWithAll();
		See("Poster");
		// The phone bar in portrait is 1080 wide, so each of the four buttons is 1080 / 4 = 270
		// wide, and 201 high.
		UISprite win = Get<UISprite>(PhoneBar + "fourButtons/midRightButton4");
		Assert.Equal(new[] { 270, 201 }, new[] { win.width, win.height });
		Assert.Equal("https://example.org/Win", win.GetComponent<webviewButton>().url);
		UITexture icon = Get<UITexture>(PhoneBar + "fourButtons/midRightButton4/container/texture");
		// Icons keep their shape and grow or shrink to fit the button: Win, 300 x 100, is held by
		// the width to 270 x 90, and Buy, 64 x 64, by the height to 201 x 201.
		Assert.Equal(new[] { 270, 90 }, new[] { icon.width, icon.height });
		UITexture buy = Get<UITexture>(PhoneBar + "fourButtons/leftButton4/container/texture");
		Assert.Equal(new[] { 201, 201 }, new[] { buy.width, buy.height });
		// Learn (96 x 48) is smaller than its button but of a wider shape, so it takes the button's width.
		UITexture learn = Get<UITexture>(PhoneBar + "fourButtons/midLeftButton4/container/texture");
		Assert.Equal(new[] { 270, 135 }, new[] { learn.width, learn.height });
		// More has no icon, so its texture is hidden and its label shows the text.
		Assert.False(Active(PhoneBar + "fourButtons/rightButton4/container/texture"));
		Assert.Equal("More", Get<UILabel>(PhoneBar + "fourButtons/rightButton4/container/label").text);

		// In landscape the buttons become 1920 / 4 = 480 by 143, and the square icon follows the
		// new height.
		Run("turn landscape");
		Assert.Equal(new[] { 480, 143 }, new[] { win.width, win.height });
		Assert.Equal(new[] { 143, 143 }, new[] { buy.width, buy.height });
		See(null);
		// TV has a single link, so the bar switches to its one-button form across the full 1920
		// width.
		See("TV");
		Assert.False(Active(PhoneBar + "fourButtons"));
		Assert.Equal(1920, Get<UISprite>(PhoneBar + "oneButton/infoButton").width);
	}

	[Fact]
	public void InfoButtonOpensItsPageInTheWebView ()
	{
		StartWithAll();
		See("Poster");
		// midLeftButton4 is the second link, Learn.
		Run("click " + PhoneBar + "fourButtons/midLeftButton4");
		Assert.Equal("https://example.org/Learn", Object.FindObjectOfType<UniWebView>().Url);
		Assert.True(Active("UI/CloseWebView"));
		Run("click UI/CloseWebView");
		// Closing destroys the web view as well as hiding its close button.
		Assert.Null(Object.FindObjectOfType<UniWebView>());
		Assert.False(Active("UI/CloseWebView"));
	}

	[Fact]
	public void SpriteBarTakesItsIconsByName ()
	{
		// No app JSON is published here, yet the landscape links bar shows three sprite icons, so
		// they come from the scene itself.
		Run("wait 0.1");
		Run("turn landscape");
		const string bar = "UI/iPhoneUI/LinksBar/threeButtons/";
		Assert.Equal("Buy", Get<UISprite>(bar + "leftButton3/container/icon").spriteName);
		Assert.Equal("Learn", Get<UISprite>(bar + "midButton3/container/icon").spriteName);
		Assert.Equal("More", Get<UISprite>(bar + "rightButton3/container/icon").spriteName);
		Assert.Equal("https://example.org/shop", Get<webviewButton>(bar + "rightButton3").url);
		// Three buttons share the landscape width: 1920 / 3 = 640.
		Assert.Equal(640, Get<UISprite>(bar + "rightButton3").width);
	}

	[Fact]
	public void BarsWithoutBothContainersTakeTheScreensSizeHoweverTheAppStarts ()
	{
		// Reload restarts the scene at the given size and orientation, here landscape from the
		// start.
		Reload(1920, 1080, ScreenOrientation.LandscapeLeft);
		Run("wait 0.1");
		UISprite bar = Get<UISprite>(PhoneBar + "BottomBarBG");
		// The background takes the screen's width in each orientation, 143 high in landscape and
		// 201 in portrait, as the icon bar's buttons are.
		Assert.Equal(new[] { 1920, 143 }, new[] { bar.width, bar.height });
		Run("turn portrait");
		Assert.Equal(new[] { 1080, 201 }, new[] { bar.width, bar.height });

		// One container only: the bars are sized as with none.
		Reload(1080, 1920, ScreenOrientation.Portrait);
		// Only the landscape container is set, before the scene has started.
		Get<InfoLinksController>("UI/iPhoneUI/LinksBar").containerLandscape = Scenes.Add<UISprite>(Scenes.Obj("Container"));
		Run("wait 0.1");
		Assert.Equal(1080, Get<UISprite>("UI/iPhoneUI/LinksBar/BottomBarBG").width);
		Assert.Empty(Errors);
	}

	[Fact]
	public void FoundTargetDismissesScreensButTheTopBar ()
	{
		StartWithAll();
		Run("click UI/iPhoneUI/TopBar/Portrait/MenuButton");
		Run("click UI/iPhoneUI/Menu/Portrait/Info");
		Run("wait 0.2");
		Assert.True(Active("UI/iPhoneUI/Info/Portrait"));
		Assert.False(Active("UI/iPhoneUI/TopBar/Portrait"));
		// The screen's handler is on each target once, however many frames the screen was shown.
		System.Delegate found = (System.Delegate)typeof(ImageTargetBaseBehaviour).GetField("TargetFound", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).GetValue(Scenes.Tracker.LoadedTargetBehaviours[0]);
		Assert.Single(found.GetInvocationList(), d => d.Target == Get<orientationController>("UI/iPhoneUI/Info"));
		See("Intro");
		// Finding a target hides the info screen and brings back the top bar.
		Assert.False(Active("UI/iPhoneUI/Info/Portrait"));
		Assert.True(Active("UI/iPhoneUI/TopBar/Portrait"));
	}

	[Fact]
	public void DeviceButtonsFollowTheScreen ()
	{
		// The default 1080 x 1920 screen gets the phone's buttons.
		Assert.True(Active("UI/DeviceButtons/Phone"));
		Assert.False(Active("UI/DeviceButtons/Pad"));
		// setButtonMore takes the share URL, shows the more panel and hands the URL to its share
		// button; each dismiss message hides its panel.
		Run("send UI/DeviceButtons setButtonMore https://example.org/share");
		Assert.True(Active("UI/DeviceButtons/Phone/MorePanel"));
		Assert.Equal("https://example.org/share", Get<webviewButton>("UI/DeviceButtons/Phone/MorePanel/share").url);
		Run("send UI/DeviceButtons dismissButtonMore");
		Assert.False(Active("UI/DeviceButtons/Phone/MorePanel"));
		Run("send UI/DeviceButtons setButtonBears");
		Assert.True(Active("UI/DeviceButtons/Phone/Panel"));
		Run("send UI/DeviceButtons dismissButtonBears");
		Assert.False(Active("UI/DeviceButtons/Phone/Panel"));

		// A retina iPad, portrait or landscape, gets the pad's buttons.
		foreach (ScreenOrientation orientation in new[] { ScreenOrientation.Portrait, ScreenOrientation.LandscapeLeft })
		{
			bool portrait = orientation == ScreenOrientation.Portrait;
			// Width and height swap with the orientation.
			Reload(portrait ? 1536 : 2048, portrait ? 2048 : 1536, orientation);
			Assert.True(Active("UI/DeviceButtons/Pad"));
			Assert.False(Active("UI/DeviceButtons/Phone"));
		}
	}
}
