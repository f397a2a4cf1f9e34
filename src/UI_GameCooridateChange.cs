/*
 * Maps this object's position between the game camera's world and the UI camera's world by passing
 * through screen space. Both methods read the cameras from SystemControl.Instance and differ only
 * in direction.
 */
using UnityEngine;

public class UI_GameCooridateChange : MonoBehaviour 
{
	public Vector3 GetUICoordinate_FromGameCo()
	{
		SystemControl sc = SystemControl.Instance;
		Camera cameraGame = sc.GameCamera;
		Camera cameraUI = sc.UICamera;
		
		
		Vector3 GameCotransformPos = transform.position;
		// The screen point's z is depth from the source camera, and ScreenToWorldPoint reuses it
		// as distance from the target camera.
		Vector3 ScreenPoint = cameraGame.WorldToScreenPoint(GameCotransformPos);
		Vector3 UICoPoint = cameraUI.ScreenToWorldPoint(ScreenPoint);
					
		return UICoPoint;
	}
	public Vector3 GetGameCoordinate()
	{
		SystemControl sc = SystemControl.Instance;
		Camera cameraGame = sc.GameCamera;
		Camera cameraUI = sc.UICamera;
		
		Vector3 UICoPos = transform.position;
		Vector3 ScreenPoint = cameraUI.WorldToScreenPoint(UICoPos);
		Vector3 GameCoPoint = cameraGame.ScreenToWorldPoint(ScreenPoint);
			
		return GameCoPoint;
	}
}
