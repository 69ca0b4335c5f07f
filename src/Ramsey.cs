/*
 * A restaurant customer driven by a polled state machine: it fades in, waits with draining
 * patience, reads a menu, orders, eats two bowls one at a time and fades out. ExecuteFSM ticks
 * TFSM every 0.15 s. Separate once-per-second coroutines count down patience, eating and menu
 * time, and the states start and stop them through shared running flags. orderAmount counts the
 * remaining bowls, and recreateOrder is how Eating asks Waiting to show the next order balloon.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using Edelweiss.Coroutine;


public class Ramsey : CustomerController, ITFSMClient
{
	/// <summary>
	/// Set by Eating when the balloon is gone but bowls remain; Waiting clears it and raises the
	/// next order indicator.
	/// </summary>
	private bool recreateOrder;
	/// <summary>
	/// Kept so Menu can pause the running patience countdown and Waiting can resume it rather than
	/// starting a second one.
	/// </summary>
	private Edelweiss.Coroutine.SafeCoroutine patienceCoroutine;
	private string collidingBowlSize;


	TFSMState currentState;
	public TFSMState CurrentState
	{
		get { return currentState; }
		set { currentState = value; }
	}

	TFSMState previousState;
	public TFSMState PreviousState
	{
		get { return previousState; }
		set { previousState = value; }
	}


	/// <summary>
	/// Bound to the animator in Done; marks the done clip finished so Done can advance, and ends
	/// the meal only when no bowls remain.
	/// </summary>
	private void DoneCompleteDelegate(tk2dSpriteAnimator sprite, tk2dSpriteAnimationClip clipId)
	{
		hasFinishedEatingAnimation = true;

		if (orderAmount == 0)
		{
			hasDoneEating = true;
		}

	}

	public override void Start()
	{
		base.Start();

		customerSprite = gameObject.GetComponent<tk2dSprite>();

		// Patience comes from per-customer data by customerCode. The powerup adds 10 only to the
		// current value, so with patienceTime 30 the bar ratio starts at 40/30 and stays full
		// until the extra is spent.
		patienceTime = SingletonMonoBehaviour<CustomerData>.Instance.customerPatience [customerCode];
		currPatienceTime = patienceTime;

		// Two bowls per visit; reaching zero is what lets the exits to Outro fire.
		orderAmount = 2;

		if (SingletonMonoBehaviour<LevelController>.Instance.powerupPatience > 0)
		{
			currPatienceTime += 10;
		}

		eatingOverlay.SetActive(false);

		startFSM();
	}

	void startFSM()
	{
		TFSM.Instance.RegisterState<Intro>(typeof(Ramsey));
		TFSM.Instance.RegisterState<Waiting>(typeof(Ramsey));
		TFSM.Instance.RegisterState<Eating>(typeof(Ramsey));
		TFSM.Instance.RegisterState<Menu>(typeof(Ramsey));
		TFSM.Instance.RegisterState<Done>(typeof(Ramsey));
		TFSM.Instance.RegisterState<Outro>(typeof(Ramsey));

		// All states are registered before the first SetState; Intro is the entry state.
		TFSM.Instance.SetState(this, typeof(Intro));
		this.StartSafeCoroutine(ExecuteFSM());
	}

	IEnumerator ExecuteFSM()
	{
		fsmIsRunning = true;

		while (fsmIsRunning)
		{
			TFSM.Instance.Execute(this);

			// State logic runs once per 0.15 s tick, so input checks and transitions can lag by up
			// to that interval.
			yield return new WaitForSeconds(0.15f);
		}
	}

	IEnumerator PatienceTimer()
	{
		patienceTimerIsRunning = true;

		// Clearing the flag or running out ends this coroutine for good; only a paused one can be
		// resumed later.
		while (patienceTimerIsRunning && currPatienceTime > 0)
		{
			currPatienceTime -= timeDeprecationRate;

			// Clips the bar to the remaining fraction: patienceTime 30 and currPatienceTime 15
			// give a width of 0.5.
			PatienceProgress.ClipRect = new Rect(PatienceProgress._clipBottomLeft.x, PatienceProgress._clipBottomLeft.y, currPatienceTime / patienceTime, 1f);
			yield return new WaitForSeconds(1.0f);
		}

	}

	IEnumerator EatingTimer()
	{
		eatingTimerIsRunning = true;

		// Eating moves to Done once this reaches zero.
		while (eatingTimerIsRunning && eatingTime > 0)
		{
			eatingTime--;

			yield return new WaitForSeconds(1.0f);
		}

	}

	IEnumerator MenuTimer()
	{
		menuTimerIsRunning = true;

		while (menuTimerIsRunning && readingMenuTime > 0)
		{
			readingMenuTime--;

			yield return new WaitForSeconds(1.0f);
		}
	}

	/// <summary>
	/// Reports earningMultiplier to reputation, frees the seat and removes the balloon before the
	/// object goes; called when Outro's fade completes.
	/// </summary>
	private void DestroyThis()
	{
		EventsManager.OnModifyRep(earningMultiplier);
		EventsManager.RemoveCustomerFromSeat(seatNumber);
		DestroyBaloon();

		UnityEngine.Object.Destroy(gameObject);

	}

	#region state
	public class Intro : TFSMState
	{
		public override void PrepareToExecute(ITFSMClient obj)
		{
			var customer = (obj as Ramsey);

			// Tweens alpha to 1 over 0.5 s, feeding each step to Fading. Because the logic returns
			// Waiting on the first tick, the fade continues during Waiting, with isFadingIn
			// already cleared.
			DOTween.To(() => customer.alphaValue,
			           alpha => customer.alphaValue = alpha, 1, 0.5f).OnUpdate(() => customer.Fading(customer.alphaValue)); ;

			customer.isFadingIn = true;
		}

		public override Type ExecuteStateLogic(ITFSMClient obj)
		{
			return typeof(Waiting);
		}

		public override void ExecutionDone(ITFSMClient obj)
		{
			var customer = (obj as Ramsey);
			customer.isFadingIn = false;
		}
	}

	public class Waiting : TFSMState
	{
		public override void PrepareToExecute(ITFSMClient obj)
		{
			var customer = (obj as Ramsey);
			// The patience coroutine that Menu paused resumes; otherwise, as after Done, a new one
			// starts and the reference is replaced.
			if (customer.patienceCoroutine != null && customer.patienceCoroutine.IsPaused)
			{
				customer.patienceCoroutine.Resume();
			}
			else
			{
				customer.patienceCoroutine = customer.StartSafeCoroutine(customer.PatienceTimer());
			}
		}

		public override Type ExecuteStateLogic(ITFSMClient obj)
		{
			var customer = (obj as Ramsey);

			// A pending recreateOrder is acted on only while no balloon is showing, and eatingTime
			// is reset to 4 for the next bowl.
			if ((customer.orderBaloon == null || !customer.orderBaloon.gameObject.activeSelf))
			{
				if (customer.recreateOrder)
				{
					customer.recreateOrder = false;

					if (customer.orderAmount != 0)
					{
						customer.eatingTime = 4;
						customer.CreateOrderIndicator();
					}
				}
			}

			if (customer.orderBaloon)
			{
				customer.baloonSprite = customer.orderBaloon.GetComponent<tk2dSprite> ();
			}

			// Patience thirds pick the mood. With patienceTime 30: above 20 is normal, above 10 is
			// bored with multiplier 2, and otherwise angry with multiplier 1 and steam.
			if(customer.currPatienceTime > (customer.patienceTime / 3 * 2))
			{
				customer.gameObject.GetComponent<tk2dSpriteAnimator> ().Play("idle_normal");
				customer.SteamEffectState (false);
				if (customer.orderBaloon)
				{
					customer.baloonSprite.spriteId = customer.baloonSprite.GetSpriteIdByName("baloon1");
				}
			}
			else if(customer.currPatienceTime > (customer.patienceTime / 3 * 1)) 
			{
				customer.earningMultiplier = 2;
				customer.gameObject.GetComponent<tk2dSpriteAnimator> ().Play("idle_bored");
				customer.SteamEffectState (false);
				if (customer.orderBaloon)
				{
					customer.baloonSprite.spriteId = customer.baloonSprite.GetSpriteIdByName("baloon2");
				}
			}
			else
			{
				customer.earningMultiplier = 1;
				customer.gameObject.GetComponent<tk2dSpriteAnimator> ().Play("idle_angry");
				customer.SteamEffectState (true);
				if (customer.orderBaloon)
				{
					customer.baloonSprite.spriteId = customer.baloonSprite.GetSpriteIdByName("baloon3");
				}
			}

			// Leave once every bowl is eaten and the balloon is hidden.
			if (customer.hasOrdered && customer.orderAmount == 0)
			{
				if (!customer.orderBaloon.gameObject.activeSelf || customer.orderBaloon == null)
				{
					Debug.Log("Leave After Eating");
					return typeof(Outro);
				}
			}

			// A menu received but not yet ordered from sends the customer to read it.
			if (customer.hasReceivedMenu && !customer.hasOrdered)
			{
				return typeof(Menu);
			}

			if (customer.hasDoneEating)
			{
				if (!customer.orderDrink.activeSelf || customer.orderDrink == null)
				{
					if (customer.orderAmount == 0)
					{
						Debug.Log("Leave after drink");
						return typeof(Outro);
					}

				}
			}

			// A bowl dropped on a selected customer before ordering is a mistake costing half
			// health. After ordering, the right recipe and size pays twice the recipe revenue and
			// moves to Eating; a mismatch is also a mistake.
			if (customer.lastCollidingRamen != null)
			{
				if (customer.selected && !customer.hasOrdered)
				{
					customer.selected = false;
					customer.WrongAction();
					EventsManager.OnReduceHalfHealth();
				}
				else if (customer.selected && customer.hasOrdered && !customer.hasDoneEating)
				{
					if (customer.customerOrder == customer.bowlOrder && customer.orderBowlSize == customer.lastCollidingRamen.GetComponent<Bowl>().size)
					{
						customer.selected = false;

						int orderIndex = customer.ramen.GetComponent<Bowl>().recipeIndex;
						float amountToPay = SingletonMonoBehaviour<RecipeController>.Instance.ramenRevenueArray[orderIndex];

						customer.Pay(2 * amountToPay);
						// Tweening X to its current value acts as a 0.5 s delay before the tip
						// bonus.
						customer.transform.DOMoveX(customer.transform.position.x, 0.5f).OnComplete(() =>
						{
							customer.PayTipsBonus(2 * amountToPay);
						});

						return typeof(Eating);
					}
					else
					{
						customer.selected = false;
						customer.WrongAction();
						EventsManager.OnReduceHalfHealth();
					}
				}
				else if (customer.selected && (customer.hasDoneEating || !customer.hasOrdered))
				{
					customer.selected = false;

				}
			}

			customer.CheckDrink();

			// Patience exhausted: nothing is earned, the timer stops and the customer leaves.
			if (customer.currPatienceTime <= 0)
			{
				customer.earningMultiplier = 0;
				customer.patienceTimerIsRunning = false;
				return typeof(Outro);
			}

			return null;
		}

		public override void ExecutionDone(ITFSMClient obj)
		{
		}
	}

	public class Outro : TFSMState
	{
		public override void PrepareToExecute(ITFSMClient obj)
		{
			var customer = (obj as Ramsey);
			// Disabling the collider stops further contacts while fading out.
			customer.collider.enabled = false;

			// Only a customer leaving with patience left sets level reputation to 100 and switches
			// back to the normal idle clip.
			if (customer.currPatienceTime > 0)
			{
				SingletonMonoBehaviour<LevelController>.Instance.reputation = 100.0f;
				customer.gameObject.GetComponent<tk2dSpriteAnimator>().Play("idle_normal");
			}

			// Destruction waits for the 0.5 s fade to zero. The logic returns null, so the machine
			// stays in Outro until the object is gone.
			DOTween.To(() => customer.alphaValue,
			           alpha => customer.alphaValue = alpha, 0, 0.5f).OnUpdate(() => customer.Fading(customer.alphaValue)).OnComplete(customer.DestroyThis); ;

			customer.isFadingOut = true;
		}

		public override Type ExecuteStateLogic(ITFSMClient obj)
		{
			return null;
		}

		public override void ExecutionDone(ITFSMClient obj)
		{
		}
	}

	public class Menu : TFSMState
	{
		public override void PrepareToExecute(ITFSMClient obj)
		{
			Ramsey customer = (obj as Ramsey);

			// Patience stops during reading. This assumes Waiting has already created
			// patienceCoroutine, which Waiting's entry always does.
			customer.patienceTimerIsRunning = false;
			if (customer.patienceCoroutine.IsRunning)
			{
				customer.patienceCoroutine.Pause();
			}
			customer.gameObject.GetComponent<tk2dSpriteAnimator>().Play("menu");

			if (customer.customerGender == "M")
			{
				AudioController.Play("menu_boy");
			}
			else
			{
				AudioController.Play("menu_girl");
			}

			// readingMenuTime is not refilled here, so it counts down from its existing value.
			customer.StartSafeCoroutine(customer.MenuTimer());
		}

		public override Type ExecuteStateLogic(ITFSMClient obj)
		{
			Ramsey customer = (obj as Ramsey);

			// Serving while the menu is being read counts as a wrong action.
			if (customer.selected && !customer.hasOrdered)
			{
				customer.selected = false;
				customer.WrongAction();
				EventsManager.OnReduceHalfHealth();
			}

			if (customer.readingMenuTime <= 0)
			{
				return typeof(Waiting);
			}


			return null;
		}

		/// <summary>
		/// Leaving Menu places the order: the balloon appears, patience resumes, and hasOrdered
		/// keeps Waiting from returning here.
		/// </summary>
		public override void ExecutionDone(ITFSMClient obj)
		{
			Ramsey customer = (obj as Ramsey);
			customer.CreateOrderIndicator();

			customer.patienceTimerIsRunning = true;
			customer.hasOrdered = true;
		}
	}

	public class Eating : TFSMState
	{
		public override void PrepareToExecute(ITFSMClient obj)
		{
			Ramsey customer = (obj as Ramsey);

			customer.SteamEffectState(false);
			// The seat tracks how many bowls it holds; each Eating entry adds one.
			customer.theSeat.GetComponent<CustomerSeat>().bowlInSeat += 1;
			customer.patienceTimerIsRunning = false;
			customer.gameObject.GetComponent<tk2dSpriteAnimator>().Play("eating");
			customer.eatingOverlay.SetActive(true);

			//ADJUST BOWL SCALE & OFFSET
			var bowlScale = SingletonMonoBehaviour<RecipeController>.Instance.bowlScale[SingletonMonoBehaviour<LevelData>.Instance.chapter];
			var bowlOffsetY = SingletonMonoBehaviour<RecipeController>.Instance.bowlOffsetY[SingletonMonoBehaviour<LevelData>.Instance.chapter];

			customer.ramen.transform.localScale = new Vector3(bowlScale, bowlScale, 1.0f);
			customer.ramen.transform.position = new Vector3(customer.transform.position.x, customer.transform.position.y - bowlOffsetY, customer.transform.position.z - 1);
			customer.ramen.GetComponent<Bowl>().customerSeatNumber = customer.seatNumber;
			customer.ramen.GetComponent<Bowl>().customerSecondSeat = customer.secondSeat;
			customer.ramen.GetComponent<Bowl>().ramenOwner = customer.gameObject;
			customer.ramen.GetComponent<Bowl>().ramenOwnerCode = customer.customerCode;

			// Entering with one bowl left marks this bowl as the last one.
			if (customer.orderAmount == 1)
			{
				customer.ramen.GetComponent<Bowl>().isLastBowl = true;
			}


			customer.orderFood.SetActive(false);


			// The balloon is removed and orderAmount decremented only when neither the food nor
			// the drink icon is still visible.
			if (!customer.orderFood.activeSelf && !customer.orderDrink.activeSelf)
			{
				customer.DestroyBaloon();
				customer.orderAmount--;
			}

			AudioController.Play("slurp_ramen");
			customer.StartSafeCoroutine(customer.EatingTimer());
		}

		public override Type ExecuteStateLogic(ITFSMClient obj)
		{
			Ramsey customer = (obj as Ramsey);

			// Balloon gone with bowls still owed: flag the next order for Waiting.
			if (!customer.orderBaloon.gameObject.activeSelf && customer.orderAmount > 0 && !customer.recreateOrder)
			{
				customer.recreateOrder = true;
			}

			customer.CheckDrink();

			if (customer.eatingTime <= 0)
			{
				return typeof(Done);
			}

			return null;
		}

		public override void ExecutionDone(ITFSMClient obj)
		{
			Ramsey customer = (obj as Ramsey);

			customer.eatingOverlay.SetActive(false);
			customer.hasFinishedEatingAnimation = false;
			customer.eatingTimerIsRunning = false;

		}
	}

	public class Done : TFSMState
	{
		public override void PrepareToExecute(ITFSMClient obj)
		{
			Ramsey customer = (obj as Ramsey);

			customer.hasFinishedEatingAnimation = false;
			customer.eatingOverlay.SetActive(false);
			customer.eatingTimerIsRunning = false;

			// Refilled for the next bowl; Waiting overwrites it with 4 when it raises that order.
			customer.eatingTime = 5;

			customer.gameObject.GetComponent<tk2dSpriteAnimator>().Play("done");
			// DoneCompleteDelegate fires when the done clip ends, setting
			// hasFinishedEatingAnimation.
			customer.gameObject.GetComponent<tk2dSpriteAnimator>().AnimationCompleted = customer.DoneCompleteDelegate;
			// Subtracting orderAmount staggers dirty bowl depth: one bowl left gives z - 101, and
			// none gives z - 100.
			customer.ramen.transform.position = new Vector3(customer.transform.position.x, customer.transform.position.y - 80, customer.transform.position.z - 100 - customer.orderAmount);
			customer.ramen.GetComponent<Bowl>().isFinished = true;
			customer.ramen.GetComponent<Bowl>().MakeDirtyBowl();
		}

		public override Type ExecuteStateLogic(ITFSMClient obj)
		{
			Ramsey customer = (obj as Ramsey);

			customer.CheckDrink();

			//CHECK IF FINISHED ALL OR NOT
			if (customer.hasFinishedEatingAnimation)
			{
				if (customer.hasDoneEating)
				{
					if (customer.orderDrink == null || !customer.orderDrink.activeSelf)
					{
						if (customer.orderAmount == 0)
						{
							return typeof(Outro);
						}
					}
				}

				customer.patienceTimerIsRunning = true;
				return typeof(Waiting);
			}

			return null;
		}

		public override void ExecutionDone(ITFSMClient obj)
		{

		}
	}
	#endregion
}
