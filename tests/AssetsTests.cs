/*
 * Each test writes an app.json whose asset files sit in a cms folder inside the test's data
 * folder. It then opens the assets panel through the host's click and wait commands and reads the
 * rows' components, the log and the data folder. Asset builds one asset's JSON and writes its
 * files. App wraps the assets and must run before the first Run. Open shows the panel so that Row,
 * Rows and AssertLayout have rows to find. A download counts only when the copied file holds the
 * exact text Asset wrote, and log lines are counted by exact match.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// The selecting-assets screen: its rows per tag, their downloads from a stand-in CMS in the test's
/// own folder (file:// links), the all-content row, selection and closing.
/// </summary>
public class AssetsTests : SceneTest
{
	/// <summary>
	/// Grid keeps its trailing slash so that a tag, or a tag plus a child path, can be appended to
	/// it; Rows trims the slash before Find.
	/// </summary>
	const string Panel = "UI/SelectingAssets";
	const string Grid = Panel + "/Scroll/Grid/";
	const string All = Panel + "/AllContent";
	/// <summary>
	/// cms sits inside DataFolder, so the recursive delete in Dispose removes it along with the
	/// data folder.
	/// </summary>
	readonly string cms;

	public AssetsTests ()
	{
		cms = Path.Combine(DataFolder, "cms");
		Directory.CreateDirectory(cms);
	}

	/// <summary>
	/// Saves the app JSON as the data folder's app.json, which the content controller reads at start
	/// (before the first frame, so before any Run).
	/// </summary>
	void App (params string[] assets)
	{
		File.WriteAllText(Path.Combine(DataFolder, "app.json"), "{ \"apps\": [ { \"assets\": [ " + string.Join(", ", assets) + " ] } ] }");
	}

	/// <summary>
	/// An asset whose first file is its trigger, an .mp4 its video, and the others its info images; each
	/// file is written to the CMS folder but those named "missing".
	/// </summary>
	string Asset (string tag, string name, int mode, params string[] files)
	{
		foreach (string file in files.Where(f => !f.StartsWith("missing")))
			File.WriteAllText(Path.Combine(cms, file), "bytes of " + file);
		Func<string, string> link = f => "\"file://" + Path.Combine(cms, f) + "\"";
		// Skip(1) keeps the trigger out of the video search, and only the first .mp4 after the
		// trigger becomes the video.
		string video = files.Skip(1).FirstOrDefault(f => f.EndsWith(".mp4"));
		// With no video, f != null holds for every file, so all files after the trigger become
		// info entries; Asset("island", "Island", 5, "island.png", "buy.png", "map.png") gives two
		// info images and the video "null".
		string info = string.Join(", ", files.Skip(1).Where(f => f != video).Select(f => "{ \"link\": \"https://example.org\", \"label\": \"Buy\", \"image\": " + link(f) + " }"));
		// name and tag are spliced into the JSON as they are, so they must not hold quotes.
		return "{ \"name\": \"" + name + "\", \"tag\": \"" + tag + "\", \"active\": 1, \"mode\": " + mode
			+ ", \"triggers\": [ " + link(files[0]) + " ], \"video\": " + (video == null ? "\"null\"" : link(video)) + ", \"audio\": \"\", \"model\": \"null\", \"info\": [ " + info
			+ " ], \"location\": [0, 0, 0], \"rotation\": [0, 0, 0], \"scale\": [1, 1, 1] }";
	}

	void Open ()
	{
		// The first wait lets the first frame read app.json; the last wait gives the panel time to
		// build its rows before the test looks at them.
		Run("wait 0.1");
		Run("click UI/AssetsButton");
		Run("wait 0.1");
	}

	static AssetRowScript Row (string tag)
	{
		// Each row is named by its tag under the grid.
		return Get<AssetRowScript>(Grid + tag);
	}

	static string[] Rows ()
	{
		Transform grid = EngineHost.Find(Grid.TrimEnd('/')).transform;
		// Child order is kept, so callers can assert the order of the rows and not just which rows
		// exist.
		return Enumerable.Range(0, grid.childCount).Select(i => grid.GetChild(i).name).ToArray();
	}

	int Count (string line)
	{
		// Log holds the text of every message, so only exact whole-line matches are counted.
		return Log.Count(l => l == line);
	}

	bool Downloaded (string file)
	{
		string path = Path.Combine(DataFolder, file);
		// Downloads land under their bare file name in the data folder; matching the text Asset
		// wrote shows the content was copied and not just that a file was created.
		return File.Exists(path) && File.ReadAllText(path) == "bytes of " + file;
	}

	static void AssertLayout (AssetRowScript row, float ratio, int height)
	{
		// Width stays 1000 and height is width divided by ratio: ratio 5 gives 200 and ratio 10
		// gives 100. The collider is centred at half the width, and each grid cell is the row
		// height plus 10.
		Assert.Equal(ratio, row.widget.aspectRatio);
		Assert.Equal(1000, row.widget.width);
		Assert.Equal(height, row.widget.height);
		Assert.Equal(new Vector3(1000, height, 0), row.GetComponent<BoxCollider>().size);
		Assert.Equal(new Vector3(500, 0, 0), row.GetComponent<BoxCollider>().center);
		Assert.Equal(height + 10, row.grid.cellHeight);
		Assert.Equal(1000, row.grid.cellWidth);
	}

	[Fact]
	public void OpeningMakesOneRowPerTagInTagOrderLaidOutAgainOnATurn ()
	{
		// Two plane assets share one tag and come first in the JSON, yet the rows come out as
		// island then plane, and the all-content row lists two rows, not three assets.
		App(Asset("plane", "A plane video with a rather long name", 2, "plane.png"), Asset("island", "Island", 5, "island.png"),
			Asset("plane", "Another plane", 2, "plane2.png"));
		Open();
		Assert.Equal(new[] { "island", "plane" }, Rows());
		Assert.Equal("Island", Row("island").assetName.text);
		AssetRowScript plane = Row("plane");
		// The long name keeps its first 20 characters, "A plane video with a", followed by "...".
		Assert.Equal("A plane video with a...", plane.assetName.text);
		Assert.Equal(2, Get<AssetRowScript>(All).allOtherAssets.Count);
		AssertLayout(plane, 5, 200);
		AssertLayout(Get<AssetRowScript>(All), 5, 200);

		// Landscape doubles the ratio and halves the height; turning back to portrait restores 5
		// and 200.
		Run("turn landscape");
		AssertLayout(plane, 10, 100);
		Run("turn portrait");
		AssertLayout(plane, 5, 200);
		// The handler's flip keeps the landscape layouts in portrait.
		Scenes.Handler.flip = true;
		Run("turn landscape");
		Run("turn portrait");
		AssertLayout(plane, 10, 100);
		Assert.Empty(Errors);
	}

	[Fact]
	public void DownloadingATagWritesItsFilesFillsTheCircleAndPulsesOnce ()
	{
		App(Asset("island", "Island", 5, "island.png", "buy.png", "map.png"), Asset("tv", "TV", 3, "tv.png"));
		Open();
		// The toggle is clicked twice, yet only one downloadAssetFiles() line is expected below,
		// so a click on a row that is already downloading starts nothing new.
		Run("click " + Grid + "island/ToggleButton");
		Run("click " + Grid + "island/ToggleButton");
		UISprite flashing = Get<UISprite>(Grid + "island/FlashingSprite");
		float brightest = 0;
		// Sampling alpha every 0.1 s over 4 s catches the peak of the pulse, which must rise above
		// 0.5 and end at 0.
		for (int i = 0; i < 40; i++)
		{
			Run("wait 0.1");
			brightest = Math.Max(brightest, flashing.alpha);
		}

		AssetRowScript row = Row("island");
		Assert.True(new[] { "island.png", "buy.png", "map.png" }.All(Downloaded));
		// The absence of tv.png shows that only the clicked tag's files are fetched.
		Assert.False(File.Exists(Path.Combine(DataFolder, "tv.png")));
		Assert.Equal(1, row.loadingCircle.fillAmount);
		Assert.True(row.downloaded);
		Assert.False(Row("tv").downloaded);
		// The push line names the group as the tag followed by " downloaded".
		Assert.Equal(1, Count("Push: user assigned to group \"island downloaded\" (downloaded)"));
		Assert.Equal(1, Count("downloadAssetFiles()"));
		Assert.True(brightest > 0.5f);
		Assert.Equal(0, flashing.alpha);
		Assert.Equal(1, Count("finished beginCoroutine()"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void DownloadAllTakesEachRowOnceAndSumsTheirShares ()
	{
		App(Asset("a", "A", 1, "a1.png", "a2.png"), Asset("b", "B", 2, "b1.png"), Asset("c", "C", 3, "c1.png", "c2.png", "c3.png"));
		Open();
		Run("click " + All + "/ToggleButton");
		// b starts on its own while a downloads; the all-content row then waits for it.
		Run("click " + Grid + "b/ToggleButton");
		Run("wait 1");

		foreach (string tag in new[] { "a", "b", "c" })
		{
			Assert.True(Row(tag).downloaded, tag);
			Assert.True(Row(tag).modal.activeSelf, tag);
		}
		Assert.True(new[] { "a1.png", "a2.png", "b1.png", "c1.png", "c2.png", "c3.png" }.All(Downloaded));
		Assert.Equal(4, Count("downloadAssetFiles()"));
		// The range allows for rounding in the sum of the rows' shares.
		Assert.InRange(Get<AssetRowScript>(All).loadingCircle.fillAmount, 0.999f, 1f);
		Assert.Empty(Errors);
	}

	[Fact]
	public void AFailedLinkStopsItsRowShortAndTheNextRowStillDownloads ()
	{
		App(Asset("bad", "Bad", 1, "bad.png", "missing.png", "bad2.png"), Asset("good", "Good", 1, "good.png"));
		Open();
		Run("click " + All + "/ToggleButton");
		Run("wait 1");

		AssetRowScript bad = Row("bad");
		// The fill is about 1/3 because bad.png, the first of three files, finished, then
		// missing.png failed and bad2.png was never fetched.
		Assert.InRange(bad.loadingCircle.fillAmount, 0.33f, 0.34f);
		Assert.False(bad.downloaded);
		Assert.True(Downloaded("bad.png"));
		Assert.False(File.Exists(Path.Combine(DataFolder, "bad2.png")));
		Assert.Contains(Log, l => l.StartsWith("ERROR: ") && l.EndsWith("for link : file://" + Path.Combine(cms, "missing.png")));
		Assert.Equal(0, Count("Push: user assigned to group \"bad downloaded\" (downloaded)"));
		Assert.True(Row("good").downloaded);
		Assert.Empty(Errors);
	}

	[Fact]
	public void ARowThatFailsUnderTheAllContentRowLetsItGoOnAndCanBeTriedAgain ()
	{
		// Twelve files, whose slices of the circle add up to just short of 1.
		string[] twelve = Enumerable.Range(1, 12).Select(i => "good" + i + ".png").ToArray();
		App(Asset("bad", "Bad", 1, "bad.png", "missing.png"), Asset("good", "Good", 1, twelve));
		Open();
		// bad is started on its own first, so it is already running, and failing, while the
		// all-content row works through the rows.
		Run("click " + Grid + "bad/ToggleButton");
		Run("click " + All + "/ToggleButton");
		Run("wait 2");

		AssetRowScript bad = Row("bad");
		Assert.False(bad.downloaded);
		// Because downloading is false after the failure, the later click can start the row again.
		Assert.False(bad.downloading);
		Assert.True(Row("good").downloaded);
		Assert.True(twelve.All(Downloaded));

		// Writing the missing file into the cms folder makes the same link succeed on the retry.
		File.WriteAllText(Path.Combine(cms, "missing.png"), "bytes of missing.png");
		Run("click " + Grid + "bad/ToggleButton");
		Run("wait 0.5");
		Assert.True(bad.downloaded);
		Assert.True(Downloaded("missing.png"));
		Assert.Empty(Errors);
	}

	[Fact]
	public void SelectAssetTogglesTheRowsSprite ()
	{
		App(Asset("island", "Island", 5, "island.png"));
		Open();
		AssetRowScript row = Row("island");
		// send calls selectAsset on the row's object directly, and each call flips selected and
		// swaps the sprite.
		Run("send " + Grid + "island selectAsset");
		Assert.True(row.selected);
		Assert.Equal("SelectedAsset", row.sprite.spriteName);
		Run("send " + Grid + "island selectAsset");
		Assert.False(row.selected);
		Assert.Equal("UnselectedAsset", row.sprite.spriteName);
	}

	[Fact]
	public void ClosingRemovesTheRowsAndReopeningMakesThemAnew ()
	{
		App(Asset("island", "Island", 5, "island.png"), Asset("tv", "TV", 3, "tv.png"));
		Open();
		// Closing hides the panel and empties both the grid and the all-content row's list, and
		// reopening rebuilds each tag once instead of adding to old rows.
		Run("click " + Panel + "/CloseButton");
		Run("wait 0.1");
		Assert.False(EngineHost.Find(Panel).activeSelf);
		Assert.Empty(Rows());
		Assert.Empty(Get<AssetRowScript>(All).allOtherAssets);

		Open();
		Assert.Equal(new[] { "island", "tv" }, Rows());
		Assert.Equal(2, Get<AssetRowScript>(All).allOtherAssets.Count);
		Assert.Empty(Errors);
	}

	[Fact]
	public void CheckingAssetsAfterADownloadBuildsTheTagsTargetsWhichPlayInTheCamera ()
	{
		App(Asset("intro", "Intro", 1, "intro.png", "intro.mp4"), Asset("green", "Green", 6, "green.png", "green.mp4"));
		Open();
		Transform targets = Scenes.Cms.easyarTriggersParent;
		// Before any download, the check builds no targets.
		Run("click UI/CheckAssetsButton");
		Assert.Equal(0, targets.childCount);

		Run("click " + Grid + "green/ToggleButton");
		Run("wait 0.5");
		Run("click " + Panel + "/CloseButton");
		Run("click UI/CheckAssetsButton");
		Assert.Equal(1, targets.childCount);
		Assert.Equal("GreenVideo(Clone)", targets.GetChild(0).name);

		// The camera is shown the downloaded trigger from the data folder, and the video plays
		// from the data folder's copy; intro's trigger, which is not yet downloaded, plays
		// nothing.
		Run("camera " + Path.Combine(DataFolder, "green.png"));
		Run("wait 0.2");
		Assert.True(Scenes.Cms.videoPlayer.isPlaying);
		// The URL joins DataFolder and the file name with "/", not with Path.Combine.
		Assert.Equal("file://" + DataFolder + "/green.mp4", Scenes.Cms.videoPlayer.url);
		Run("camera " + Path.Combine(cms, "intro.png"));
		Run("wait 0.2");
		Assert.False(Scenes.Cms.videoPlayer.isPlaying);

		// Checking again after the first asset's download builds each downloaded asset once.
		Run("click UI/AssetsButton");
		Run("wait 0.1");
		Run("click " + Grid + "intro/ToggleButton");
		Run("wait 0.5");
		Run("click UI/CheckAssetsButton");
		Assert.Equal(2, targets.childCount);
		// intro comes first and green is not built a second time, so there are two children.
		Assert.Equal("FullScreenVideo(Clone)", targets.GetChild(0).name);
		Assert.Equal("GreenVideo(Clone)", targets.GetChild(1).name);
		Assert.Empty(Errors);
	}
}
