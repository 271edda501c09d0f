using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene 1's AR core: the target prefabs that CMSEasyARBehaviour builds from the app JSON, the island
/// show, the info-link bottom bars, the content buttons and the device buttons.
/// </summary>
public static partial class Scenes
{
	static partial void BuildAR (GameObject root)
	{
		Cms.easyarFullscrvideoPrefab = TargetPrefab<FullScreenControllerEasyAR>("FullScreenVideo").gameObject;
		Cms.easyarPlanevideoPrefab = TargetPrefab<PlaneVideoControllerEasyAR>("PlaneVideo", "Plane");
		Cms.easyarSamsungtvPrefab = TargetPrefab<SamsungTvControllerEasyAR>("SamsungTv", "Tv", "Screen");
		Cms.easyarGreenVideoPrefab = TargetPrefab<GreenVideoControllerEasyAR>("GreenVideo", "GreenScreen");
		Cms.easyarModelPrefab = TargetPrefab<DownloadedModelControllerEasyAR>("Model");
		IslandDownloadedModelControllerEasyAR island = TargetPrefab<IslandDownloadedModelControllerEasyAR>("Island");
		// The island's model and show go under the content root's first child.
		Obj("Anchor", island.transform.GetChild(0).gameObject);
		island.residentObjectPrefab = IslandShow();
		Cms.easyarIslandPrefab = island;
		Add<GoogleScript>(Obj("Analytics", root));

		GameObject ui = EngineHost.Find("UI");
		Cms.iPhoneBottomBar = InfoBar<InfoLinksAndIconsController>("BottomBar", PhoneKeeper.gameObject);
		Cms.iPadBottomBar = InfoBar<InfoLinksAndIconsController>("BottomBar", PadKeeper.gameObject);
		InfoLinksController links = InfoBar<InfoLinksController>("LinksBar", PhoneKeeper.gameObject);
		links.links.AddRange(new[] { "https://example.org/buy", "https://example.org/learn", "https://example.org/shop" });
		links.icons = new[] { "Buy", "learn", "Shop" };

		GameObject update = Obj("UpdateButton", ui);
		Add<UIButton>(update);
		UpdateButtonScript button = Add<UpdateButtonScript>(update);
		button.thisObject = update;
		button.contentControllerEasyAR = Content;
		button.crossHairTexture = Cms.CrossHairImage;
		button.modal = Modal;
		button.screenkeeper_iPad = PadKeeper;
		button.screenkeeperOthers = PhoneKeeper;
		Content.updateButton = button;
		UpdateMessageButtonScript message = Add<UpdateMessageButtonScript>(Obj("UpdateMessageButton", ui));
		message.thisObject = message.gameObject;
		message.ContentControllerEasyAR = Content;
		message.loadingObject = Cms.modelsLoadingSprite;
		RefreshScript refresh = Add<RefreshScript>(Obj("RefreshButton", ui));
		refresh.controller = Content;
		refresh.TheMessage = Cms.upToDateMessage;
		Add<CheckConfigurationFileScript>(Obj("CheckAssetsButton", ui));

		setButtonByDevice device = Add<setButtonByDevice>(Obj("DeviceButtons", ui));
		device.padButtons = DevicePanel("Pad", device.gameObject);
		device.phoneButtons = DevicePanel("Phone", device.gameObject);

	}

	/// <summary>A target prefab: its behaviour and a first child, the content root, holding the content's parts.</summary>
	static T TargetPrefab<T> (string name, params string[] parts) where T : Component
	{
		GameObject prefab = EngineHost.Prefab(name);
		GameObject content = Obj("Content", prefab);
		foreach (string part in parts)
			Add<Renderer>(Obj(part, content));
		return Add<T>(prefab);
	}

	/// <summary>The island show's prefab that the island target puts beside the model: IslandController and its helpers.</summary>
	static GameObject IslandShow ()
	{
		GameObject show = EngineHost.Prefab("IslandShow");
		IslandController controller = Add<IslandController>(show);
		moveOffSet water = Add<moveOffSet>(Obj("WaterTint", show));
		water.color1 = new Color(0.1f, 0.3f, 0.6f);
		water.color1_spc = new Color(0.5f, 0.5f, 0.5f);
		water.color2 = new Color(0.2f, 0.8f, 0.7f);
		water.color2_spc = Color.white;
		controller.watertintController = water;

		island_emerged rise = Add<island_emerged>(Obj("Emerge", show));
		rise.island_posIni = ShowPoint("Start", rise.gameObject, -1);
		rise.island_posEnd = ShowPoint("End", rise.gameObject, 0);
		rise.particulas = Obj("Splash", rise.gameObject);
		Add<Renderer>(rise.particulas);
		Add<ParticleSystem>(rise.particulas);
		controller.islandMovementController = rise;

		logoControl[] logos = new logoControl[3];
		for (int i = 0; i < 3; i++)
		{
			logos[i] = Add<logoControl>(Obj("Logo" + (i + 1), show));
			logos[i].imagen = Add<SpriteRenderer>(logos[i].gameObject);
			logos[i].time_ = 5 + 2 * i;
		}
		controller.firstLogo = logos[0];
		controller.secondLogo = logos[1];
		controller.thirdLogo = logos[2];

		particulasEmision bursts = Add<particulasEmision>(Obj("Particles", show));
		bursts.particulas = new ParticleSystem[4];
		for (int i = 0; i < 4; i++)
			bursts.particulas[i] = Add<ParticleSystem>(Obj("Burst" + (i + 1), bursts.gameObject));
		controller.islandParticlesController = bursts;

		// Each caption fades through both of its scripts, which take textosControl's messages alike.
		textosControl captions = Add<textosControl>(Obj("Captions", show));
		captions.textos = new GameObject[5];
		for (int i = 0; i < 5; i++)
		{
			GameObject caption = captions.textos[i] = Obj("Caption" + (i + 1), captions.gameObject);
			Add<UITexture>(caption).alpha = 0;
			Add<IslandTextScript>(caption);
			UnityEngine.UI.Text text = Add<UnityEngine.UI.Text>(caption);
			text.text = "Caption " + (i + 1);
			text.color = new Color(1, 1, 1, 0);
			Add<textoAlpha>(caption).textos = new[] { text };
		}
		controller.islandTextsController = captions;

		IslandPoolController pool = Add<IslandPoolController>(Obj("Pool", show));
		pool.initialPos = ShowPoint("Empty", pool.gameObject, 0);
		pool.EndPosition = ShowPoint("Full", pool.gameObject, 0.5f);
		controller.islandPoolController = pool;

		GameObject sea = Obj("Sea", show);
		Add<Renderer>(sea);
		Add<piscinaOffset>(sea).mar = sea;
		controller.light = Hidden("Light", show);
		return show;
	}

	static Transform ShowPoint (string name, GameObject parent, float y)
	{
		Transform point = Obj(name, parent).transform;
		point.localPosition = new Vector3(0, y, 0);
		return point;
	}

	/// <summary>
	/// A bottom bar of info links: its background and the four, three, two and one button groups, set
	/// on the bar's fields of those names (the two bar controllers name them alike).
	/// </summary>
	static T InfoBar<T> (string name, GameObject parent) where T : Component
	{
		GameObject bar = Obj(name, parent);
		T controller = Add<T>(bar);
		UISprite background = Add<UISprite>(Obj("BottomBarBG", bar));
		Add<UIAnchor>(background.gameObject);
		SetField(controller, "BottomBarBG", background);
		SetField(controller, "links", new List<string>());
		string[] groups = { "fourButtons", "threeButtons", "twoButtons", "oneButton" };
		string[][] buttons = {
			new[] { "leftButton4", "midLeftButton4", "midRightButton4", "rightButton4" },
			new[] { "leftButton3", "midButton3", "rightButton3" },
			new[] { "leftButton2", "rightButton2" },
			new[] { "infoButton" },
		};
		for (int i = 0; i < groups.Length; i++)
		{
			GameObject group = Hidden(groups[i], bar);
			SetField(controller, groups[i], group);
			foreach (string button in buttons[i])
				SetField(controller, button, InfoButton(button, group));
		}
		return controller;
	}

	/// <summary>An info button: a sprite anchored in the bar that opens its link, with an icon, a texture and a label.</summary>
	static UISprite InfoButton (string name, GameObject group)
	{
		GameObject go = Obj(name, group);
		UISprite sprite = Add<UISprite>(go);
		Add<UIAnchor>(go);
		webviewButton button = Add<webviewButton>(go);
		GameObject container = Obj("container", go);
		Add<UISprite>(Obj("icon", container));
		button.myFullTexture = Add<UITexture>(Obj("texture", container));
		button.myFullLabel = Add<UILabel>(Obj("label", container));
		button.myWidget = sprite;
		return sprite;
	}

	/// <summary>One device's buttons for setButtonByDevice: Panel and MorePanel with its share button.</summary>
	static GameObject DevicePanel (string name, GameObject parent)
	{
		GameObject panel = Hidden(name, parent);
		Hidden("Panel", panel);
		Add<webviewButton>(Obj("share", Hidden("MorePanel", panel)));
		return panel;
	}
}
