/*
 * Rotates one reel by a single step: the first tile moves past the end and gets a new symbol, then
 * every tile tweens to its new slot, with the symbol taken from shared win tables or chosen at
 * random.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class Line : MonoBehaviour
{
	public int idx;
	public Tile[] items;

	private int y, t, totalSymbols;
	public List<Tile> tlist;

	public void RollCells (bool isLinear)
	{
		y = 0;
		t = items.Length;
		totalSymbols = PayData.totalSymbols;
		tlist = new List<Tile> ();

		for (var i = 1; i < items.Length; i++)
		{
			tlist.Add (items [i]);
			items [i].idx = y++;
		}


		int tileType01 = UnityEngine.Random.Range (0, 4);

		for (var i = 0; i < 1; i++)
		{
			tlist.Add (items [i]);
			items [i].idx = y++;
			// t holds the old length, so the recycled tile starts just past the last slot.
			items [i].MoveTo (t++);

			// combination is 1..7, so combination - 1 picks one of the seven WinCombination rows;
			// idx picks the column.
			int combination = SingletonMonoBehaviour<SlotMachineInspector>.Instance.PlayStep % 7;

			if (combination == 0)
			{
				combination = 7;
			}
			// On every fifth combined step while money is at most 3000, the tile named by this
			// column of the row gets WinIndex; for example, PlayStep 8 gives row 0, so column 1
			// expects "Tile007".
			if ((SingletonMonoBehaviour<SlotMachineInspector>.Instance.PlayStep + SingletonMonoBehaviour<SlotMachineInspector>.Instance.WinStep) % 5 == 0 && SingletonMonoBehaviour<GameData>.Instance.money <= 3000)
			{
				if (items [i].name == "Tile00" + PayData.WinCombination [combination - 1, idx])
				{
					items [i].SetTileType (SingletonMonoBehaviour<SlotMachineInspector>.Instance.WinIndex);
				}
				else
				{
					items [i].SetTileType (Random.Range (0, totalSymbols) % totalSymbols);
				}
			}
			else
			{
				if (items [i].name == "Tile00" + PayData.WinCombination [combination - 1, idx])
				{
					items [i].SetTileType (PayData.iconWeight [SlotMachine.chanceResult [idx]]);
					Debug.Log (items [i].name + " Set Tile To " + PayData.iconWeight [SlotMachine.chanceResult [idx]]);
				}
				else
				{
					items [i].SetTileType (Random.Range (0, totalSymbols) % totalSymbols);
				}
			}
		}						
		// Rebuilding items from tlist makes the old first tile the last one.
		items = tlist.ToArray ();
		for (var i = 0; i < items.Length; i++)
		{	
			items [i].TweenMoveTo (i, isLinear);
		}
	}

}
