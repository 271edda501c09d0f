/*
 * Builds scene 0 under its UI object: a splash controller with a 540x960 portrait texture and a
 * 960x540 landscape one, whose objects also serve as its two splash screens, a two-second wait,
 * and a permission request with its label.
 */
using UnityEngine;

/// <summary>Scene 0: the splash, a portrait and a landscape variant, and the permission request with its label.</summary>
public static partial class Scenes
{
	static partial void BuildSplashObjects (GameObject root)
	{
		GameObject splash = Obj("Splash", root);
		SplashScreenController controller = Add<SplashScreenController>(splash);
		controller.portraitTexture = SplashTexture("Portrait", splash, 540, 960);
		controller.landscapeTexture = SplashTexture("Landscape", splash, 960, 540);
		controller.portraitSplashscreen = controller.portraitTexture.gameObject;
		controller.landscapeSplashscreen = controller.landscapeTexture.gameObject;
		controller.secondsToWait = 2;

		GameObject permissions = Obj("Permissions", root);
		Add<PermissionRequestScript>(permissions).label = Add<UILabel>(Obj("Label", permissions));
	}

	static UITexture SplashTexture (string name, GameObject parent, int width, int height)
	{
		// The callers pass the same two sizes, swapped for the two orientations.
		UITexture texture = Add<UITexture>(Obj(name, parent));
		texture.width = width;
		texture.height = height;
		return texture;
	}
}
