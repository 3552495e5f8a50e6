/*
 * Launches the local player's ball along the main camera's view when it enters the trigger. The
 * sound volume is read from the GUI's effects slider.
 */
using UnityEngine;



[System.Serializable]
public class Booster : MonoBehaviour
{

public float boostPower;
public float maxBoostPower;
public PlayerData PlayerDataObj;
public GameObject Obj1;

public void Start(){
    maxBoostPower = 250000;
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
	// The force works out to maxBoostPower*boostPower/100, so a boostPower of 50 gives 125000.
	other.transform.rigidbody.AddForce(mydirection * maxBoostPower/(100/boostPower));
	
	GetComponent<AudioSource>().Play();
}
}
}
