// Stand-in for the engine's Android bridge (UnityEngine.AndroidJavaClass, AndroidJavaObject): Java objects
// reached by name. Here the only class is the player's, whose currentActivity is the activity stand-in.
using System;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		internal Activity activity;

		public FieldType GetStatic<FieldType>(string fieldName)
		{
			if (fieldName != "currentActivity" || activity == null)
			{
				throw new InvalidOperationException("no static field " + fieldName);
			}
			AndroidJavaObject o = new AndroidJavaObject();
			o.activity = activity;
			return (FieldType)(object)o;
		}

		public void Call(string methodName, params object[] args)
		{
			activity.Call(methodName, args);
		}

		public ReturnType Call<ReturnType>(string methodName, params object[] args)
		{
			return (ReturnType)activity.Call(methodName, args);
		}

		public void Dispose()
		{
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className)
		{
			if (className != "com.unity3d.player.UnityPlayer")
			{
				throw new InvalidOperationException("no Java class " + className);
			}
			activity = Activity.Current;
		}
	}
}
