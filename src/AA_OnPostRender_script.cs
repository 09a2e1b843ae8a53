/*
 * Camera post-render callback that checks GB.debugBuild, then returns.
 */
using UnityEngine;

public class AA_OnPostRender_script : MonoBehaviour {
	
	public void OnPostRender() {
		if (!GB.debugBuild) {
			return;
		}
	}
}
