using UnityEngine;
using System.Collections;

/// <summary>
/// The game's GUI switch. The mission manager turns it off when a mission ends, so that the
/// in-game GUI takes no more input.
/// </summary>
public class Gamemanager : MonoBehaviour {
		/// <summary>
		/// Static, so the value outlives a scene reload; whoever starts a mission must reset it.
		/// </summary>
		public static bool guienabled = true;
	}
