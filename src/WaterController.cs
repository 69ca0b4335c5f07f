/*
 * While a "Bowl"-tagged collider overlaps it, the water plays its washing animation and sits 5
 * units lower on z; on exit it returns to the normal animation and the resting position captured
 * in Start.
 */
using UnityEngine;

public class WaterController : MonoBehaviour {
	public GameObject water;
	
	tk2dAnimatedSprite waterAnim;
	Vector3 washingPos, normalPos;
	
	void Start () {
		waterAnim = water.GetComponent<tk2dAnimatedSprite>();
		normalPos = gameObject.transform.position;
		washingPos = new Vector3(normalPos.x, normalPos.y, normalPos.z-5);
		
		waterAnim.Play("water_normal");
	}
	
	void OnTriggerEnter(Collider col) {
		if(col.tag == "Bowl") {
			waterAnim.Play("water_washing");
			gameObject.transform.position = washingPos;
		}
	}
	
	void OnTriggerExit(Collider col) {
		if(col.tag == "Bowl") {
			waterAnim.Play("water_normal");
			gameObject.transform.position = normalPos;
		}
	}
}
