using UnityEngine;
using System.Collections;

/// <summary>
/// The enemy's script. The mission manager sets its status when a mission sends the enemy into
/// hiding.
/// </summary>
public class NWEEMENYAI : MonoBehaviour {
		/// <summary>
		/// 0 is left for an enemy whose status nothing has set yet.
		/// </summary>
		public enum Status { hiding = 1 }
		
		public Status cruttentStatus;
	}
