/*
 * When the owner's ball enters the trigger, its velocity is reset and it is pushed both up and
 * along the camera view. The sound plays for balls from any peer.
 */
using UnityEngine;




[System.Serializable]
public class BoosterVertical45 : MonoBehaviour
{

public float boostPower;
public float maxBoostPower;
public GameObject GUIObj;
public GameObject Obj1;

public void Start(){
    boostPower = 175;
    maxBoostPower = 100000;
}


public void Update () {
}
public void OnTriggerEnter (Collider other){

if (Obj1 == null)
			Obj1 = GameObject.Find("/ConnectionGUI");
		
		if(Obj1 != null)
		{
			GetComponent<AudioSource>().volume = ((GUIController2)Obj1.GetComponent("GUIController2")).FXSlider;
			}
    
   Vector3 mydirection = Camera.main.transform.forward;

  
  
  if (other.transform.networkView.isMine) {
 other.transform.rigidbody.velocity = Vector3.zero;
	// With the Start values, the upward push is 100000*131.25/100 = 131250, which is three
	// quarters of the 175000 forward push.
	other.transform.rigidbody.AddForce(Vector3.up* maxBoostPower/(100/(boostPower*0.75f)));
	other.transform.rigidbody.AddForce(mydirection * maxBoostPower/(100/boostPower));
}
	GetComponent<AudioSource>().Play();

}
}
