// The shop of the main scene (UIShop: the generals, items and gold tabs, the detail panel) with its prefabs,
// the payment sheet, the daily special offers and the level unlock offer. Blank placeholders as in Scenes.cs.
using System.Collections.Generic;
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildShop(GameObject ui)
	{
		GameObject go = Obj("UI_Go_Shop", ui, 0, 0, 0.1f);
		sc.UI_Go_Shop = go;
		UIShop shop = Add<UIShop>(go);
		Zoom(go).zoomType = ZoomType.XY;
		shop.Navi_WuJiang = Navi(go, "Navi_WuJiang", "ShopWuJiangClick");
		shop.Navi_DaoJu = Navi(go, "Navi_DaoJu", "ShopDaoJuClick");
		shop.Navi_JingBi = Navi(go, "Navi_JingBi", "ShopJingBiClick");
		shop.totalGoldNumberShow = Numbers(go, "TotalGold");
		shop.btnRecurit = Button(go, "ShopRecruitWuJiang");
		shop.btnGet = Button(go, "ShowBuyGoldInfo");
		Button(go, "CloseStore");

		shop.Page_WuJiang = Obj("Page_WuJiang", go);
		shop.UIWuJiangList = Add<UIScrollList>(Obj("WuJiangList", shop.Page_WuJiang));
		shop.UIWuJiangList.itemSpacing = 0.2f;

		shop.Page_DaoJu = Obj("Page_DaoJu", go);
		DaoJu(shop.Page_DaoJu, "DaoJu_AddBingLi", UIShopDaoJuType.AddBingLi, "增兵", "战斗中为己方每座城堡增加五百兵力。", true);
		DaoJu(shop.Page_DaoJu, "DaoJu_BingDong", UIShopDaoJuType.BingDong, "冰冻", "战斗中冰冻敌方城堡十秒。", false);

		shop.Page_JingBi = Obj("Page_JingBi", go);
		shop.BuyGoldItems = new List<UIShopBuyGold> { Gold(shop.Page_JingBi, 2, 8000), Gold(shop.Page_JingBi, 4, 20000), Gold(shop.Page_JingBi, 6, 40000) };
		shop.ShopJingBiMerchant = Add<UIShopJingBiMerchant>(Obj("ShopJingBiMerchant", go));
		shop.ShopJingBiMerchant.Init_Title = "金币商人";
		shop.ShopJingBiMerchant.Init_Introduce = "金币可以招募武将，也可以在战斗中购买道具。";
		shop.ShopJingBiMerchant.Init_Icon = Prefab("MerchantIcon");
		Sprite(shop.ShopJingBiMerchant.Init_Icon);

		GameObject detail = Obj("ShopItemDetail", go, 0.2f, 0, 0);
		shop.ShopItemDetail = Detail(detail);

		// A general's cell and a row of three; the text line of the detail panel.
		GameObject cell = Prefab("ShopWuJiangItem");
		UIShopWuJiang wj = Add<UIShopWuJiang>(cell);
		wj.AdditionInfo = Tapped(cell);
		Add<ShopCellName>(cell);
		wj.numberShow = Numbers(cell, "Price");
		wj.go_WuJiangBuyed = Obj("Buyed", cell);
		Look(wj.go_WuJiangBuyed);
		wj.go_WuJiangWenHao = Obj("WenHao", cell);
		Look(wj.go_WuJiangWenHao);
		wj.go_WuJiangPosSize = Obj("PosSize", cell);
		wj.go_WuJiangBorder = Obj("Border", cell);
		Add<UIStateToggleBtn>(wj.go_WuJiangBorder);
		sc.Prefab_ShopWuJiangItem = cell;

		GameObject row = Prefab("ShopWuJiangRow");
		UIShopWuJiangRow r = Add<UIShopWuJiangRow>(row);
		Add<UIListItemContainer>(row);
		r.WuJiang1PosSize = Obj("Pos1", row, -0.2f, 0, 0);
		r.WuJiang2PosSize = Obj("Pos2", row);
		r.WuJiang3PosSize = Obj("Pos3", row, 0.2f, 0, 0);
		sc.Prefab_ShopWuJiangRow = row;

		GameObject line = Prefab("ShopDetailItemWenZhi");
		UIShopItemDetailWenZhi wenzhi = Add<UIShopItemDetailWenZhi>(line);
		Add<UIListItemContainer>(line);
		wenzhi.Area = Obj("Area", line);
		Look(wenzhi.Area);
		wenzhi.Text = Text(line, "Text");
		// Kept inactive, as the scripts' pool activates its copies: it is no screen.
		line.active = false;
		sc.UI_Go_ShopDetailItemWenZhi = line;

		// The entries start before UIShop, whose first page hides the other two: the gold tab's default pack
		// is then selected from the start, as recruiting with too few coins needs.
		Engine.MoveToEnd(go);

		JiFei(ui);
		TeJia(ui);
		KaiTong(ui);
	}

	/// <summary>A button that raises UIButtonAdditionalInfo's event with its tag.</summary>
	static UIButtonAdditionalInfo Tapped(GameObject go)
	{
		Add<UIButton>(go);
		Add<MyTag>(go);
		return Add<UIButtonAdditionalInfo>(go);
	}

	/// <summary>A tab button: its tag names the page, and its toggle shows "Select" or "UnSelect".</summary>
	static UIButtonAdditionalInfo Navi(GameObject shop, string name, string page)
	{
		GameObject go = Obj(name, shop);
		UIButtonAdditionalInfo info = Tapped(go);
		MyTag tag = go.GetComponent<MyTag>();
		tag.Tag_String = page;
		tag.Tag_GameObject = go;
		Add<UIStateToggleBtn>(go);
		return info;
	}

	static void DaoJu(GameObject page, string name, UIShopDaoJuType type, string title, string introduce, bool select)
	{
		GameObject go = Obj(name, page);
		UIShopDaoJu d = Add<UIShopDaoJu>(go);
		d.BtnInfo = Tapped(go);
		d.StateBorder = Add<UIStateToggleBtn>(go);
		d.ShopDaoJuType = type;
		d.Init_Title = title;
		d.Init_Introduce = introduce;
		d.Init_Price = 500;
		d.Init_Select = select;
		d.SkillImage = Obj("Icon", go);
		Sprite(d.SkillImage);
		d.PriceNumberShow = Numbers(go, "Price");
	}

	static UIShopBuyGold Gold(GameObject page, int rmb, int gold)
	{
		GameObject go = Obj("JingBi" + rmb, page);
		UIShopBuyGold g = Add<UIShopBuyGold>(go);
		g.btnInfo = Tapped(go);
		g.Init_RMB = rmb;
		g.Init_GoldCount = gold;
		g.Init_Select = rmb == 2;
		g.RMBNumberShow = Numbers(go, "RMB");
		g.GoldNumberShow = Numbers(go, "Gold");
		g.GO_SelectBorder = Obj("SelectBorder", go);
		Sprite(g.GO_SelectBorder);
		return g;
	}

	/// <summary>The detail panel of the shop and of the generals' selection: title, icon places and the auto-scrolling list of text lines.</summary>
	static UIShopItemDetail Detail(GameObject go)
	{
		UIShopItemDetail d = Add<UIShopItemDetail>(go);
		d.Title = Text(go, "Title");
		d.IconMainPosSize = Obj("IconMain", go, 0, 0.2f, 0);
		d.IconRightPosSize = Obj("IconRight", go, 0.1f, 0.2f, 0);
		GameObject list = Obj("WenZhiList", go);
		d.WenZhiList = Add<UIScrollList>(list);
		d.WenZhiList.itemSpacing = 0.04f;
		d.WenZhiList.viewLength = 0.12f;
		UIListAutoMove move = Add<UIListAutoMove>(list);
		move.speed = 0.2f;
		move.loop = true;
		move.loopInterval = 1;
		return d;
	}

	static UIButton Labelled(GameObject panel, string method, string label)
	{
		UIButton b = Button(panel, method);
		Add<SpriteText>(b.gameObject).Text = label;
		return b;
	}

	/// <summary>The payment sheet: the confirm button charges its own amount.</summary>
	static void JiFei(GameObject ui)
	{
		GameObject go = Obj("UI_GO_ShopJiFei", ui, 0, 0, 0.05f);
		sc.UI_GO_ShopJiFei = go;
		Add<UIShopJiFei>(go);
		Labelled(go, "BuyGold2", "2元 8000金币");
		Labelled(go, "BuyGold4", "4元 20000金币");
		Labelled(go, "BuyGold6", "6元 40000金币");
		Button(go, "CloseJiFeiTip");
	}

	/// <summary>The daily special offers, shown and hidden with UIExitQuery's fog and zoom.</summary>
	static void TeJia(GameObject ui)
	{
		GameObject go = Obj("UI_GO_TeJia", ui, 0, 0, 0.05f);
		sc.UI_GO_TeJia = go;
		UITeJia tejia = Add<UITeJia>(go);
		UIExitQuery query = Add<UIExitQuery>(go);
		query.Fog = Obj("Fog", go);
		Look(query.Fog);
		query.anim = Piece(go, "Anim", UIGoOccuerType.Zoom);
		tejia.Btn1 = Labelled(go, "BuyGold2_TeJia", "特价礼包 8000金币");
		tejia.Btn2 = Labelled(go, "BuyGold4_TeJia", "特价礼包 20000金币");
		tejia.Btn3 = Labelled(go, "BuyGold6_TeJia", "特价礼包 40000金币");
		Button(go, "CloseTeJia");
	}

	/// <summary>The level unlock offer, opened from the big map's frame (no castle tap asks for it: the gate tests ID 105).</summary>
	static void KaiTong(GameObject ui)
	{
		UIButton open = Button(sc.UI_Go_BigMapBorder, "ShowKaiTongGuanKai");
		open.transform.localPosition = new Vector3(0.4f, 0.42f, 0);
		open.gameObject.active = false;
		GameObject go = Obj("UI_GO_KaiTongGuangKa", ui, 0, 0, 0.05f);
		sc.UI_GO_KaiTongGuangKa = go;
		UIKaiTongGuanKa k = Add<UIKaiTongGuanKa>(go);
		k.tip1 = Text(go, "Tip1", "开通全部关卡");
		k.tip2 = Text(go, "Tip2", "信息费4元");
		k.tip3 = Text(go, "Tip3", "赠送8888金币");
		Button(go, "KaiTongGuangKa");
		Button(go, "CloseKaiTongGuanKa");
	}
}

/// <summary>Names a shop cell after its general ("ShopWuJiang4"), so that `tap` reaches that cell's button.</summary>
public class ShopCellName : MonoBehaviour
{
	void Start()
	{
		gameObject.name = "ShopWuJiang" + GetComponent<UIShopWuJiang>().wuJiang.ID;
	}
}
