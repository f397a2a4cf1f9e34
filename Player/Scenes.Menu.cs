// The main menu of the main scene and its pop-ups: help, about, the trial's end and the exit query.
using UnityEngine;

public static partial class Scenes
{
	static partial void BuildMenu(GameObject ui)
	{
		GameObject menu = Obj("UI_GO_MainMenu", ui, 0, 0, 0.6f);
		sc.UI_GO_MainMenu = menu;
		UIMainMenu main = Add<UIMainMenu>(menu);
		main.demoPerson = Obj("DemoPerson", menu, 0, 0.2f, 0);
		Look(main.demoPerson);
		Add<Animation>(main.demoPerson).AddClip("Play", 2);
		Text(menu, "Title", AppConfig.GameName);
		Button(menu, "LoadBigMap");
		Button(menu, "ShowHelp");
		Button(menu, "ShowAbout");
		Button(menu, "MoreGame");
		Button(menu, "ShowTeJia");

		sc.UI_Go_Help = Sheet(ui, "UI_Go_Help", "CloseHelp", "帮助", "拖动手指，从己方城堡出兵，占领全部敌方城堡即可过关。");
		sc.UI_Go_About = Sheet(ui, "UI_Go_About", "CloseAbout", "关于", "版本 1.0");
		sc.UI_Go_End = Sheet(ui, "UI_Go_End", "CloseEnd", "试玩结束", "感谢试玩");

		GameObject exit = Obj("UI_Go_QueryExit", ui, 0, 0, 0.1f);
		sc.UI_Go_QueryExit = exit;
		UIExitQuery query = Add<UIExitQuery>(exit);
		query.Fog = Obj("Fog", exit, 0, 0, 0.05f);
		Look(query.Fog);
		query.anim = Piece(exit, "Box", UIGoOccuerType.Zoom);
		Text(query.anim.gameObject, "Text", "确定退出游戏吗？");
		Button(query.anim.gameObject, "ExitGame");
		Button(query.anim.gameObject, "NoExitGame");
	}

	/// <summary>A text sheet that slides up from below the screen, with its close button.</summary>
	static GameObject Sheet(GameObject ui, string name, string close, string title, string text)
	{
		GameObject go = Obj(name, ui, 0, -1.5f, 0.15f);
		MoveFromBottom move = Add<MoveFromBottom>(go);
		move.InitY = -1.5f;
		move.TimeSpan = 0.3f;
		Text(go, "Title", title);
		Text(go, "Text", text);
		Button(go, close);
		return go;
	}
}
