using UnityEngine;



[System.Serializable]
public class StereoController : MonoBehaviour {

public bool DepthPerception;

/// <summary>
/// With DepthPerception on, each of the two cameras shows its half of the screen; off, the left
/// camera has the whole screen and the right one is off.
/// </summary>
public void Update () {
	bool rightEye = name == "Main Camera Right";
	camera.enabled = DepthPerception || !rightEye;
	if (DepthPerception) {
		camera.rect = new Rect(rightEye ? 0.5f : 0, 0, 0.5f, 1);
	} else {
		camera.rect = new Rect(0, 0, 1, 1);
	}
}
}
