/*
 * Shows slot machine feedback driven by messages. "SlotMatched" with "Play" or "Stop" runs or
 * stops the jackpot animation, and "Result" pops up a sprite with currency and amount. The next
 * press after a result shrinks the popup, re-enables slot input once the shrink ends, and sends
 * "Stop".
 */
using UnityEngine;
using DG.Tweening;
using com.ootii.Messages;

public class SlotMachineInspector : SingletonMonoBehaviour<SlotMachineInspector> {
	public tk2dSprite BlackFilter;
	public GameObject CasinoObject;
	public tk2dSpriteAnimator Jackpot;
	public tk2dSprite ResultSprite;
	public tk2dTextMesh ResultAmount;
	public tk2dSprite ResultCurrency;

	bool isResultScreenShowed;

	public SlotMachine _slotMachineSystem;

	public int PlayStep;
	public int WinIndex;
	public int WinStep;


	void OnEnable() {
		// Listeners follow enable and disable, so a disabled inspector receives no messages.
		MessageDispatcher.AddListener("SlotMatched", onSlotMatched,true);
		MessageDispatcher.AddListener("Result", ResultScreen,true);
	}

	void OnDisable() {
		MessageDispatcher.RemoveListener ("SlotMatched", onSlotMatched,true);
		MessageDispatcher.RemoveListener("Result", ResultScreen,true);
	}

	protected override void Awake(){
		// Starts at zero scale, keeping the popup hidden until a result arrives.
		ResultSprite.transform.localScale = Vector3.zero;
	}

	void Update(){
		if(Input.GetMouseButtonDown(0) && isResultScreenShowed){
			isResultScreenShowed = false;
			ResultSprite.transform.DOScale(new Vector3(0,0,0),0.1f).OnComplete(()=>{
				_slotMachineSystem.allowInput();
			});
			MessageDispatcher.SendMessage(this,"SlotMatched","Stop",0);
		}

	}

	void ResultScreen(IMessage resultValue)
	{		
		isResultScreenShowed = true;
		// Data is read as a string array: sprite name at 0, amount text at 1.
		string[] tempString = (string[])resultValue.Data;		
		ResultCurrency.SetSprite(tempString[0]);
		ResultAmount.text = tempString[1];
		ResultSprite.transform.DOScale(new Vector3(0.02f,0.02f,0.02f),0.1f).SetEase(Ease.OutBack);
	}

	void onSlotMatched(IMessage msgValue)
	{
		if ((string)msgValue.Data == "Play") {
			Jackpot.Play ();
		} else if ((string)msgValue.Data == "Stop") {
			Jackpot.Stop ();
		}	
	}

	void OnBackPressed(){
		AudioController.Play("button_back");
		// The loading scene reads TargetScene to go on to the world map.
		SingletonMonoBehaviour<LevelData>.Instance.TargetScene = "RCWorldMap";
		Application.LoadLevel("RCloadingScreen");
	}

}
