using UnityEngine;



[System.Serializable]
public class BoosterUp : MonoBehaviour
{

public float boostPower;
public float maxBoostPower;
public GameObject Obj1;

public void Start(){
    boostPower = 50;
    maxBoostPower = 20000;
   Obj1 = GameObject.Find("/ConnectionGUI");
    
}
public void Update(){
			GetComponent<AudioSource>().volume = ((GUIController2)Obj1.GetComponent("GUIController2")).FXSlider;
}

public void OnTriggerEnter (Collider other){


  // The trigger collider sits on a child, so the parent's rigidbody is pushed, on its owner's peer only.
  if (other.transform.parent.networkView.isMine) {
  Vector3 velocity = other.transform.parent.rigidbody.velocity;
  // Only vertical speed is cleared, so the jump is the same while horizontal speed is kept.
  velocity.y = 0;
  other.transform.parent.rigidbody.velocity = velocity;
	// 20000 * 50 / 100 = 10000 upward.
	other.transform.parent.rigidbody.AddForce(Vector3.up* maxBoostPower/(100/boostPower));
}
GetComponent<AudioSource>().Play();
}
}
