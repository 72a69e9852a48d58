// Stand-in for Fabric.Answers, the analytics service: prints the event it would send.
using System.Collections.Generic;
using UnityEngine;

namespace Fabric.Answers
{
	public static class Answers
	{
		public static void LogLevelStart (string level, Dictionary<string, object> customAttributes)
		{
			Debug.Log ("[answers] level start " + level);
		}
	}
}
