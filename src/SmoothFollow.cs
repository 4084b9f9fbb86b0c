using UnityEngine;

/// <summary>
/// The main camera's follow: CamFollow's trailing, switched on and off by GUIManager.
/// </summary>
public class SmoothFollow : CamFollow {

	public void EnableCamera(bool enable){
		enabled = enable;
	}
}
