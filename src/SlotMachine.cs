using UnityEngine;
using System.Collections;
using com.ootii.Messages;

/// <summary>
/// The slot machine: a spin takes the bet and rolls the three reels until each reel's chosen tile
/// (PayData.WinCombination) has taken its new symbol and stops on the pay row; three matching
/// symbols there pay PayData.iconAmount of the symbol times the bet's multiplier.
/// </summary>
public class SlotMachine : MonoBehaviour
{
	public static int[] chanceResult = new int[3];

	public Line[] lines;
	public float stepTime = 0.08f;

	bool isSpinning;
	bool isShowingResult;

	public void DoSpin(int betSlot)
	{
		GameData gameData = SingletonMonoBehaviour<GameData>.Instance;
		if (isSpinning || isShowingResult || gameData.money < PayData.betting[betSlot])
		{
			AudioController.Play("wrong_sound");
			return;
		}

		gameData.AddMoney(-PayData.betting[betSlot]);
		EventsManager.OnUpdateWealth();
		gameData.SaveProgress();

		SlotMachineInspector inspector = SingletonMonoBehaviour<SlotMachineInspector>.Instance;
		inspector.PlayStep++;
		for (int i = 0; i < chanceResult.Length; i++)
			chanceResult[i] = Random.Range(0, PayData.iconWeight.Length);
		inspector.WinIndex = Random.Range(0, PayData.totalSymbols);
		inspector.WinStep = Random.Range(0, 5);

		isSpinning = true;
		AudioController.Play("slot_spin");
		StartCoroutine(Spin(betSlot));
	}

	/// <summary>
	/// Reel n rolls until its chosen tile has wrapped round (taking its symbol) and come down to the
	/// pay row, plus n more turns, so the reels stop one after another.
	/// </summary>
	IEnumerator Spin(int betSlot)
	{
		int combination = SingletonMonoBehaviour<SlotMachineInspector>.Instance.PlayStep % 7;
		if (combination == 0)
			combination = 7;
		int[] steps = new int[lines.Length];
		int longest = 0;
		for (int n = 0; n < lines.Length; n++)
		{
			Line line = lines[n];
			string chosen = "Tile00" + PayData.WinCombination[combination - 1, line.idx];
			int slot = System.Array.Find(line.items, tile => tile.name == chosen).idx;
			steps[n] = slot + 1 + (line.items.Length - 1 - PayData.line[0, n]) + line.items.Length * n;
			longest = System.Math.Max(longest, steps[n]);
		}

		for (int step = 0; step < longest; step++)
		{
			for (int n = 0; n < lines.Length; n++)
			{
				if (step < steps[n])
					lines[n].RollCells(step < steps[n] - 1);
			}
			yield return new WaitForSeconds(stepTime);
		}

		int[] shown = new int[lines.Length];
		for (int n = 0; n < lines.Length; n++)
			shown[n] = System.Array.Find(lines[n].items, tile => tile.idx == PayData.line[0, n]).tileType;
		isSpinning = false;

		if (shown[0] == shown[1] && shown[1] == shown[2])
			Pay(shown[0], betSlot);
	}

	void Pay(int symbol, int betSlot)
	{
		GameData gameData = SingletonMonoBehaviour<GameData>.Instance;
		int amount = PayData.iconAmount[symbol] * PayData.betMultiplier[betSlot];
		bool diamonds = PayData.iconAmount[symbol] == 1;
		if (diamonds)
			gameData.AddDiamond(amount);
		else
			gameData.AddMoney(amount);

		isShowingResult = true;
		AudioController.Play("money");
		MessageDispatcher.SendMessage(this, "SlotMatched", "Play", 0);
		MessageDispatcher.SendMessage(this, "Result", new string[] { diamonds ? "diamond_icon" : "coin_icon", amount.ToString() }, 0);
		gameData.SaveProgress();
		EventsManager.OnUpdateWealth();
	}

	public void allowInput()
	{
		isShowingResult = false;
	}
}
