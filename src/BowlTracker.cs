/*
 * Hooks into the bowl's area tracker so that after each target sort the first-ranked customer is
 * linked to the bowl and tinted yellow if it has no ramen, white otherwise, while the remaining
 * targets are reset to white.
 */
using UnityEngine;

using PathologicalGames;

public class BowlTracker : MonoBehaviour {

	AreaTargetTracker bowlTargetTracker ;
	Bowl bowlObj;
    Target currentTarget;

	void Awake () {
		bowlTargetTracker = GetComponent<AreaTargetTracker>();
		bowlObj = GetComponent<Bowl>();
	}

	// Use this for initialization
	void Start () {
		bowlTargetTracker.AddOnPostSortDelegate(sortTarget);
	}

	void sortTarget (TargetTracker source, TargetList targets) {
		// Assumes at least one target; while the first customer is fading in or out, nothing is
		// tinted or assigned.
		if(targets[0].transform.GetComponent<CustomerController>().isFadingIn || targets[0].transform.GetComponent<CustomerController>().isFadingOut) {
			return;
		}
		if(targets[0].transform.GetComponent<CustomerController>().ramen == null)
			targets[0].transform.GetComponent<tk2dSprite>().color = Color.yellow;
		else
			targets[0].transform.GetComponent<tk2dSprite>().color = Color.white;
		bowlObj.SetBowlCustomer(targets[0].gameObject);

		if (targets.Count-1 > 0) {
			for (int i = 1; i < targets.Count; i++) {
				targets[i].transform.GetComponent<tk2dSprite>().color = Color.white;
			}
		}
	}

}
