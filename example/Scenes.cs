using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the app's two scenes in code, as the editor's scene files would hold them. Each later part
/// of the scenes sits in its own partial file and joins through the partial methods below.
/// </summary>
public static partial class Scenes
{
	/// <summary>The scene the host loads first.</summary>
	public const int First = 0;

	/// <summary>The app JSON's address that ContentControllerEasyAR reads.</summary>
	public static string CmsAddress;

	public static void Register (string cmsAddress)
	{
		CmsAddress = cmsAddress;
		EngineHost.RegisterScene(0, BuildSplash);
		EngineHost.RegisterScene(1, BuildMain);
	}

	/// <summary>Scene 1's objects that several of its parts share, set while it is built.</summary>
	public static orientationHandler Handler;
	public static EasyAR.ImageTrackerBehaviour Tracker;
	public static ObjectsOnScreenKeeper PhoneKeeper, PadKeeper;
	public static GameObject HD, FullHD, UltraHD, SmallTab, Tab;
	public static CMSEasyARBehaviour Cms;
	public static ContentControllerEasyAR Content;
	public static GameObject Modal;

	static partial void BuildSplashObjects (GameObject root);
	static partial void BuildAR (GameObject root);
	static partial void BuildScreens (GameObject ui);
	static partial void BuildAssets (GameObject ui);

	/// <summary>Scene 0: the splash screen.</summary>
	public static void BuildSplash ()
	{
		BuildSplashObjects(Obj("UI"));
	}

	/// <summary>Scene 1: the main AR scene.</summary>
	public static void BuildMain ()
	{
		Camera camara = Add<Camera>(Obj("Main Camera"));
		camara.fieldOfView = 45;
		GameObject second = Obj("Camera2");
		cameraCopy copy = Add<cameraCopy>(second);
		copy.camara = camara;
		copy.camara2 = Add<Camera>(second);

		GameObject music = Obj("Music");
		AudioSource source = Add<AudioSource>(music);
		source.volume = 0;
		Add<VolumenMusica>(music).musica = source;

		Handler = Add<orientationHandler>(Obj("OrientationHandler"));
		GameObject ar = Obj("AR");
		Tracker = Add<EasyAR.ImageTrackerBehaviour>(Obj("ImageTracker", ar));
		Cms = Add<CMSEasyARBehaviour>(Obj("CMS", ar));
		Cms.easyarTriggersParent = Obj("Targets", ar).transform;
		Cms.videoPlayer = Add<UnityEngine.Video.VideoPlayer>(Obj("VideoPlayer", ar));
		Cms.audioSource = Add<AudioSource>(Obj("AudioSource", ar));
		// The CMS behaviour starts before the content controller, which builds targets through it.
		Content = Add<ContentControllerEasyAR>(Obj("ContentController", ar));
		Content.jsonURL = CmsAddress;

		// One device object is active, by the screen's short side; a tablet uses the iPad UI.
		GameObject ui = Obj("UI");
		GameObject devices = Obj("Devices", ui);
		int side = Mathf.Min(Screen.width, Screen.height);
		HD = Device("HD", devices, side == 720);
		FullHD = Device("FullHD", devices, side == 1080);
		UltraHD = Device("UltraHD", devices, side == 1440);
		SmallTab = Device("SmallTab", devices, side == 768);
		Tab = Device("Tab", devices, side == 1536);
		bool tablet = SmallTab.activeSelf || Tab.activeSelf;
		PhoneKeeper = Add<ObjectsOnScreenKeeper>(Obj("iPhoneUI", ui));
		PhoneKeeper.gameObject.SetActive(!tablet);
		PadKeeper = Add<ObjectsOnScreenKeeper>(Obj("iPadUI", ui));
		PadKeeper.gameObject.SetActive(tablet);

		Modal = Hidden("Modal", ui);
		Cms.modal = Modal;
		Cms.CrossHairImage = Content.crossHairTexture = Obj("CrossHair", ui);
		Cms.upToDateMessage = Hidden("UpToDateMessage", ui);
		Cms.notAvailable = Hidden("NotAvailable", ui);
		Cms.modelsLoadingSprite = Hidden("ModelsLoading", ui);
		Cms.closeButton = Hidden("CloseButton", ui);
		Add<UIButton>(Cms.closeButton).onClick.Add(new EventDelegate(Cms, "CloseTarget"));
		Cms.closeWebview = Hidden("CloseWebView", ui);
		Add<UIButton>(Cms.closeWebview).onClick.Add(new EventDelegate(Cms, "CloseWebView"));

		BuildAR(ar);
		BuildContact(ui);
		BuildScreens(ui);
		BuildAssets(ui);
	}

	static void BuildContact (GameObject ui)
	{
		GameObject contact = Obj("Contact", ui);
		ContactStateKeeper keeper = Add<ContactStateKeeper>(contact);
		keeper.NamePortrait = Input("NamePortrait", contact);
		keeper.ContactPortait = Input("ContactPortait", contact);
		keeper.CommentPortrait = Input("CommentPortrait", contact);
		keeper.NameLS = Input("NameLS", contact);
		keeper.ContactLS = Input("ContactLS", contact);
		keeper.CommentLS = Input("CommentLS", contact);
	}

	/// <summary>A new object in the scene, under parent when one is given.</summary>
	public static GameObject Obj (string name, GameObject parent = null)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.parent = parent.transform;
		return go;
	}

	static GameObject Device (string name, GameObject parent, bool active)
	{
		GameObject device = Obj(name, parent);
		device.SetActive(active);
		return device;
	}

	/// <summary>Sets a field by name, public or serialized private, as the editor's scene does.</summary>
	public static void SetField (object target, string field, object value)
	{
		target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
	}

	/// <summary>A new object that starts inactive.</summary>
	public static GameObject Hidden (string name, GameObject parent = null)
	{
		return Device(name, parent, false);
	}

	public static T Add<T> (GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>A text field: an object with a UIInput.</summary>
	public static UIInput Input (string name, GameObject parent)
	{
		return Add<UIInput>(Obj(name, parent));
	}
}
