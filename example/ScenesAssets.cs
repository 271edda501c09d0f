using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scene 1's selecting-assets screen: its controller, the scroll view and grid that the rows fill,
/// the "all content" row, the row prefab, and the buttons that open and close the screen.
/// </summary>
public static partial class Scenes
{
	static partial void BuildAssets (GameObject ui)
	{
		UISprite Sprite (string name, GameObject parent, string spriteName)
		{
			UISprite sprite = Add<UISprite>(Obj(name, parent));
			sprite.spriteName = spriteName;
			return sprite;
		}

		// A row: a wide widget with its collider, a loading circle, the selection sprite, a sprite
		// that pulses once its files are in, a modal, the name and the download (toggle) button.
		AssetRowScript Row (GameObject go)
		{
			AssetRowScript row = Add<AssetRowScript>(go);
			row.widget = Add<UIWidget>(go);
			Add<BoxCollider>(go);
			AspectRatioController ratio = Add<AspectRatioController>(go);
			ratio.aspectRatio = 5;
			ratio.multiplier = 2;
			row.loadingCircle = Sprite("LoadingCircle", go, "LoadingCircle");
			row.loadingCircle.fillAmount = 0;
			row.sprite = Sprite("Sprite", go, "UnselectedAsset");
			UISprite flashing = Sprite("FlashingSprite", go, "Downloaded");
			flashing.alpha = 0;
			row.flashingSprite = Add<TweenSpriteColor>(flashing.gameObject);
			SetField(row.flashingSprite, "sprite", flashing);
			SetField(row.flashingSprite, "tweenAlphaTo", 255f);
			SetField(row.flashingSprite, "byhowMuchAlpha", 25.5f);
			SetField(row.flashingSprite, "playTimes", 3);
			row.modal = Hidden("Modal", go);
			row.assetName = Add<UILabel>(Obj("Name", go));
			GameObject toggle = Obj("ToggleButton", go);
			Add<BoxCollider>(toggle);
			Add<AssetRowToggleButtnScript>(toggle).asset = row;
			row.links = new List<string>();
			row.allOtherAssets = new List<AssetRowScript>();
			return row;
		}

		GameObject screen = Hidden("SelectingAssets", ui);
		SelectingAssetsController controller = Add<SelectingAssetsController>(screen);
		GameObject scroll = Obj("Scroll", screen);
		Add<UIScrollView>(scroll);
		controller.scroll = Add<UIWidget>(scroll);
		controller.scroll.width = 1000;
		controller.scroll.height = 1400;
		controller.grid = Add<UIGrid>(Obj("Grid", scroll));
		controller.assetRowPrefab = Row(EngineHost.Prefab("AssetRow"));

		AssetRowScript all = controller.allContentRow = Row(Obj("AllContent", screen));
		all.isAllContent = true;
		all.assetName.text = "All content";
		all.scroll = controller.scroll;
		all.grid = controller.grid;
		all.LoadAllContentAssetRow = all;
		all.controller = Content;

		GameObject close = Obj("CloseButton", screen);
		Add<BoxCollider>(close);
		CloseSelectingAssetsScreenScript closer = Add<CloseSelectingAssetsScreenScript>(close);
		closer.toHideObject = screen;
		closer.selectingAssetsController = controller;

		GameObject open = Obj("AssetsButton", ui);
		Add<BoxCollider>(open);
		SetField(Add<CloseScreen>(open), "toShowObject", screen);
	}
}
