/*
 * Drives a pre-battle flow with Previous, Next and Start buttons. Step 0 is picking a castle, step
 * 1 is the general selection panel and step 2 is the game map. Step is the only state: Init resets
 * it to 0, GO_Next and GO_Previous move it one step at a time and toggle which buttons show, and
 * GO_StartGame parks it at 1000. Every transition ends with SetTip, which shows the step's prompt
 * through SystemControl, or hides the prompt for any step outside 0–2.
 */
using UnityEngine;


public class OAControl : MonoBehaviour
{
	public GameObject GO_NextButton;

	public GameObject GO_PreviousButton;

	public GameObject GO_StartGameButton;

    public GameObject GO_Border;

    public GameObject GO_BigMap;

    public GameObject GO_PopedInfo;

    public GameObject GO_StoreButton;

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
	 	
	}

    /// <summary>
    /// Current step of the flow; the code only ever assigns 0, 1, 2 and 1000.
    /// </summary>
    private int Step;
    /// <summary>
    /// Returns to step 0. Only Next and Store stay visible, the popup info is hidden when it is
    /// assigned, and the map and border are shown.
    /// </summary>
    public void Init()
    {
        Step = 0;
        GO_PreviousButton.SetActiveRecursively(false);
        GO_NextButton.SetActiveRecursively(true);
        GO_StartGameButton.SetActiveRecursively(false);
        GO_StoreButton.SetActiveRecursively(true);

        if (GO_PopedInfo != null) GO_PopedInfo.SetActiveRecursively(false);

        GO_BigMap.active = true;
        GO_Border.SetActiveRecursively(true);
        SetTip();
    }
    public void SetTip()
    {
        // Steps 0–2 each have a prompt; the value 1000 set by GO_StartGame falls to default, which
        // hides the prompt.
        switch (Step)
        {
            case 0:
                SystemControl.Instance.ShowUITip("点击城堡\n选择关卡", 0f);
                break;
            case 1:
                SystemControl.Instance.ShowUITip("选择武将", 0f);
                break;
            case 2:
                SystemControl.Instance.ShowUITip("配置武将", 0f);
                break;
            default:
                SystemControl.Instance.HideUITip();
                break;
        }
    }
    /// <summary>
    /// Advances one step. From 0 it opens the selection panel and refreshes the battle-slot tips;
    /// from 1 it swaps the selection panel for the game map and replaces Next with Start. At step 2
    /// or later nothing changes except the prompt refresh.
    /// </summary>
    public void GO_Next()
    {
        if (Step == 0)
        {
            GO_PreviousButton.SetActiveRecursively(true);
            GO_NextButton.SetActiveRecursively(true);
            GO_StartGameButton.SetActiveRecursively(false);
            SystemControl.Instance.HideBigmapGuankaiInfo();
            SystemControl.Instance.OpenWuJiangXuanZhe();
            UIBigMapMenu.Instance.ResetChuZhengTips();
            Step = 1;
        }
        else
            if (Step == 1)
            {
                GO_PreviousButton.SetActiveRecursively(true);
                GO_NextButton.SetActiveRecursively(false);
                GO_StartGameButton.SetActiveRecursively(true);
                SystemControl.Instance.HideUIMap();
                SystemControl.Instance.CloseWuJiangXuanZhe();
                SystemControl.Instance.OAControl_OpenGameMap();
                Step = 2;
            }

        SetTip();
    }

    /// <summary>
    /// Mirror of GO_Next: step 2 closes the game map and reopens selection, and step 1 closes
    /// selection and hides Previous. At step 0 only the prompt is refreshed.
    /// </summary>
    public void GO_Previous()
    {
        if (Step == 2)
        {
            GO_PreviousButton.SetActiveRecursively(true);
            GO_NextButton.SetActiveRecursively(true);
            GO_StartGameButton.SetActiveRecursively(false);
            SystemControl.Instance.OAControl_CloseGameMap();
            SystemControl.Instance.OpenWuJiangXuanZhe();
            Step = 1;
        }
        else
            if (Step == 1)
            {
                Step = 0;
                GO_PreviousButton.SetActiveRecursively(false);
                GO_NextButton.SetActiveRecursively(true);
                GO_StartGameButton.SetActiveRecursively(false);
                SystemControl.Instance.CloseWuJiangXuanZhe();
            }

        SetTip();
    }

    /// <summary>
    /// Hides every flow button and the border, then opens map selection. Step becomes 1000 so
    /// SetTip hides the prompt, and from then on Next and Previous only refresh the prompt until
    /// Init resets Step.
    /// </summary>
    public void GO_StartGame()
    {
        GO_Border.SetActiveRecursively(false);
        GO_NextButton.SetActiveRecursively(false);
        GO_PreviousButton.SetActiveRecursively(false);
        GO_StoreButton.SetActiveRecursively(false);
        GO_StartGameButton.SetActiveRecursively(false);


        SystemControl.Instance.OpenSelectMap();

        //隐藏底部按钮。
        Step = 1000;
        SetTip();
    }

    /// <summary>
    /// These Enable/Disable helpers change only the UIButton control state; showing and hiding the
    /// buttons is left to the step methods.
    /// </summary>
    public void DisableGO_StartGame()
    {
        UIButton button = GO_StartGameButton.GetComponent<UIButton>();
        button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }

    public void EnableGO_StartGame()
    {
        UIButton button = GO_StartGameButton.GetComponent<UIButton>();
        button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }

    public void DisableGO_Next()
    {
        UIButton button = GO_NextButton.GetComponent<UIButton>();
        button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }

    public void DisableGO_Previous()
    {
        UIButton button = GO_PreviousButton.GetComponent<UIButton>();
        button.SetControlState(UIButton.CONTROL_STATE.DISABLED);
    }

    public void EnableGO_Next()
    {
        UIButton button = GO_NextButton.GetComponent<UIButton>();
        button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }

    public void EnableGO_Previous()
    {
        UIButton button = GO_PreviousButton.GetComponent<UIButton>();
        button.SetControlState(UIButton.CONTROL_STATE.NORMAL);
    }
}
