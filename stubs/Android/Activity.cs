// Stand-in for the game's Android activity (the Java side behind AndroidPlugins): it answers the method names
// AndroidPlugins calls. There is no billing service here: every payment comes back unpaid ("<id>0") to
// AndroidPlugins.billingPointCB, as the activity would send it; there is no signature either.
using System;

namespace UnityEngine
{
	internal sealed class Activity
	{
		/// <summary>The scene object that carries AndroidPlugins, to which the activity sends its answers.</summary>
		const string Receiver = "AndroidPlugins";

		internal static readonly Activity Current = new Activity();

		internal object Call(string method, object[] args)
		{
			switch (method)
			{
				case "logTalkingData":
					Console.WriteLine("logTalkingData " + args[0] + " " + args[1]);
					return null;
				case "billingPointUp":
					Console.WriteLine("billingPointUp " + args[0] + " " + args[1] + " " + args[2] + ": no billing service, unpaid");
					GameObject receiver = GameObject.Find(Receiver);
					if (receiver != null)
					{
						receiver.SendMessage("billingPointCB", args[2] + "0");
					}
					return null;
				case "getSignature":
					return null;
				case "getMNO":
					return string.Empty;
				case "IsMusicEnable":
					return true;
				case "quitGame":
					Application.Quit();
					return null;
				case "queryQuitGame":
				case "syncMicBlog":
				case "sendSMS":
					Console.WriteLine(method + ": not on this machine");
					return null;
			}
			throw new InvalidOperationException("no Java method " + method);
		}
	}
}
