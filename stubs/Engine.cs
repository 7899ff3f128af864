// Stand-in for the game engine's player loop (UnityEngine): the members that only the host and
// the tests use to drive the engine stand-in.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class Engine
	{
		internal static List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		internal static List<string> gui = new List<string>();
		internal static bool building, quitting, unusedClick;
		internal static int pendingLevel = -1;

		internal static void Resume(MonoBehaviour owner, IEnumerator routine) { }
	}
}
