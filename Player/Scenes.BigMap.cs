// The big map of the main scene: the level castles, dragged under the UI camera; the level's info; the
// guided Next/Previous/Start steps; the generals' selection with its sortie slots; the big-map guide.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildBigMap(GameObject ui)
	{
		// The map is 2 x 3 units under a view of 1 x 1.5: UIMapDrag reads its size from the scale.
		GameObject go = Obj("UI_Go_BigMap", ui, 0, 0, 0.8f);
		go.transform.localScale = new Vector3(2, 3, 1);
		sc.UI_Go_BigMap = go;
		UIMap map = Add<UIMap>(go);
		UIMapDrag drag = Add<UIMapDrag>(go);
		drag.touchController = touch;
		drag.foreCamera = uiCamera;
		int[] ids = { 1, 2, 3, 4, 30 };
		string[] names = { "新野", "博望", "长坂", "江陵", "成都" };
		float[] xs = { -0.35f, -0.15f, 0.1f, 0.05f, 0.3f };
		float[] ys = { 0.35f, 0.25f, 0.1f, -0.15f, -0.35f };
		map.UIMapCastles = new List<UIMapCastle>();
		for (int i = 0; i < ids.Length; i++)
		{
			map.UIMapCastles.Add(Castle(go, ids[i], names[i], xs[i], ys[i]));
		}
		for (int i = 0; i + 1 < ids.Length; i++)
		{
			map.UIMapCastles[i].InitNextCastles.Add(map.UIMapCastles[i + 1]);
		}
		UIMapCastle first = map.UIMapCastles[0];
		first.InitIsLock = false;
		sc.UICastle_KaiTongGuanKa = map.UIMapCastles[4];

		// The frame around the map, with the buttons that stay on the screen; beside it the guided steps'
		// buttons, which OAControl shows by step. All hidden until the map opens.
		GameObject border = Obj("UI_Go_BigMapBorder", ui, 0, 0, 0.4f);
		sc.UI_Go_BigMapBorder = border;
		GameObject steps = Obj("OAControl", ui, 0, 0, 0.4f);
		OAControl oa = Add<OAControl>(steps);
		sc.oaControl = oa;
		oa.GO_Border = border;
		oa.GO_BigMap = go;
		oa.GO_StoreButton = Button(steps, "OpenStore").gameObject;
		oa.GO_StoreButton.transform.localPosition = new Vector3(0.4f, 0.68f, 0);
		Button(border, "OpenBigMapWuJiangXuanZhe").transform.localPosition = new Vector3(0.4f, 0.55f, 0);
		oa.GO_PreviousButton = Button(steps, "OAControl_GoPrevious").gameObject;
		oa.GO_PreviousButton.transform.localPosition = new Vector3(-0.35f, -0.65f, 0);
		UIButton next = Breathing(steps, "OAControl_GoNext", 0.35f);
		oa.GO_NextButton = next.gameObject;
		UIButton start = Breathing(steps, "OAControl_StartGame", 0);
		oa.GO_StartGameButton = start.gameObject;
		border.SetActiveRecursively(false);
		foreach (GameObject b in new GameObject[] { oa.GO_StoreButton, oa.GO_PreviousButton, oa.GO_NextButton, oa.GO_StartGameButton })
		{
			b.SetActiveRecursively(false);
		}

		GameObject info = Obj("UI_Go_BigMapGuangKaDetail", ui, 0, 0, 0.3f);
		sc.UI_Go_BigMapGuangKaDetail = info;
		oa.GO_PopedInfo = info;
		UIBigMapGuanKaInfo level = Add<UIBigMapGuanKaInfo>(info);
		level.Level = Text(info, "Level");
		level.UICastleTitle = Text(info, "CastleTitle");
		level.MapTitle = Text(info, "MapTitle");
		Button(info, "CloseBigMapGuangKaiInfo");

		GameObject selectPos = Selection(ui);

		UIGesture gesture = Gesture(ui, "UI_Gesture");
		sc.UI_Gesture = gesture;

		Guide_GuangKai guide = Add<Guide_GuangKai>(Obj("Guide_GuangKai", ui));
		guide.MapDrag = drag;
		guide.oaControl = oa;
		guide.uigesture = gesture;
		guide.GuideCastle = first;
		guide.NextButton = next;
		guide.StartButton = start;
		guide.SelectChuZhengWuJiangPos = selectPos;
		guide.UIBtnClicks = clicks;

		GameObject tip = Obj("UI_Go_GuideInfo", ui, 0, 0, 0.1f);
		sc.UI_Go_GuideInfo = tip;
		Guide_TipInfo tipInfo = Add<Guide_TipInfo>(tip);
		tipInfo.go_title = Text(tip, "Title");
		tipInfo.go_Contents = new List<SpriteText> { Text(tip, "Line1"), Text(tip, "Line2"), Text(tip, "Line3") };
		Zoom(tip);
		Button(tip, "CloseGuideInfo");
	}

	/// <summary>The first two castles open the tutorial maps, built by the battle's part after the big map;
	/// the big-map guide's last step points at the first one's castles.</summary>
	static void LinkGuideMaps()
	{
		List<UIMapCastle> castles = sc.UI_Go_BigMap.GetComponent<UIMap>().UIMapCastles;
		castles[0].InitMap = sc.GuideMap1;
		castles[1].InitMap = sc.GuideMap2;
		Guide_GuangKai guide = GameObject.Find("Guide_GuangKai").GetComponent<Guide_GuangKai>();
		guide.PlayerCastel1 = sc.GuideMap1.PlayerInitCastles[0].GetComponent<UI_GameCooridateChange>();
		guide.PlayerCastle2 = sc.GuideMap1.PlayerInitCastles[1].GetComponent<UI_GameCooridateChange>();
	}

	/// <summary>A level castle on the map; its button is named "Castle" + ID, for `tap`.</summary>
	static UIMapCastle Castle(GameObject map, int id, string name, float x, float y)
	{
		GameObject go = Obj("UICastle" + id, map, x, y, -0.01f);
		UIMapCastle c = Add<UIMapCastle>(go);
		c.ID = id;
		c.InitCastleName = name;
		c.InitIsLock = true;
		c.InitNextCastles = new List<UIMapCastle>();
		c.CastleNormal = Obj("CastleNormal", go);
		c.CastleWuJiang = Obj("CastleWuJiang", go);
		c.FightFlag = Obj("FightFlag", go);
		c.SucessFlag = Obj("SucessFlag", go);
		c.Lock = Obj("Lock", go);
		c.GuangXiao = Obj("GuangXiao", go);
		foreach (GameObject part in new GameObject[] { c.CastleNormal, c.CastleWuJiang, c.FightFlag, c.SucessFlag, c.Lock, c.GuangXiao })
		{
			Sprite(part);
		}
		c.StarLevel = Add<UIStateToggleBtn>(Obj("StarLevel", go));
		c.Title = Text(go, "Title");
		c.ButtonEvent = Add<UIButton>(Obj("Castle" + id, go));
		Add<MyTag>(c.ButtonEvent.gameObject).Tag_GameObject = go;
		return c;
	}

	static UIButton Breathing(GameObject parent, string method, float x)
	{
		UIButton b = Button(parent, method);
		b.transform.localPosition = new Vector3(x, -0.65f, 0);
		Breathe breathe = Add<Breathe>(b.gameObject);
		breathe.MaxMultiple = 1.1f;
		breathe.MinMultiple = 0.9f;
		breathe.enabled = false;
		return b;
	}

	/// <summary>The generals' selection: the four sortie slots, the owned generals in rows of three and
	/// the chosen one's details. Returns the place the guide points at to pick a general.</summary>
	static GameObject Selection(GameObject ui)
	{
		GameObject go = Obj("UI_Go_WuJiangXuanZhe", ui, 0, 0, 0.2f);
		sc.UI_Go_WuJiangXuanZhe = go;
		UIBigMapWuJiangSelectForms forms = Add<UIBigMapWuJiangSelectForms>(go);
		UIBigMapMenu menu = Add<UIBigMapMenu>(go);
		GameObject sortie = Obj("ChuZheng", go, -0.3f, 0.5f, 0);
		GameObject reserve = Obj("WuJiangs", go, -0.3f, 0.1f, 0);
		GameObject detail = Obj("Detail", go, 0.25f, 0.3f, 0);
		forms.zoomFromZeros = new ZoomAnimFromZero[] { Zoom(sortie), Zoom(reserve), Zoom(detail) };
		forms.ChuZhengList = menu.WuJiangList_ChuZheng = ScrollList(sortie, 0.1f);
		forms.WuJiangList = menu.WuJiangList = ScrollList(reserve, 0.12f);
		Button(go, "CloseBigMapWuJiangXuanZhe");

		// The shop's detail panel; its lines are the shop's too (sc.UI_Go_ShopDetailItemWenZhi).
		menu.WuJiangDetail = Detail(detail);
		forms.WuJiangDetailList = menu.WuJiangDetail.WenZhiList;

		GameObject row = Prefab("BigMapWuJiangRow");
		Add<UIListItemContainer>(row);
		UIBigMapWuJiangRow r = Add<UIBigMapWuJiangRow>(row);
		r.WuJiang1PosSize = Obj("Pos1", row, 0, 0, 0);
		r.WuJiang2PosSize = Obj("Pos2", row, 0.12f, 0, 0);
		r.WuJiang3PosSize = Obj("Pos3", row, 0.24f, 0, 0);
		sc.Prefab_BigMapWuJiangRow = row;
		sc.Prefab_BigMapWuJiangItem = Slot(Prefab("BigMapWuJiangItem"), false);
		sc.Prefab_BigMapWuJiangChuZheng = Slot(Prefab("BigMapWuJiangChuZheng"), true);
		return reserve;
	}

	static UIScrollList ScrollList(GameObject parent, float spacing)
	{
		UIScrollList list = Add<UIScrollList>(Obj("List", parent));
		list.itemSpacing = spacing;
		return list;
	}

	/// <summary>A general's place in the sortie slots or in the rows of owned generals.</summary>
	static GameObject Slot(GameObject go, bool sortie)
	{
		// Not UIBigMapWuJiangChuZheng: its empty Start hides the one that wires the button.
		UIBigMapWuJiang slot = Add<UIBigMapWuJiang>(go);
		slot.go_WuJiangPosSize = Obj("Pos", go);
		slot.WuJiangName = Text(go, "Name");
		if (sortie)
		{
			slot.Tip = Text(go, "Tip");
		}
		GameObject button = Obj("Button", go);
		Look(button);
		slot.AdditionInfo = Add<UIButtonAdditionalInfo>(button);
		SlotName name = Add<SlotName>(button);
		name.Slot = slot;
		name.Prefix = sortie ? "出征" : "";
		return go;
	}
}

/// <summary>Names a general's button after the general it holds ("关羽", or "出征关羽" in a sortie slot;
/// "空位" when empty), so that the player can `tap` it: the slots are copies that share one name.</summary>
public class SlotName : MonoBehaviour
{
	public UIBigMapWuJiang Slot;
	public string Prefix;

	void LateUpdate()
	{
		gameObject.name = Prefix + (Slot.wuJiang != null ? Slot.wuJiang.Init_WuJiangName : "空位");
	}
}
