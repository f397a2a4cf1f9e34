// `look`: what the player would see, as text: the game's state, the screens shown with their texts and
// numbers, the buttons to press, what plays, and on the battlefield the castles with their owners, troops and
// screen points.
using System.Collections.Generic;
using System.Reflection;
using System.Text;
using UnityEngine;

public static class Look
{
	public static string Describe()
	{
		StringBuilder s = new StringBuilder();
		SystemControl sc = SystemControl.Instance;
		if (sc == null)
		{
			s.Append("scene: " + Engine.LoadedLevel);
			return s.ToString();
		}
		s.AppendLine("state: " + sc.CurrentState + "   coins: " + sc.GetCurrentCoinCount());
		foreach (FieldInfo f in typeof(SystemControl).GetFields())
		{
			// A pointing hand (UIGesture) counts while it says something.
			object v = f.GetValue(sc);
			GameObject panel = v is UIGesture ? ((UIGesture)v).gameObject : v as GameObject;
			if (f.Name.StartsWith("UI_") && panel != null && panel.active)
			{
				string texts = Texts(panel);
				if (texts.Length > 0 || v is GameObject)
				{
					s.AppendLine("[" + f.Name + "]" + (texts.Length > 0 ? " " + texts : ""));
				}
			}
		}
		List<string> buttons = new List<string>();
		foreach (UIButton b in (UIButton[])Object.FindObjectsOfType(typeof(UIButton)))
		{
			if (Hidden(b.transform))
			{
				continue;
			}
			buttons.Add(string.IsNullOrEmpty(b.methodToInvoke) ? "tap " + b.gameObject.name : "press " + b.methodToInvoke);
		}
		if (buttons.Count > 0)
		{
			s.AppendLine("buttons: " + string.Join(", ", buttons));
		}
		List<string> sounds = new List<string>();
		foreach (AudioSource a in (AudioSource[])Object.FindObjectsOfType(typeof(AudioSource)))
		{
			if (a.isPlaying)
			{
				sounds.Add(a.clip.name + (a.loop ? " (loop)" : ""));
			}
		}
		if (sounds.Count > 0)
		{
			s.AppendLine("playing: " + string.Join(", ", sounds));
		}
		if (Map.Instance != null && Map.Instance.gameObject.active && Map.Instance.Castles != null)
		{
			s.AppendLine("map " + Map.Instance.ID + "   time left: " + (int)Map.Instance.CurrentTime);
			foreach (Castle c in Map.Instance.Castles)
			{
				Vector3 p = sc.GameCamera.WorldToScreenPoint(c.transform.position);
				s.AppendLine("  castle " + c.ID + " " + (c.Config == null ? "?" : c.Config.ShiLiType.ToString()) + " troops " + c.CurrentBingLiCount
					+ (c.wuJiang != null ? " general " + c.wuJiang.Init_WuJiangName : "") + " at " + At(p));
			}
			// The formations on the march and the coins to tap.
			List<FangZheng> marching = new List<FangZheng>(FangZheng.ValidFangZhengs_Player);
			marching.AddRange(FangZheng.ValidFangZhengs_AI);
			foreach (FangZheng f in marching)
			{
				Vector3 p = sc.GameCamera.WorldToScreenPoint(f.transform.position);
				s.AppendLine("  formation " + f.Config.ShiLiType + " troops " + f.XiaoBingCount + " to castle " + f.Castle_Aim.ID + " at " + At(p));
			}
			foreach (Coin c in (Coin[])Object.FindObjectsOfType(typeof(Coin)))
			{
				Vector3 p = sc.GameCamera.WorldToScreenPoint(c.transform.position);
				if (c.CurrentState == CoinState.Normal)
				{
					s.AppendLine("  coin at " + At(p));
				}
			}
		}
		return s.ToString().TrimEnd();
	}

	/// <summary>A screen point as `touch` and `drag` take it.</summary>
	static string At(Vector3 p)
	{
		return System.Math.Round(p.x) + " " + System.Math.Round(p.y);
	}

	/// <summary>The texts and the numbers shown on an active screen, in their order under it.</summary>
	static string Texts(GameObject panel)
	{
		List<string> texts = new List<string>();
		foreach (Component c in panel.GetComponentsInChildren<Component>())
		{
			string t = null;
			if (Hidden(c.transform))
			{
				continue;
			}
			if (c is SpriteText)
			{
				t = ((SpriteText)c).Text;
			}
			else if (c is tk2dTextMesh)
			{
				t = ((tk2dTextMesh)c).text;
			}
			else if (c is NumberShow && ((NumberShow)c).CurrentNumbers != null)
			{
				t = Number((NumberShow)c);
			}
			if (!string.IsNullOrEmpty(t))
			{
				texts.Add("\"" + t.Replace("\n", " ") + "\"");
			}
		}
		return string.Join(" ", texts);
	}

	/// <summary>Shrunk to nothing: a zoom that has not played (an unearned star, say).</summary>
	static bool Hidden(Transform t)
	{
		for (; t != null; t = t.parent)
		{
			if (t.localScale.x == 0)
			{
				return true;
			}
		}
		return false;
	}

	static string Number(NumberShow n)
	{
		List<GameObject> digits = n.CurrentNumbers.FindAll(d => d != null && d.active);
		digits.Sort((a, b) => a.transform.position.x.CompareTo(b.transform.position.x));
		StringBuilder s = new StringBuilder();
		foreach (GameObject d in digits)
		{
			Glyph g = d.GetComponent<Glyph>();
			if (g != null)
			{
				s.Append(g.Value);
			}
		}
		return s.ToString();
	}
}
