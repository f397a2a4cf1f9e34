/*
 * Static helpers for loading and caching textures and tk2d sprites, splitting numbers and text
 * into parts, and setting alpha, first animation frames and text.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

//公用类
public class CommonFuns
{
		//texture缓存
		private static Hashtable CacheTextures;
	
		public CommonFuns ()
		{
		
		}
	
		/// <summary>
		/// Reused by GetNumbers, so each call overwrites the list returned by the call before it.
		/// </summary>
		private static List<int> tmp = new List<int> ();
	
		private static Dictionary<GameObject,tk2dSprite> dics_go_sprite = new Dictionary<GameObject, tk2dSprite> ();
	
		public static Texture2D LoadTexture2D (string file)
		{
				if (CacheTextures == null) {
						CacheTextures = new Hashtable ();
				}
		
				if (CacheTextures.ContainsKey (file)) {
						return CacheTextures [file] as Texture2D;
				}
		
				// A path that loads nothing is cached as well, so later calls return null without
				// trying Resources again.
				Texture2D r = Resources.Load (file) as Texture2D;
				CacheTextures.Add (file, r);
		
				return r;
		}


	
	
	
		//获取数字的长度
		public static int GetNumberLength (int number)
		{
				// Counts characters, so a negative number includes its minus sign: -42 gives 3.
				string s = number.ToString ();
				return s.Length;
		}

		//获取数字的各个位of array
		public static List<int> GetNumbers (int number)
		{
				if (number < 0) {
						Debug.Log ("number:" + number.ToString ());
						return null;
				}
		
				// 305 yields 3, 0, 5; a caller that keeps the result must copy it before the next
				// call.
				string s = number.ToString ();
				char[] ary = s.ToCharArray ();
				tmp.Clear ();
				foreach (char c in ary) {
						tmp.Add (int.Parse (c.ToString ()));
				}
		
				return tmp;
		}
	
		//根据gameobject获取tk2dsprite，先从cache里面获取，如果没有，再从gameobject里获取
		public static tk2dSprite Gettk2dSprite (GameObject go)
		{
				tk2dSprite s = null;
				// The first lookup for each object is kept for later calls, whatever GetComponent
				// returned.
				if (dics_go_sprite.ContainsKey (go)) {
						s = dics_go_sprite [go];
				} else {
						s = go.GetComponent<tk2dSprite> ();
						dics_go_sprite.Add (go, s);
				}
				return s;
		}
	
		//设置tk2dsprite的alpha值
		public static void SetTk2dSpriteColor (tk2dSprite sprite, float alpha)
		{
				Color c = sprite.color;
				c.a = alpha;
				sprite.color = c;
		}
	
		//播放tk2ddsimpleanim
		public static void Playtk2dAnim (tk2dAnimatedSprite anim)
		{
				anim.Play ();
				// After Play, the shown sprite is set to the first frame of the current clip.
				anim.spriteId = anim.CurrentClip.frames [0].spriteId;
		}
		//播放tk2dsimpleanim,根据名字
		public static void Playtk2dAnim_ByName (tk2dAnimatedSprite anim, string name)
		{
				anim.clipId = anim.GetClipIdByName (name);
				anim.Play ();
				anim.spriteId = anim.CurrentClip.frames [0].spriteId;
		}	

	
	
		//根据g.o.设置透明度
		public static void SetGameObjectAlpha (GameObject go, float alpha)
		{
				// Reading renderer.material gives this object its own material instance, so other
				// objects that share the material are unaffected.
				Color c = go.renderer.material.GetColor ("_TintColor");
				c.a = alpha;
				go.renderer.material.SetColor ("_TintColor", c);
		}
	
	
		//用于光开、扫荡，根据总数和每行个数，获取每行文本
		public static List<string> GetSubStrings (string text, int countInOneLine)
		{
				List<string> strings = new List<string> ();
				int n = text.Length;
				// The line count rounds up: 10 characters at 4 per line give 3 lines of 4, 4 and
				// 2. Empty text gives an empty list, and countInOneLine must be above 0.
				int lines = n / countInOneLine;
				if (n % (countInOneLine) > 0)
						lines++;
				for (int i = 0; i < lines; i++) {
						if (i == (lines - 1)) {
								string s = text.Substring (i * countInOneLine);
								strings.Add (s);
						} else {
								string s = text.Substring (i * countInOneLine, countInOneLine);
								strings.Add (s);
						}
				}
				return strings;
		}
	
		//设置tk2dtextmesh
		public static void SetText (tk2dTextMesh textmesh, string text)
		{
				textmesh.text = text;
				// Commit rebuilds the mesh so that the new text is displayed.
				textmesh.Commit ();
		}
}
