// Stand-in for the Daikon Forge GUI's dfPanel, which is not to be had here. The mission manager only
// switches its gameObject on and off, so it is a bare MonoBehaviour.
using UnityEngine;

public class dfPanel : MonoBehaviour {
}
