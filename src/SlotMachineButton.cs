/*
 * Bet button for the slot machine: pressing swaps to the down sprite, releasing restores the up
 * sprite and spins with this button's slot, and a "SlotMatched" message plays or resets the
 * button's sprite animation.
 */
using UnityEngine;
using System.Collections;
using com.ootii.Messages;

public class SlotMachineButton : MonoBehaviour
{
    public SlotMachine _slotMachine;
    public tk2dSprite _uiSprite;
    private tk2dUIItem _uiButton;

    public int buttonSlot;
    private int betAmount;
    private int betMultiplier;
    public float animationDelay;

    public string onButtonDownSprite;
    public string onButtonUpSprite;

    void Awake()
    {
        _uiSprite = GetComponent<tk2dSprite>();
        _uiButton = GetComponent<tk2dUIItem>();

        // buttonSlot indexes the three-entry PayData bet arrays, so it must be 0, 1 or 2; slot 1
        // gives bet 2000 and multiplier 7.
        betAmount = PayData.betting[buttonSlot];
        betMultiplier = PayData.betMultiplier[buttonSlot];
    }

    void OnEnable()
    {
        _uiButton.OnDown += onButtonDown;
        _uiButton.OnUp +=  onButtonUp;

        // The listener is removed in OnDisable, so a disabled button does not react to match
        // messages.
        MessageDispatcher.AddListener("SlotMatched", onSlotMatched);
    }

    void OnDisable()
    {
        _uiButton.OnDown -= onButtonDown;
        _uiButton.OnUp -= onButtonUp;

        MessageDispatcher.RemoveListener("SlotMatched", onSlotMatched);
    }

    void onButtonClicked()
    {
        _slotMachine.DoSpin(buttonSlot);
    }

    void onButtonDown()
    {
        _uiSprite.SetSprite(onButtonDownSprite);
    }

    void onButtonUp()
    {
        _uiSprite.SetSprite(onButtonUpSprite);
        _slotMachine.DoSpin(buttonSlot);
    }

    void onSlotMatched(IMessage msgValue)
    {
        // Message data is cast to string; any string other than "Play" or "Stop" is ignored.
        if ((string) msgValue.Data == "Play")
        {
            StartCoroutine(DelayedAnimation(animationDelay));
        }
        else if ((string) msgValue.Data == "Stop")
        {
            _uiSprite.GetComponent<tk2dSpriteAnimator>().StopAndResetFrame();
        }
    }

    private IEnumerator DelayedAnimation(float delay)
    {
        yield return new WaitForSeconds(delay);
        _uiSprite.GetComponent<tk2dSpriteAnimator>().Play();
    }
}
