// Stand-in for the UI plug-in's UIButton and UIStateToggleBtn. The host taps a button with Tap():
// unless it is disabled, its value-changed delegates run, then the method named by methodToInvoke on
// scriptWithMethodToInvoke (the way scene buttons were wired to scripts by name).
using System;
using UnityEngine;

public class UIButton : MonoBehaviour, IUIObject
{
	public enum CONTROL_STATE
	{
		NORMAL,
		DISABLED
	}

	public MonoBehaviour scriptWithMethodToInvoke;
	public string methodToInvoke = "";
	CONTROL_STATE state;
	EZValueChangedDelegate changed;

	public void SetControlState(CONTROL_STATE s)
	{
		state = s;
	}

	public void AddValueChangedDelegate(EZValueChangedDelegate del)
	{
		changed += del;
	}

	public void RemoveValueChangedDelegate(EZValueChangedDelegate del)
	{
		changed -= del;
	}

	/// <summary>A tap by the player; an exception in a delegate is reported as scripts' exceptions are.</summary>
	public void Tap()
	{
		if (state == CONTROL_STATE.DISABLED)
		{
			return;
		}
		try
		{
			if (changed != null)
			{
				changed(this);
			}
		}
		catch (Exception e)
		{
			Engine.Report(e);
		}
		if (scriptWithMethodToInvoke != null && !string.IsNullOrEmpty(methodToInvoke))
		{
			Engine.Call(scriptWithMethodToInvoke, methodToInvoke, null);
		}
	}
}

/// <summary>A control that shows one of its named states.</summary>
public class UIStateToggleBtn : MonoBehaviour, IUIObject
{
	string stateName = "";

	public string StateName
	{
		get { return stateName; }
	}

	public void SetToggleState(string stateName)
	{
		this.stateName = stateName;
	}
}
