/*
 * Drives an on-screen guide for one chosen castle on the big map. The player selects the castle,
 * presses Next, moves generals into the marching list, presses Next, selects both player castles,
 * then starts. Events for castle choice, general-list clicks, button clicks and in-game castle
 * selection move CurrentStep. SetOAStep sets the buttons and the breathing effect for each step,
 * and Update replays a pointing hand for the current step each time its countdown runs out.
 * Choosing any other castle turns the guide off.
 */
using UnityEngine;
using System.Collections.Generic;

// 弱指引对象

// 开始大地图，在UIBigMapMenu中，初始化这个类，点击指定城堡
// 可以查看城堡信息
// 然后点击：下一步
// 查看另外一个城堡的信息<如果是单个城堡，这个环节应跳过>
// 选择出征武将界面
// 挑选武将，点击：下一步
// 武将交换位置
// 开始游戏


public enum Guide_GuangKai_State {
	SelectCity, // 选城的界面
	SelectUICastleNextButton, //城选择的界面
	SelectWuJiang, // 选武将界面...
	SelectWuJiangNextButton, // 选中武将，点击下一步
	ChangeWuJiangPos, // 交换武将位置
	StartGame, // 开始游戏
}

public class Guide_GuangKai : MonoBehaviour {

	
	// UIMapDrag 引用
	public UIMapDrag MapDrag;
	
	// OALayer 引用
	public OAControl oaControl;
	
	// UIGesture 引用
	public UIGesture uigesture;
	
	// UIMapCastle 引用
	public UIMapCastle GuideCastle;
	
	// 下一步按钮
	public UIButton NextButton;
	
	// 开始按钮
	public UIButton StartButton;
	
	// 选中武将位置
	public GameObject SelectChuZhengWuJiangPos;
	
	// btnClicks
	public btnClicks UIBtnClicks;
	
	// 游戏引用
	
	public UI_GameCooridateChange PlayerCastel1;
	private Castle GameCastle1;
	
	public UI_GameCooridateChange PlayerCastle2;
	private Castle GameCastle2;
	
	public UI_GameCooridateChange AICastle;
	
	/// <summary>
	/// This step is read by both SetOAStep and SetGestureStep, and the event handlers move it
	/// forward or back.
	/// </summary>
	private Guide_GuangKai_State CurrentStep;
	
	/// <summary>
	/// Seconds until the hand for the current step is shown again; step changes set it to 1, so the
	/// first hand appears about a second later.
	/// </summary>
	private float timeInterval = 0;
	
	private bool started = false;
	
	/// <summary>
	/// Sub-step of ChangeWuJiangPos: 0 points at the first player castle, and 1 points at whichever
	/// player castle is not yet selected.
	/// </summary>
	private int DetailStep = 0;
	
	
	// Use this for initialization
	void Start () {
		
		// Removing before adding keeps the handler attached only once.
		UIBigMapMenu.Instance.event_UICastleSelectChange -= event_UICastleSelectChange;
		UIBigMapMenu.Instance.event_UICastleSelectChange += event_UICastleSelectChange;
	}
	
	public void InitUIMapCastle(UIMapCastle castle, Guide_GuangKai_State state) {
		
		// Only the castle assigned as GuideCastle starts the guide; any other castle stops it and
		// sets the game state back to the big map.
		if (castle == GuideCastle) {
			started = true;
			Init(state);
			SystemControl.Instance.SetGameStatus(GameState.GuideGuanKa);
		} else {
			DisableGuide();
			SystemControl.Instance.SetGameStatus(GameState.BigMap);
		}
	}
	
	private void event_UICastleSelectChange(UIMapCastle castle) {
		
		// A castle chosen from the menu enters at the Next-button step, skipping SelectCity.
		InitUIMapCastle(castle, Guide_GuangKai_State.SelectUICastleNextButton);
	}
	
	// Update is called once per frame
	void Update () {
	
		if (started) {
			timeInterval -= Time.deltaTime;
			// Every gesture branch resets timeInterval, so once the countdown passes zero the hand
			// is replayed once per period rather than every frame.
			if (timeInterval < 0) {
				SetGestureStep(CurrentStep);
			}
		}
	}
	
	public void Init(Guide_GuangKai_State fromStep) {
		
		CurrentStep = fromStep;
		
		// Init can run many times; the remove-then-add pairs keep each handler attached once.
		UIBtnClicks.event_btnClick -= handleevent_btnClick;
		UIBtnClicks.event_btnClick += handleevent_btnClick;
		
		UIBigMapMenu.Instance.event_WuJiangItemClick	-= event_WuJiangItemClick;
		UIBigMapMenu.Instance.event_WuJiangItemClick	+= event_WuJiangItemClick;
		
		SetOAStep(CurrentStep);
		timeInterval = 1;
		started = true;
	}
	
	private void event_WuJiangItemClick(Args_WuJiangItemSelectChange e) {
		
		if (!started) return;
		
		// Moving a general into the marching list always leads to the Next-button step. Moving one
		// back checks whether any marching generals remain: if so it stays at Next, otherwise it
		// returns to SelectWuJiang.
		if (e.action == WuJiangItemClickAction.FromMainListToChuZhengList) {
			CurrentStep = Guide_GuangKai_State.SelectWuJiangNextButton;
			SetOAStep(CurrentStep);
			// Stops the hand so it does not keep pointing at the old target during the one-second
			// wait.
			uigesture.Stop();
			timeInterval = 1;
		} else  if (e.action == WuJiangItemClickAction.FromChuZhengListToMainList) {
			
			List<WuJiang> chuzhengWuJiang = WuJiangManager.Instance.GetCurrentChuZhengWuJiang();
			if (chuzhengWuJiang.Count > 0) {
				CurrentStep = Guide_GuangKai_State.SelectWuJiangNextButton;
			} else {
				CurrentStep = Guide_GuangKai_State.SelectWuJiang;
			}
			
			SetOAStep(CurrentStep);
			uigesture.Stop();
			timeInterval = 1;
		}
	}
	
	private void handleevent_btnClick(BtnClickEnum clickType) {
		
		if (!started) return;
		
		if (clickType == BtnClickEnum.OABtnNextClick) {
			
			// From the castle-info step, Next leads to general selection, or straight to its
			// Next-button step if generals are already chosen for marching.
			if (CurrentStep == Guide_GuangKai_State.SelectUICastleNextButton) {
				
				List<WuJiang> chuzhengWuJiang = WuJiangManager.Instance.GetCurrentChuZhengWuJiang();
				if (chuzhengWuJiang.Count > 0) {
					CurrentStep = Guide_GuangKai_State.SelectWuJiangNextButton;
				} else {
					CurrentStep = Guide_GuangKai_State.SelectWuJiang;
				}
			} else if (CurrentStep == Guide_GuangKai_State.SelectWuJiangNextButton) {
				
				CurrentStep = Guide_GuangKai_State.ChangeWuJiangPos;
				DetailStep = 0;

				// The castle lookup and subscription run only the first time, so repeated passes
				// do not attach the handler twice; both castles share one handler.
				if (GameCastle1 == null) {
					GameCastle1 = PlayerCastel1.GetComponent<Castle>();
					GameCastle1.event_CastleSelect += GameCastle1handleevent_CastleSelect;
					
					GameCastle2 = PlayerCastle2.GetComponent<Castle>();
					GameCastle2.event_CastleSelect += GameCastle1handleevent_CastleSelect;
				}
			}
			
			SetOAStep(CurrentStep);
			timeInterval = 1;
		} else if (clickType == BtnClickEnum.OABtnStartGameClick) {
			// Pressing Start Game ends the guide.
			DisableGuide();
		}
	}
	
	// 两个玩家城堡的选择状态
	private void GameCastle1handleevent_CastleSelect(Castle castle) {
		
		if (!started) return;
		
		// Once both castles report IsSelected, the step becomes StartGame and the start button is
		// enabled. Otherwise DetailStep 1 moves the next hand to the castle that is still
		// unselected.
		if (GameCastle1.IsSelected && GameCastle2.IsSelected) {
			CurrentStep = Guide_GuangKai_State.StartGame;
			oaControl.EnableGO_StartGame();
		} else {
			DetailStep = 1;
		}
	}
	
	/// <summary>
	/// Stops the hand and re-enables both Next and Previous, so the menu works normally outside the
	/// guide.
	/// </summary>
	void DisableGuide() {
		
		uigesture.Stop();
		started = false;
		
		oaControl.EnableGO_Next();
		oaControl.EnableGO_Previous();
	}
	
	/// <summary>
	/// Sets button availability and the Next button's breathing for a step. StartGame has no branch
	/// here, so entering it changes nothing in this method.
	/// </summary>
	private void SetOAStep(Guide_GuangKai_State step) {
		
		if (step == Guide_GuangKai_State.SelectCity) {
			
			// 关闭掉 下一步按钮，按钮呼吸效果
			oaControl.DisableGO_Next();
			oaControl.DisableGO_Previous();
			
			Breathe b = NextButton.GetComponent<Breathe>();
			b.enabled = false;
			
			// 滚动至起始视野
			MapDrag.SetLeftTopPosition();
			
			// 点击城堡始，则开启下一步按钮
			// 下一步呼吸效果(UIBigMapMenu的UICastle,点击后激活下一步，)
		} else if (step == Guide_GuangKai_State.SelectUICastleNextButton) {
			
			// 打开下一步按钮
			// 下一步按钮呼吸效果=---
			Breathe b = NextButton.GetComponent<Breathe>();
			b.enabled = true;
			oaControl.EnableGO_Next();
			oaControl.DisableGO_Previous();
			
		} else if (step == Guide_GuangKai_State.SelectWuJiang) {
			
			// 关闭下一步按钮
			Breathe b = NextButton.GetComponent<Breathe>();
			b.enabled = false;
			oaControl.DisableGO_Next();
			oaControl.DisableGO_Previous();
			
		} else if (step == Guide_GuangKai_State.SelectWuJiangNextButton) {
			// 开启下一步按钮
			Breathe b = NextButton.GetComponent<Breathe>();
			b.enabled = true;
			oaControl.EnableGO_Next();
			oaControl.DisableGO_Previous();
		} else if (step == Guide_GuangKai_State.ChangeWuJiangPos) {
			// Only at DetailStep 0 is the start button disabled with its breathing off; the
			// castle-select handler enables it once both castles are selected.
			if (DetailStep == 0) {
				// 使开始按钮的呼吸动画失效
				Breathe b = StartButton.GetComponent<Breathe>();
				b.enabled = false;
				
				oaControl.DisableGO_StartGame();
			}
			
		}
	}
	
	/// <summary>
	/// Places the hand for a step by offsetting from that step's target. Each branch resets
	/// timeInterval, which sets how soon Update shows the hand again.
	/// </summary>
	private void SetGestureStep(Guide_GuangKai_State step) {
		if (step == Guide_GuangKai_State.SelectCity) {
			Vector3 pos = GuideCastle.transform.position;
			
			// GuideCastle所在的层，不在对话框256中，而是在普通层，因此在这里z的层级要低一些
			// GuideCastle 是UIIcon对象
			pos.z = pos.z - 0.1f;
			pos.x = pos.x + 0.1f - 0.02f;
			pos.y = pos.y + 0.1f - 0.18f;
				
			Vector3 endPos = pos;
			// The end point lies 0.08 right and 0.08 up from the start point, and uigesture
			// receives both.
			endPos.x = endPos.x + 0.08f;
			endPos.y = endPos.y + 0.08f;
			
			uigesture.Init(endPos, // 结束的手势位置
					pos, // 开始的手势位置
					0.2f, // 手指缩放为多大
					1, // 调整水平振幅
					1.5f, // 调整移动速度
					1, // 调整阻尼
					UIGestureWenZhiAnchor.Top,// 文字的锚点位置，使用UILABEL widget的锚点表示形式
					string.Empty, // 目前未使用,文字修改为"这里是出征武将"
					"点击城堡",// 目前未使用,文字修改为"选择城堡"
					"查看关卡信息", // 目前未使用,文字修改为"查看关卡信息"
					0.5f // 中间部分的缩放比例，使用已经设置的缩放比例而已
					);
			// The city-select hand repeats every 3.5 s.
			timeInterval = 3.5f;
			
		} else if (step == Guide_GuangKai_State.SelectUICastleNextButton) {
			
			TipClickNextButtonGesture();
			
		} else if (step == Guide_GuangKai_State.SelectWuJiang) {
			
			Vector3 pos = SelectChuZhengWuJiangPos.transform.position;
			// 武将的坐标位置，在-102层，要将手向前移动一些
			pos.z = pos.z - 0.2f;
			pos.x = pos.x + 0.1f;
			pos.y = pos.y - 0.05f;
			
			Vector3 endPos = pos;
			endPos.x = endPos.x + 0.08f;
			endPos.y = endPos.y + 0.08f;
			
			uigesture.Init(endPos, // 结束的手势位置
					pos, // 开始的手势位置
					0.2f, // 手指缩放为多大
					1, // 调整水平振幅
					1.5f, // 调整移动速度
					1, // 调整阻尼
					UIGestureWenZhiAnchor.Top,// 文字的锚点位置，使用UILABEL widget的锚点表示形式
					string.Empty, // 目前未使用,文字修改为"这里是出征武将"
					string.Empty,// 目前未使用,文字修改为"选择城堡"
					"选择出征武将", // 目前未使用,文字修改为"查看关卡信息"
					0.5f // 中间部分的缩放比例，使用已经设置的缩放比例而已
					);
			
			timeInterval = 3.5f;
		} else if (step == Guide_GuangKai_State.SelectWuJiangNextButton) {
			
			TipClickNextButtonGesture();
			
		} else if (step == Guide_GuangKai_State.ChangeWuJiangPos) {
			if (DetailStep == 0) {
				SetWuJiangChangePosGesture(PlayerCastel1, string.Empty, "交换武将位置", "选择玩家城堡1");
				
			} else if (DetailStep == 1) {
				// Points at the second castle if the first is already selected, otherwise at the
				// first.
				UI_GameCooridateChange targetChange = null;
				if (GameCastle1.IsSelected) {
					targetChange = PlayerCastle2;
				} else {
					targetChange = PlayerCastel1;
				}
				
				SetWuJiangChangePosGesture(targetChange, string.Empty, "交换武将位置", "选择另一个玩家城堡");
			}
		} else if (CurrentStep == Guide_GuangKai_State.StartGame) {
			Vector3 pos = StartButton.transform.position;
			
			// GuideCastle所在的层，不在对话框256中，而是在普通层，因此在这里z的层级要低一些
			// GuideCastle 是UIIcon对象
			pos.z = pos.z - 0.1f;
			pos.x = pos.x + 0.1f - 0.02f;
			pos.y = pos.y + 0.1f - 0.18f;
				
			Vector3 endPos = pos;
			endPos.x = endPos.x + 0.08f;
			endPos.y = endPos.y + 0.08f;
			
			uigesture.Init(endPos, // 结束的手势位置
					pos, // 开始的手势位置
					0.2f, // 手指缩放为多大
					1, // 调整水平振幅
					1.5f, // 调整移动速度
					1, // 调整阻尼
					UIGestureWenZhiAnchor.Top,// 文字的锚点位置，使用UILABEL widget的锚点表示形式
					string.Empty, // 目前未使用,文字修改为"这里是出征武将"
					string.Empty,// 目前未使用,文字修改为"选择城堡"
					"开始游戏", // 目前未使用,文字修改为"查看关卡信息"
					0.5f // 中间部分的缩放比例，使用已经设置的缩放比例而已
					);
			timeInterval = 3.5f;
			
		}
	}
	
	private void SetWuJiangChangePosGesture(UI_GameCooridateChange change, string txt1, string txt2, string txt3) {
		// The hand position comes from the castle's UI_GameCooridateChange rather than from its
		// transform.
		Vector3 pos = change.GetUICoordinate_FromGameCo();
			// 武将的坐标位置，在-102层，要将手向前移动一些
		pos.z = pos.z - 0.2f;
		pos.x = pos.x + 0.1f;
		pos.y = pos.y - 0.05f;
		
		Vector3 endPos = pos;
		endPos.x = endPos.x + 0.08f;
		endPos.y = endPos.y + 0.08f;
			
		uigesture.Init(endPos, // 结束的手势位置
			pos, // 开始的手势位置
			0.2f, // 手指缩放为多大
			1, // 调整水平振幅
			1.5f, // 调整移动速度
			1, // 调整阻尼
			UIGestureWenZhiAnchor.Top,// 文字的锚点位置，使用UILABEL widget的锚点表示形式
			txt1, // 目前未使用,文字修改为"这里是出征武将"
			txt2,// 目前未使用,文字修改为"选择城堡"
			txt3, // 目前未使用,文字修改为"查看关卡信息"
			0.5f // 中间部分的缩放比例，使用已经设置的缩放比例而已
			);
			
		// The castle-swap hand repeats every 2.5 s.
		timeInterval = 2.5f;
	}
	
	
	/// <summary>
	/// Used by both Next-button steps; it points just right of and below the Next button.
	/// </summary>
	private void TipClickNextButtonGesture() {
		Vector3 pos = NextButton.transform.position;
			
			// GuideCastle所在的层，不在对话框256中，而是在普通层，因此在这里z的层级要低一些
			// GuideCastle 是UIIcon对象
		pos.z = pos.z - 0.1f;
		pos.x = pos.x + 0.05f;
		pos.y = pos.y - 0.05f;
			
		Vector3 endPos = pos;
		endPos.x = endPos.x + 0.08f;
		endPos.y = endPos.y + 0.08f;
			
		uigesture.Init(endPos, // 结束的手势位置
			pos, // 开始的手势位置
			0.2f, // 手指缩放为多大
			1, // 调整水平振幅
			1.5f, // 调整移动速度
			1, // 调整阻尼
			UIGestureWenZhiAnchor.Top,// 文字的锚点位置，使用UILABEL widget的锚点表示形式
			string.Empty,// 目前未使用,文字修改为"选择城堡"
			"点击下一步", // 目前未使用,文字修改为"查看关卡信息"
			"继续前进",
			0.5f // 中间部分的缩放比例，使用已经设置的缩放比例而已
			);
		// The Next-button hint repeats every 4 s, the longest period of the gestures here.
		timeInterval = 4f;
	}
}
