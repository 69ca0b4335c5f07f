/*
 * Spins the object about z each physics step, slowing to a stop.
 */
using UnityEngine;

public class WindmillController : MonoBehaviour {
	public Vector3 rotateAmount;

	// Use this for initialization
	void Start () {
		rotateAmount = new Vector3 (0f, 0f, 30f);
	}
	
	void FixedUpdate () {
		// Slowdown per step: 1 at 30 or more, 0.75 below 30, 0.01 below 5, then clamped at 0.
		if(rotateAmount.z <= 0f){ 
			rotateAmount.z = 0f;
		}else if(rotateAmount.z < 5){
			rotateAmount.z -=  0.01f;
		}else if(rotateAmount.z < 30){
			rotateAmount.z -= 0.75f;
		}else{
			rotateAmount.z -= 1f;
		}
		gameObject.transform.Rotate(rotateAmount);
	}
	
	private void OnClick(){
	}
}
