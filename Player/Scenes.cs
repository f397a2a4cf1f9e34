// The game's scenes, built by name as the engine would load them from the scene files, which are not here:
// blank placeholders that carry the game's scripts, joined through their fields as the scenes joined them.
// There is no art: sprites and clips are blank, sounds are silent clips with a length. This file holds the
// scene loader, the shared pieces and the objects every screen needs; Scenes.*.cs build the rest.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	public const string First = "logo";

	static SystemControl sc;
	static Camera uiCamera;
	static Camera gameCamera;
	static btnClicks clicks;
	static TouchControl touch;
	static NumberSetting numbers;
	static tk2dSpriteCollectionData collection;
	static tk2dSpriteAnimation library;

	/// <summary>Every clip the scripts play by name; each is two blank frames.</summary>
	static readonly List<string> clipNames = new List<string> {
		"Bin_Qibing_Huang", "Bin_Chebing_Huang", "Bin_Gongbing_Huang", "Bin_Dunbing_Huang", "Bin_Qiangbing_Huang",
		"Run_Dust", "Fighting_YanWu", "Bird", "Play",
		"Castle_FangYu", "Castle_HuanDiaoBuBing", "Castle_HuanDiaoChuiBing", "Castle_HuanDiaoJianBing", "Castle_PoShangXian",
		"Castle_WuJiangChengBao", "Castle_ZhangBing", "FangZheng_BaoJi", "FangZheng_BinDong", "FangZheng_GongJi",
		"FangZheng_RanShao", "FangZheng_ShuDu", "FangZheng_WuShiDiXing",
		"Bin_Qibing_Lan", "Bin_Chebing_Lan", "Bin_Gongbing_Lan", "Bin_Dunbing_Lan", "Bin_Qiangbing_Lan",
		"Bin_Qibing_Lv", "Bin_Chebing_Lv", "Bin_Gongbing_Lv", "Bin_Dunbing_Lv", "Bin_Qiangbing_Lv" };

	public static void Load(string name)
	{
		switch (name)
		{
			case "logo":
				Logo();
				break;
			case "loading":
				Loading();
				break;
			case "main_mapOpt":
				MainScene();
				break;
		}
	}

	/// <summary>The channel's logo, which fades in and out, then loads "loading".</summary>
	static void Logo()
	{
		GameObject logo = Obj("QuDaoLogo", null);
		Look(logo);
		Add<QuDaoLogo>(logo);
	}

	/// <summary>A running soldier while the main scene loads.</summary>
	static void Loading()
	{
		Shared();
		Add<LoadingMain>(Obj("LoadingMain", null));
		GameObject anim = Obj("LoadingAnim", null);
		Animated(anim);
		Add<LoadingAnim>(anim);
	}

	static void MainScene()
	{
		Shared();
		GameObject ui = Obj("UI", null);
		ui.transform.position = new Vector3(-1000, 0, 0);
		uiCamera = Add<Camera>(Obj("UICamera", ui, 0, 0, -10));
		uiCamera.orthographicSize = 0.75f;
		gameCamera = Add<Camera>(Obj("GameCamera", null, 0, 3, 0));
		gameCamera.transform.localEulerAngles = new Vector3(90, 0, 0);
		gameCamera.orthographicSize = 0.5f;
		gameCamera.tag = "MainCamera";

		GameObject system = Obj("SystemControl", null);
		sc = Add<SystemControl>(system);
		sc.UICamera = uiCamera;
		sc.GameCamera = gameCamera;
		clicks = Add<btnClicks>(Obj("btnClicks", null));
		Add<AndroidPlugins>(Obj("AndroidPlugins", null));
		touch = Add<TouchControl>(Obj("TouchControl", null));
		Music();
		Generals();
		Fogs(ui);
		Tips(ui);
		Logos(ui);

		BuildMenu(ui);
		BuildBigMap(ui);
		BuildShop(ui);
		BuildBattle();
		LinkGuideMaps();
		BuildBattleScreens(ui);

		// SystemControl starts after the screens it hides have started.
		Engine.MoveToEnd(system);
	}

	static partial void BuildMenu(GameObject ui);
	static partial void BuildBigMap(GameObject ui);
	static partial void BuildShop(GameObject ui);
	static partial void BuildBattle();
	static partial void BuildBattleScreens(GameObject ui);

	/// <summary>The blank art every scene shares: the sprite collection, the clip library and the digits.</summary>
	static void Shared()
	{
		GameObject art = Prefab("Art");
		collection = Add<tk2dSpriteCollectionData>(art);
		library = Add<tk2dSpriteAnimation>(art);
		tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[clipNames.Count];
		for (int i = 0; i < clips.Length; i++)
		{
			clips[i] = new tk2dSpriteAnimationClip();
			clips[i].name = clipNames[i];
			clips[i].fps = 10;
			clips[i].frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame(), new tk2dSpriteAnimationFrame() };
		}
		library.clips = clips;

		numbers = Add<NumberSetting>(Obj("NumberSetting", null));
		numbers.NumberWidth = 0.02f;
		numbers.NumberHeight = 0.03f;
		numbers.NumberPrefabs = new GameObject[12];
		string glyphs = "0123456789:.";
		for (int i = 0; i < glyphs.Length; i++)
		{
			GameObject digit = Prefab("Number" + glyphs[i]);
			Look(digit);
			Add<Glyph>(digit).Value = glyphs[i];
			numbers.NumberPrefabs[i] = digit;
		}
	}

	static void Music()
	{
		MusicManager music = Add<MusicManager>(Obj("MusicManager", null));
		music.AudioCount = 4;
		music.SystemControlIns = sc;
		foreach (System.Reflection.FieldInfo f in typeof(MusicManager).GetFields())
		{
			if (f.FieldType == typeof(AudioClip))
			{
				f.SetValue(music, new AudioClip(f.Name, f.Name.StartsWith("Background") ? 60 : 1));
			}
		}
	}

	/// <summary>The generals, shared by the battle, the generals' selection and the shop.</summary>
	static void Generals()
	{
		WuJiangManager manager = Add<WuJiangManager>(Obj("WuJiangManager", null));
		manager.wuJiangs = new List<WuJiang>();
		sc.wuJiangMgr = manager;
		// Three generals owned at the start, two in the sortie list; two for sale; one still locked.
		WuJiang wj = General(manager, 1, "关羽", 0, BinType.QiangBin);
		wj.Init_InChuZhengList = true;
		wj.Attack_Active = true;
		wj = General(manager, 2, "张飞", 0, BinType.DunBin);
		wj.Init_InChuZhengList = true;
		wj.Init_InChuZhengListIndex = 1;
		wj.BaoJi_Active = true;
		General(manager, 3, "赵云", 0, BinType.QiBin).BingLiMove_Active = true;
		wj = General(manager, 4, "诸葛亮", 2000, BinType.GongBin);
		wj.CastleFire_Active = true;
		wj.CastleFire_Probability = 0.3f;
		wj = General(manager, 5, "黄忠", 3000, BinType.GongBin);
		wj.CastleIce_Active = true;
		wj.CastleIce_Probability = 0.4f;
		wj.CastleBingLiDefence_Active = true;
		wj.CastleBingLiDefence_Percent = 0.2f;
		wj = General(manager, 6, "曹操", 5000, BinType.QiBin);
		wj.Init_IsLock = true;
		wj.CastleBingLiIncrease_Active = true;
	}

	/// <summary>A general's prefab; a price of 0 means owned from the start.</summary>
	static WuJiang General(WuJiangManager manager, int id, string name, int price, BinType bin)
	{
		GameObject go = Prefab("WuJiang" + id);
		WuJiang wj = Add<WuJiang>(go);
		wj.ID = id;
		wj.Init_WuJiangName = name;
		wj.Init_Description = name;
		wj.Init_Price = price;
		wj.Init_IsBuyed = price == 0;
		wj.Init_AdaptBinTypes.Add(bin);
		wj.Init_GameIcon = Obj("GameIcon", go);
		Sprite(wj.Init_GameIcon);
		wj.Init_UIIcon = Obj("UIIcon", go);
		Sprite(wj.Init_UIIcon);
		manager.wuJiangs.Add(wj);
		return wj;
	}

	static void Fogs(GameObject ui)
	{
		sc.UI_Go_Fog = Obj("UI_Go_Fog", ui, 0, 0, 1);
		Sprite(sc.UI_Go_Fog);
		sc.Game_Go_Fog = Obj("Game_Go_Fog", null, 0, 0.5f, 0);
		Sprite(sc.Game_Go_Fog);
	}

	/// <summary>The slide-down tips of the big map and of the battle.</summary>
	static void Tips(GameObject ui)
	{
		sc.UI_Go_MapTip = Tip("UI_Go_MapTip", ui);
		sc.UI_GameTip = Tip("UI_GameTip", ui);
		GameObject go = Obj("UI_Go_GameStartTip", ui, 0, 0, 0.3f);
		sc.UI_Go_GameStartTip = go;
		UIGameStartTip start = Add<UIGameStartTip>(go);
		start.Title = TextMesh(go, "Title");
		start.Level = TextMesh(go, "Level");
		GameObject anim = Obj("Anim", go);
		Animated(anim);
		start.Anim = Add<LoadingAnim>(anim);
		start.Tip1 = TextMesh(go, "Tip1");
		start.Tip2 = TextMesh(go, "Tip2");
		start.Tip3 = TextMesh(go, "Tip3");
		start.zooms = new ZoomAnimFromZero[] { Zoom(start.Title.gameObject), Zoom(start.Tip1.gameObject) };
	}

	public static ZoomAnimFromZero Zoom(GameObject go)
	{
		ZoomAnimFromZero z = Add<ZoomAnimFromZero>(go);
		z.AimZoomX = z.AimZoomY = z.AimZoomZ = 1;
		return z;
	}

	static GameObject Tip(string name, GameObject ui)
	{
		GameObject go = Obj(name, ui, 0, 0, 0.5f);
		UIMapTip tip = Add<UIMapTip>(go);
		tip.foreCamera = uiCamera;
		tip.Background = Obj("Background", go);
		tip.Background.transform.localScale = new Vector3(1, 0.2f, 1);
		tip.TextControl = TextMesh(go, "Text");
		return go;
	}

	/// <summary>The opening pieces over the main menu, played by LogoingManager.</summary>
	static void Logos(GameObject ui)
	{
		GameObject go = Obj("LogoingManager", ui, 0, 0, 0.2f);
		LogoingManager logos = Add<LogoingManager>(go);
		logos.Background = Obj("Background", go);
		Look(logos.Background);
		logos.Gos = new UIGoBak[] { Piece(go, "Logo1", UIGoOccuerType.Aplha), Piece(go, "Logo2", UIGoOccuerType.Zoom) };
	}

	public static UIGoBak Piece(GameObject parent, string name, UIGoOccuerType type)
	{
		GameObject go = Obj(name, parent);
		Look(go);
		UIGoBak piece = Add<UIGoBak>(go);
		piece.UICamera = uiCamera;
		piece.OccurType = type;
		piece.SpanTime = 0.5f;
		return piece;
	}

	// ---- Building blocks ----

	public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, float z = 0)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
		{
			go.transform.parent = parent.transform;
		}
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	/// <summary>A prefab: kept out of the scene, copied by the scripts.</summary>
	public static GameObject Prefab(string name)
	{
		GameObject go = new GameObject(name);
		Engine.MakePrefab(go);
		return go;
	}

	public static T Add<T>(GameObject go) where T : Component
	{
		return go.AddComponent<T>();
	}

	/// <summary>A renderer whose material has the tint colour the fading scripts change.</summary>
	public static Renderer Look(GameObject go)
	{
		Renderer r = go.renderer ?? Add<MeshRenderer>(go);
		r.material.SetColor("_TintColor", Color.white);
		return r;
	}

	public static tk2dSprite Sprite(GameObject go)
	{
		tk2dSprite s = Add<tk2dSprite>(go);
		s.collection = collection;
		Look(go);
		return s;
	}

	public static tk2dAnimatedSprite Animated(GameObject go)
	{
		tk2dAnimatedSprite s = Add<tk2dAnimatedSprite>(go);
		s.collection = collection;
		s.anim = library;
		Look(go);
		return s;
	}

	public static tk2dTextMesh TextMesh(GameObject parent, string name)
	{
		return Add<tk2dTextMesh>(Obj(name, parent));
	}

	public static SpriteText Text(GameObject parent, string name, string text = "")
	{
		SpriteText t = Add<SpriteText>(Obj(name, parent));
		t.Text = text;
		return t;
	}

	public static NumberShow Numbers(GameObject parent, string name)
	{
		GameObject go = Obj(name, parent);
		NumberShow n = Add<NumberShow>(go);
		n.Setting = numbers;
		n.NumberPosition = go;
		return n;
	}

	/// <summary>A scene button wired by name to one of btnClicks' methods.</summary>
	public static UIButton Button(GameObject parent, string method)
	{
		UIButton b = Add<UIButton>(Obj(method, parent));
		b.scriptWithMethodToInvoke = clicks;
		b.methodToInvoke = method;
		return b;
	}

	/// <summary>The active button wired to that btnClicks method, for `press`.</summary>
	public static UIButton ButtonFor(string method)
	{
		foreach (UIButton b in (UIButton[])Object.FindObjectsOfType(typeof(UIButton)))
		{
			if (b.methodToInvoke == method)
			{
				return b;
			}
		}
		return null;
	}

	/// <summary>The active button on the object of that name, for `tap`.</summary>
	public static UIButton ButtonOn(string name)
	{
		foreach (UIButton b in (UIButton[])Object.FindObjectsOfType(typeof(UIButton)))
		{
			if (b.gameObject.name == name)
			{
				return b;
			}
		}
		return null;
	}
}

/// <summary>The character a digit prefab of NumberSetting shows, so that `look` can read numbers drawn with them.</summary>
public class Glyph : MonoBehaviour
{
	public char Value;
}
