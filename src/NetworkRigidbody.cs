using UnityEngine;



[System.Serializable]
public class NetworkRigidbody : MonoBehaviour {

public Vector3 syncPosition;
public Quaternion syncRotation;
public Vector3 syncVelocity;

/// <summary>
/// The owner's side writes its ball's position, rotation and velocity; a remote ball, where this
/// component is on, takes them.
/// </summary>
public void OnSerializeNetworkView (BitStream stream, NetworkMessageInfo info) {
	if (stream.isWriting) {
		syncPosition = transform.position;
		syncRotation = transform.rotation;
		syncVelocity = rigidbody.velocity;
		stream.Serialize(ref syncPosition);
		stream.Serialize(ref syncRotation);
		stream.Serialize(ref syncVelocity);
	} else {
		stream.Serialize(ref syncPosition);
		stream.Serialize(ref syncRotation);
		stream.Serialize(ref syncVelocity);
		if (enabled) {
			transform.position = syncPosition;
			transform.rotation = syncRotation;
			rigidbody.velocity = syncVelocity;
		}
	}
}
}
