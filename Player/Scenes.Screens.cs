// The battle's screens in the main scene: the game UI (coins, timer, the two items bought with coins, pause),
// the pause screen, the result screen with its unlock tiles and fireworks, the fail screen, the ending after
// the last level, the reinforcement warning and the pointing hand of the battle's hints.
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildBattleScreens(GameObject ui)
	{
		GameUI(ui);

		GameObject pause = Obj("UI_GO_PauseUI", ui, 0, 0, 0.4f);
		sc.UI_GO_PauseUI = pause;
		Text(pause, "Title", "暂停");
		Button(pause, "ContinueGame");
		Button(pause, "RestartGame");
		Button(pause, "LoadBigMap");

		Result(ui);

		GameObject fail = Obj("UI_Go_GameFail", ui, 0, 0, 0.35f);
		sc.UI_Go_GameFail = fail;
		Add<GameFail>(fail).zoomAnim = Zoom(fail);
		Text(fail, "Title", "战败");
		Button(fail, "RestartGame");
		Button(fail, "LoadBigMap");

		GameObject end = Obj("UI_GO_JuBen_End", ui, 0, 0, 0.2f);
		sc.UI_GO_JuBen_End = end;
		EndManager ending = Add<EndManager>(end);
		ending.Background = Obj("Background", end, 0, 0, 0.05f);
		Look(ending.Background);
		ending.Gos = new UIGoBak[] { Piece(end, "End1", UIGoOccuerType.FromUp), Piece(end, "End2", UIGoOccuerType.Zoom),
			Piece(end, "End3", UIGoOccuerType.Aplha) };
		Text(ending.Gos[0].gameObject, "Text", "天下归一");
		Text(ending.Gos[1].gameObject, "Text", "汉室复兴");
		Text(ending.Gos[2].gameObject, "Text", "全剧终");

		GameObject warning = Obj("UI_Go_YuanBinTip", ui, 0, 0.3f, 0.3f);
		sc.UI_Go_YuanBinTip = warning;
		Zoom(warning);
		Add<UIYuanBinTip>(warning).showTime = 2;
		Text(warning, "Text", "敌军援兵将至");

		sc.UI_Gesture_Game = Gesture(ui, "UI_Gesture_Game");
		// The first tutorial map, built before the screens, points with this hand too.
		sc.GuideMap1.GetComponent<Guide_SmallMap1>().uigesture = sc.UI_Gesture_Game;
	}

	/// <summary>The coins, the timer, the two items with their prices and the pause button over the battlefield.</summary>
	static void GameUI(GameObject ui)
	{
		GameObject go = Obj("UI_GO_GameUI", ui, 0, 0, 0.4f);
		sc.UI_GO_GameUI = go;
		UIGame game = Add<UIGame>(go);
		game.GoldNumberShow = Numbers(go, "Gold");
		game.GoldNumberShow.transform.localPosition = new Vector3(-0.3f, 0.7f, 0);
		game.Items = new UIGameItem[] { Item(go, "ItemBingLi", ItemType.BingLi, "加兵", -0.3f), Item(go, "ItemBingDong", ItemType.BingDong, "冰冻", 0.3f) };
		sc.UI_GO_GameUI_ItemBingLi = game.Items[0].gameObject;
		sc.UI_GO_GameUI_ItemBingDong = game.Items[1].gameObject;
		Button(go, "PauseGame").transform.localPosition = new Vector3(0.42f, 0.7f, 0);
		GameObject time = Obj("Time", go, 0, 0.7f);
		Add<MapTimeShow>(time).numberShow = Numbers(time, "Numbers");
	}

	static UIGameItem Item(GameObject parent, string name, ItemType type, string title, float x)
	{
		GameObject go = Obj(name, parent, x, -0.65f);
		Sprite(go);
		UIGameItem item = Add<UIGameItem>(go);
		item.itemButton = Add<UIButton>(go);
		item.itemType = type;
		Text(go, "Title", title);
		item.numberShow = Numbers(go, "Price");
		return item;
	}

	/// <summary>
	/// The result screen: its own zoom, the three stars (the second and third zoom in only when earned), the
	/// statistics rows with their numbers, and the next levels' tiles; then the buttons and the fireworks.
	/// </summary>
	static void Result(GameObject ui)
	{
		GameObject go = Obj("UI_Go_GameSucess", ui, 0, 0, 0.35f);
		sc.UI_Go_GameSucess = go;
		GameSucessTongJi tongji = Add<GameSucessTongJi>(go);
		Text(go, "Title", "胜利");
		ZoomAnimFromZero[] zooms = new ZoomAnimFromZero[11];
		zooms[0] = Zoom(go);
		for (int i = 1; i <= 3; i++)
		{
			SpriteText star = Text(go, "Star" + i, "★");
			star.transform.localPosition = new Vector3(-0.2f + 0.1f * i, 0.45f, 0);
			zooms[i] = Zoom(star.gameObject);
		}
		tongji.Go_WanMei = Text(zooms[3].gameObject, "WanMei", "完美").gameObject;
		zooms[4] = Zoom(Text(go, "TongJi", "战斗统计").gameObject);
		tongji.NS_Qikaidesheng = Row(go, zooms, 5, "起开得胜");
		tongji.NS_Jirichenggong = Row(go, zooms, 6, "即日成功");
		tongji.NS_Yishaoshengduo = Row(go, zooms, 7, "以少胜多");
		GameObject line = Obj("Line", go, 0, -0.05f);
		Sprite(line);
		zooms[8] = Zoom(line);
		tongji.NS_Huodejingbi = Row(go, zooms, 9, "获得金币");
		tongji.UnlockParent = Obj("UnlockParent", go, 0, -0.3f);
		Text(tongji.UnlockParent, "Title", "新关卡");
		tongji.UnlockList = Add<UIScrollList>(Obj("UnlockList", tongji.UnlockParent, 0, -0.1f));
		zooms[10] = Zoom(tongji.UnlockParent);
		tongji.ZoomAnims = zooms;
		Button(go, "GoNextGuanKa");
		Button(go, "LoadBigMap");
		Button(go, "OpenStore");

		// A tile of a next level: a tap on it opens that level.
		GameObject item = Prefab("UnlockItem");
		GameSucessUnlockItem tile = Add<GameSucessUnlockItem>(item);
		GameObject button = Obj("NextCastle", item);
		tile.BtnInfo = Add<UIButtonAdditionalInfo>(button);
		tile.Tag = button.GetComponent<MyTag>();
		tile.Castle = Obj("Castle", item);
		Sprite(tile.Castle);
		tile.WuJiangCastle = Obj("WuJiangCastle", item);
		Sprite(tile.WuJiangCastle);
		tile.WuJiangPosScale = Obj("WuJiangPosScale", item);
		tile.CastleTitle = Text(item, "CastleTitle");
		sc.Prefab_GameSucessUnlockItem = item;

		sc.Prefab_FireworkBlue = Firework("FireworkBlue");
		sc.Prefab_FireworkRed = Firework("FireworkRed");
		sc.Prefab_FireworkGreen = Firework("FireworkGreen");
	}

	static NumberShow Row(GameObject parent, ZoomAnimFromZero[] zooms, int index, string title)
	{
		GameObject row = Obj("Row" + index, parent, 0, 0.5f - 0.07f * index);
		Text(row, "Title", title);
		NumberShow n = Numbers(row, "Number");
		n.transform.localPosition = new Vector3(0.2f, 0, 0);
		zooms[index] = Zoom(row);
		return n;
	}

	static GameObject Firework(string name)
	{
		GameObject go = Prefab(name);
		Add<fireworkControl>(go).Emitters = new ParticleEmitter[] { Add<ParticleEmitter>(Obj("Sparks", go)) };
		return go;
	}

	/// <summary>A pointing hand (of the big map's guide, of the battle's hints) with three lines of text; it waits above the screen until a hint moves it.</summary>
	static UIGesture Gesture(GameObject ui, string name)
	{
		GameObject go = Obj(name, ui, 0, 2, 0.1f);
		go.transform.localScale = new Vector3(0.1f, 0.1f, 1);
		Look(go);
		UIGesture g = Add<UIGesture>(go);
		g.GO_TopPos = Obj("TopPos", go, 0, 1);
		g.GO_RightPos = Obj("RightPos", go, 1, 0);
		g.GO_WenZhi = Obj("WenZhi", g.GO_TopPos);
		g.Text_Top = Text(g.GO_WenZhi, "Top");
		g.Text_Middle = Text(g.GO_WenZhi, "Middle");
		g.Text_Bottom = Text(g.GO_WenZhi, "Bottom");
		return g;
	}
}
