/*
 * Seats customers along a row of evenly spaced seats during a level, following a per-level
 * schedule of customer codes. Start builds the lookup tables, the seat objects and a shuffled list
 * of free seat indexes. OnStartSpawn then launches a coroutine that checks every half second and
 * calls onSpawnCustomer once the randomised interval has passed. Each spawn takes the next
 * scheduled code, or a random or celebrity code, claims one, two or three free seats, instantiates
 * the prefab and marks those seats occupied. Bowl and customer removal events count a seat down,
 * and FreeSeat puts it back on the list and resumes a paused spawner; spawning pauses when the
 * next entry cannot fit and at closing time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Edelweiss.Coroutine;

/// <summary>
/// Seats are tracked two ways: event arguments and CustomerSeat.seatNumber are 1-based, while
/// customerSeats and emptySeatList use 0-based indexes, which is why the code adds or subtracts one
/// at every crossing.
/// </summary>
public class CustomerSpawner : MonoBehaviour
{
	public const int NUMCHAPTERS = 7;
	/// <summary>
	/// Size of customerList. InitArrays fills every index from 0 to 139, so levelIndex must fall in
	/// that range.
	/// </summary>
	public const int NUMLEVELS = 140;
	/// <summary>
	/// Indexed by LevelData chapter. It sets both how many seat objects SetupCustomerSeats builds
	/// and how many indexes the free list starts with.
	/// </summary>
	public int[] maxCustomersOnScreen;
	public float[] customerScale;
	/// <summary>
	/// Indexed first by levelIndex and then by customerOrder. A 0 means a random ordinary customer;
	/// any other value is used directly as an index into customerNames.
	/// </summary>
	public int[][] customerList;
	public GameObject[] customerSeats;
	/// <summary>
	/// Holds 0-based indexes of free seats. It is reshuffled after each addition, so
	/// onSpawnCustomer gets a random seat by taking element 0.
	/// </summary>
	public List<int> emptySeatList;
	public string[] customerNames;

	/// <summary>
	/// Bounds in seconds for the float Random.Range in GetSpawnRate.
	/// </summary>
	public float minSpawnRate = 1.0f;
	public float maxSpawnRate = 2.0f;
	/// <summary>
	/// Time.time of the last spawn attempt. The coroutine compares the time elapsed since then with
	/// spawnRate.
	/// </summary>
	private float lastCustomerSpawn;
	private float spawnRate;
	/// <summary>
	/// Keeps the polling loop in StartCustomerSpawnTimer alive. OnDisable and the end-of-game check
	/// clear it.
	/// </summary>
	private bool spawnTimerIsRunning = false;

	private int levelIndex;
	/// <summary>
	/// Counts calls to onSpawnCustomer, including calls that find no seat. It is compared with
	/// CelebrityCustomerChance to decide when a celebrity may appear.
	/// </summary>
	private int SpawnedCustomer;
	/// <summary>
	/// Drawn once in Start. The int Random.Range excludes its upper bound, so the value is 5 to 9.
	/// </summary>
	private int CelebrityCustomerChance;

	private bool sisHasArrived;
	private bool johnHasArrived;
	private bool marioHasArrived;
	/// <summary>
	/// Once set, later schedule entries of 16 or above fall back to a random ordinary code, so at
	/// most one celebrity comes through this path.
	/// </summary>
	private bool celebrityHasArrived;

	/// <summary>
	/// Position in the current level's schedule. It advances only when a customer is actually
	/// placed and wraps to 0 at the end of the schedule.
	/// </summary>
	private int customerOrder;

	/// <summary>
	/// Assigned only in OnStartSpawn. onSpawnCustomer, FreeSeat and OnClosingTime pause and resume
	/// it through this handle.
	/// </summary>
	private SafeCoroutine spawnCoroutine;

	private int tempServedCounter;

	private void OnEnable()
	{
		// The seat handlers subscribed here receive 1-based seat numbers from the events.
		EventsManager.onStartSpawnE += OnStartSpawn;
		EventsManager.onClosingTimeE += OnClosingTime;
		EventsManager.onTutorialStartE += OnSpawnTutorialCustomer;
		EventsManager.onRemoveBowlE += OnRemoveBowl;
		EventsManager.onRemoveCustomerE += OnRemoveCustomer;

	}

	private void OnDisable()
	{
		// Clearing the flag ends the polling loop at its next pass.
		spawnTimerIsRunning = false;
		EventsManager.onStartSpawnE -= OnStartSpawn;
		EventsManager.onClosingTimeE -= OnClosingTime;
		EventsManager.onTutorialStartE -= OnSpawnTutorialCustomer;
		EventsManager.onRemoveBowlE -= OnRemoveBowl;
		EventsManager.onRemoveCustomerE -= OnRemoveCustomer;

		Debug.Log ("Disabling..");
		
	}

	private void Start()
	{
		// InitArrays must run first, because SetupCustomerSeats and the free-list loop read
		// maxCustomersOnScreen.
		InitArrays ();
		SetupCustomerSeats ();
		CelebrityCustomerChance = Random.Range (5, 10);
		levelIndex = LevelData.Instance.levelIndex;
		emptySeatList = new List<int> ();
		// Adds one index per seat, 0 to max-1; for example, chapter 0 gives {0, 1, 2}.
		for(int i = 0; i < maxCustomersOnScreen [LevelData.Instance.chapter]; i++) {
			emptySeatList.Add (i);
		}

		emptySeatList.Shuffle ();
		// spawnRate still holds its default 0 at this point, so this gives Time.time - 1.
		// OnStartSpawn repeats both steps before the timer actually starts.
		lastCustomerSpawn = Time.time - spawnRate - 1;
		spawnRate = GetSpawnRate();
	}

	private void InitArrays() {
		// Per chapter; for example, chapter 3 gets 6 seats, and its customers are scaled to 0.85.
		maxCustomersOnScreen = new int[NUMCHAPTERS] { 3, 4, 5, 6, 6, 6, 6};
		customerScale = new float[NUMCHAPTERS] { 1.0f, 0.95f, 0.9f, 0.85f, 0.8f, 0.8f, 0.8f};
		// One schedule per level. Entry 1 and entries 20, 40, 60, 80, 100 and 120 each hold a
		// single code of 16 or more, equal to 16 plus the block number; this is the same code
		// chapter + 16 produces in onSpawnCustomer.
		customerList = new int[NUMLEVELS][];

		customerList [0] = new int[] {0, 0};
		customerList [1] = new int[] {0, 0, 0, 0, 0, 0, 0, 0, 0, 16, 0, 0, 0, 0};
		customerList [2] = new int[] {0, 0};
		customerList [3] = new int[] {0, 0};
		customerList [4] = new int[] {0, 0};
		customerList [5] = new int[] {0, 0};
		customerList [6] = new int[] {0, 0};
		customerList [7] = new int[] {0, 0};
		customerList [8] = new int[] {0, 0};
		customerList [9] = new int[] {0, 0};

		customerList [10] = new int[] {0, 0, 0, 10, 0, 0, 0, 10};
		customerList [11] = new int[] {0, 0, 0, 10, 0, 0, 0, 10};
		customerList [12] = new int[] {0, 0, 0, 10, 0, 0, 0, 10};
		customerList [13] = new int[] {0, 0, 0, 10, 0, 0, 0, 10};
		customerList [14] = new int[] {0, 0, 0, 10, 0, 0, 0, 10};
		customerList [15] = new int[] {0, 0, 0, 10, 0, 0, 0, 10};
		customerList [16] = new int[] {0, 0, 0, 10, 0, 0, 0, 10};
		customerList [17] = new int[] {0, 0, 0, 10, 0, 0, 0, 10};

		customerList [18] = new int[] {0, 0, 0, 0, 0, 0, 10, 0, 0, 10, 0, 0, 10};
		customerList [19] = new int[] {0, 0, 10, 0, 0, 0, 10, 0, 0, 10, 0, 0, 0, 0, 10, 0};
		customerList [20] = new int[] {0, 0, 0, 0, 0, 10, 0, 0, 0, 0, 10, 0, 17, 0, 0, 0};
		customerList [21] = new int[] {0, 0, 10, 0, 0, 0, 10, 0, 0, 0, 10};
		customerList [22] = new int[] {10, 0, 0, 0, 10, 0, 0, 0, 10, 0, 0, 0, 10};
		customerList [23] = new int[] {0, 0, 0, 10, 15, 0, 0, 15, 10, 0, 0, 10, 0};
		customerList [24] = new int[] {0, 0, 0, 15, 0, 0, 15, 0, 15, 0, 0, 10, 0, 0};
		customerList [25] = new int[] {0, 0, 0, 10, 15, 0, 0, 0, 0, 15, 0, 0, 10};
		customerList [26] = new int[] {0, 0, 0, 0, 0, 15, 0, 0, 10, 0, 15, 10, 0};
		customerList [27] = new int[] {15, 10, 0, 0, 0, 15, 0, 0, 15, 0, 10, 0, 0, 15, 0, 0};
		customerList [28] = new int[] {0, 0, 10, 0, 0, 15, 0, 0, 15, 0, 10, 0, 0, 0, 15, 0, 0, 15, 10};
		customerList [29] = new int[] {0, 0, 0, 0, 15, 0, 15, 0, 15, 10, 0, 0, 15, 0, 0, 0, 15};

		customerList [30] = new int[] {0, 0, 0, 0, 0, 10, 0, 0, 0, 0, 10};
		customerList [31] = new int[] {0, 0, 10, 0, 0, 0, 10, 0, 0, 0, 10};
		customerList [32] = new int[] {10, 0, 0, 0, 10, 0, 0, 0, 10, 0, 0, 0, 10};
		customerList [33] = new int[] {0, 0, 0, 10, 15, 0, 0, 15, 10, 0, 0, 10, 0};
		customerList [34] = new int[] {0, 0, 0, 15, 0, 0, 15, 0, 15, 0, 0, 10, 0, 0};
		customerList [35] = new int[] {0, 0, 0, 10, 15, 0, 0, 0, 0, 15, 0, 0, 10};
		customerList [36] = new int[] {0, 0, 0, 0, 0, 15, 0, 0, 10, 0, 15, 10, 0};
		customerList [37] = new int[] {15, 10, 0, 0, 0, 15, 0, 0, 15, 0, 10, 0, 0, 15, 0, 0};
		customerList [38] = new int[] {0, 0, 10, 0, 0, 15, 0, 0, 15, 0, 10, 0, 0, 0, 15, 0, 0, 15, 10};
		customerList [39] = new int[] {0, 0, 0, 0, 15, 0, 15, 0, 15, 10, 0, 0, 15, 0, 0, 0, 15};

		customerList [40] = new int[] {0, 0, 0, 0, 15, 0, 10, 0, 0, 0, 18, 10, 0, 0, 0, 0, 0};
		customerList [41] = new int[] {0, 0, 15, 0, 10, 15, 9, 0, 15, 10, 0, 0, 9, 10};
		customerList [42] = new int[] {10, 0, 10, 0, 0, 0, 10, 0, 0, 0, 15, 0, 0, 15, 0, 0, 0};
		customerList [43] = new int[] {9, 0, 9, 0, 0, 0, 15, 9, 0, 0, 0, 10, 0, 0};
		customerList [44] = new int[] {0, 0, 0, 15, 0, 10, 0, 9, 0, 0, 9, 0, 0, 9};
		customerList [45] = new int[] {0, 0, 10, 0, 0, 15, 0, 0, 9, 0, 9, 0, 0, 9};
		customerList [46] = new int[] {0, 0, 0, 9, 0, 0, 10, 15, 0, 0, 0, 9, 9, 0, 15};
		customerList [47] = new int[] {9, 0, 0, 9, 0, 0, 15, 10, 9, 0, 0, 9, 0, 0, 10, 0};
		customerList [48] = new int[] {0, 0, 0, 0, 9, 10, 15, 9, 0, 0, 9, 0, 0, 10, 0, 15, 9};
		customerList [49] = new int[] {9, 0, 0, 9, 0, 0, 9, 0, 0, 9, 8, 0, 0, 10, 0, 15, 10};

		customerList [50] = new int[] {0, 0, 0, 0, 15, 0, 10, 0, 0, 0, 0, 10, 0};
		customerList [51] = new int[] {0, 0, 15, 0, 10, 15, 9, 0, 15, 10, 0, 0, 9, 10};
		customerList [52] = new int[] {10, 0, 10, 0, 0, 0, 10, 0, 0, 0, 15, 0, 0, 15, 0, 0, 0};
		customerList [53] = new int[] {9, 0, 9, 0, 0, 0, 15, 9, 0, 0, 0, 10, 0, 0};
		customerList [54] = new int[] {0, 0, 0, 15, 0, 10, 0, 9, 0, 0, 9, 0, 0, 9};
		customerList [55] = new int[] {0, 0, 10, 0, 0, 15, 0, 0, 9, 0, 9, 0, 0, 9};
		customerList [56] = new int[] {0, 0, 0, 9, 0, 0, 10, 15, 0, 0, 0, 9, 9, 0, 15};
		customerList [57] = new int[] {9, 0, 0, 9, 0, 0, 15, 10, 9, 0, 0, 9, 0, 0, 10, 0};
		customerList [58] = new int[] {0, 0, 0, 0, 9, 10, 15, 9, 0, 0, 9, 0, 0, 10, 0, 15, 9};
		customerList [59] = new int[] {9, 0, 0, 9, 0, 0, 9, 0, 0, 9, 8, 0, 0, 10, 0, 15, 10};

		customerList [60] = new int[] {0, 0, 0, 0, 0, 0, 10, 19, 0, 0, 9, 0, 0, 0, 15};
		customerList [61] = new int[] {0, 0, 0, 9, 0, 0, 15, 0, 0, 10, 0, 0, 10, 0, 9};
		customerList [62] = new int[] {0, 0, 0, 15, 0, 0, 0, 15, 9, 0, 0, 0, 10, 0, 0};
		customerList [63] = new int[] {0, 0, 0, 11, 0, 0, 10, 0, 0, 15, 0, 0, 10, 0};
		customerList [64] = new int[] {0, 11, 0, 0, 11, 0, 0, 0, 0, 15, 9, 0, 0, 10, 0};
		customerList [65] = new int[] {0, 0, 0, 11, 10, 0, 0, 0, 9, 0, 0, 9, 0, 0, 10};
		customerList [66] = new int[] {0, 11, 0, 0, 0, 11, 0, 10, 0, 0, 15, 0, 0, 0, 9};
		customerList [67] = new int[] {0, 0, 11, 0, 0, 11, 0, 0, 9, 15, 11, 0, 0, 0, 11};
		customerList [68] = new int[] {0, 11, 0, 0, 10, 11, 0, 0, 0, 0, 11, 0, 15, 0, 11};
		customerList [69] = new int[] {11, 0, 11, 0, 11, 0, 10, 11, 0, 11, 0, 0};

		customerList [70] = new int[] {0, 0, 0, 0, 0, 0, 10, 0, 0, 0, 9, 0, 0, 0, 15};
		customerList [71] = new int[] {0, 0, 0, 9, 0, 0, 15, 0, 0, 10, 0, 0, 10, 0, 9};
		customerList [72] = new int[] {0, 0, 0, 15, 0, 0, 0, 15, 9, 0, 0, 0, 10, 0, 0};
		customerList [73] = new int[] {0, 0, 0, 11, 0, 0, 10, 0, 0, 15, 0, 0, 10, 0};
		customerList [74] = new int[] {0, 11, 0, 0, 11, 0, 0, 0, 0, 15, 9, 0, 0, 10, 0};
		customerList [75] = new int[] {0, 0, 0, 11, 10, 0, 0, 0, 9, 0, 0, 9, 0, 0, 10};
		customerList [76] = new int[] {0, 11, 0, 0, 0, 11, 0, 10, 0, 0, 15, 0, 0, 0, 9};
		customerList [77] = new int[] {0, 0, 11, 0, 0, 11, 0, 0, 9, 15, 11, 0, 0, 0, 11};
		customerList [78] = new int[] {0, 11, 0, 0, 10, 11, 0, 0, 0, 0, 11, 0, 15, 0, 11};
		customerList [79] = new int[] {11, 0, 11, 0, 11, 0, 10, 11, 0, 11, 0, 0};

		customerList [80] = new int[] {0, 0, 15, 0, 0, 13, 0, 0, 20, 10, 0, 0, 0, 15, 0, 0};
		customerList [81] = new int[] {0, 0, 13, 10, 0, 0, 15, 9, 0, 13, 9, 0, 0, 0};
		customerList [82] = new int[] {0, 0, 10, 0, 0, 13, 15, 0, 0, 13, 0, 0, 0};
		customerList [83] = new int[] {13, 0, 0, 10, 0, 15, 0, 13, 9, 0, 11, 0, 0, 0};
		customerList [84] = new int[] {0, 0, 13, 15, 0, 11, 0, 10, 13, 0, 15, 0, 0};
		customerList [85] = new int[] {9, 0, 11, 0, 13, 9, 0, 15, 0, 13, 0, 0, 9, 0};
		customerList [86] = new int[] {11, 0, 0, 13, 0, 11, 15, 0, 13, 0, 0, 0, 0, 0, 13};
		customerList [87] = new int[] {0, 0, 13, 0, 0, 0, 13, 0, 15, 0, 9, 10, 13, 0, 0};
		customerList [88] = new int[] {0, 13, 0, 0, 0, 13, 0, 15, 0, 13, 11, 0, 0, 13, 10};
		customerList [89] = new int[] {13, 0, 15, 0, 13, 11, 13, 0, 0, 13, 10, 15, 9, 13};

		customerList [90] = new int[] {13, 0, 15, 0, 0, 13, 0, 0, 0, 10, 0, 0, 0, 15, 0, 0};
		customerList [91] = new int[] {0, 0, 13, 10, 0, 0, 15, 9, 0, 13, 9, 0, 0, 0};
		customerList [92] = new int[] {0, 0, 10, 0, 0, 13, 15, 0, 0, 13, 0, 0, 0};
		customerList [93] = new int[] {13, 0, 0, 10, 0, 15, 0, 13, 9, 0, 11, 0, 0, 0};
		customerList [94] = new int[] {0, 0, 13, 15, 0, 11, 0, 10, 13, 0, 15, 0, 0};
		customerList [95] = new int[] {9, 0, 11, 0, 13, 9, 0, 15, 0, 13, 0, 0, 9, 0};
		customerList [96] = new int[] {11, 0, 0, 13, 0, 11, 15, 0, 13, 0, 0, 0, 0, 0, 13};
		customerList [97] = new int[] {0, 0, 13, 0, 0, 0, 13, 0, 15, 0, 9, 10, 13, 0, 0};
		customerList [98] = new int[] {0, 13, 0, 0, 0, 13, 0, 15, 0, 13, 11, 0, 0, 13, 10};
		customerList [99] = new int[] {13, 0, 15, 0, 13, 11, 13, 0, 0, 13, 10, 15, 9, 13};

		customerList [100] = new int[] {11, 0, 0, 0, 11, 10, 0, 0, 21, 0, 0, 15, 0, 0};
		customerList [101] = new int[] {0, 0, 11, 10, 0, 0, 9, 0, 11, 9, 0, 0, 0};
		customerList [102] = new int[] {0, 0, 10, 0, 0, 11, 15, 0, 0, 11, 0, 0, 0};
		customerList [103] = new int[] {11, 0, 0, 10, 0, 0, 11, 9, 0, 0, 0, 0, 0};
		customerList [104] = new int[] {0, 0, 11, 15, 0, 0, 0, 10, 0, 15, 0, 0};
		customerList [105] = new int[] {9, 0, 0, 0, 11, 9, 0, 0, 11, 0, 0, 9, 0};
		customerList [106] = new int[] {0, 0, 0, 11, 0, 15, 0, 11, 0, 0, 10, 0, 0, 11};
		customerList [107] = new int[] {0, 0, 11, 0, 0, 0, 11, 0, 15, 0, 9, 10, 11, 0, 0};
		customerList [108] = new int[] {0, 11, 0, 0, 0, 11, 0, 15, 0, 11, 0, 0, 0, 11, 10};
		customerList [109] = new int[] {11, 0, 0, 11, 0, 0, 11, 0, 0, 11, 10, 15, 9, 11};

		customerList [110] = new int[] {11, 0, 0, 0, 11, 10, 0, 0, 0, 0, 0, 15, 0, 0};
		customerList [111] = new int[] {0, 0, 11, 10, 0, 0, 9, 0, 11, 9, 0, 0, 0};
		customerList [112] = new int[] {0, 0, 10, 0, 0, 11, 15, 0, 0, 11, 0, 0, 0};
		customerList [113] = new int[] {11, 0, 0, 10, 0, 0, 11, 9, 0, 0, 0, 0, 0};
		customerList [114] = new int[] {0, 0, 11, 15, 0, 0, 0, 10, 0, 15, 0, 0};
		customerList [115] = new int[] {9, 0, 0, 0, 11, 9, 0, 0, 11, 0, 0, 9, 0};
		customerList [116] = new int[] {0, 0, 0, 11, 0, 15, 0, 11, 0, 0, 10, 0, 0, 11};
		customerList [117] = new int[] {0, 0, 11, 0, 0, 0, 11, 0, 15, 0, 9, 10, 11, 0, 0};
		customerList [118] = new int[] {0, 11, 0, 0, 0, 11, 0, 15, 0, 11, 0, 0, 0, 11, 10};
		customerList [119] = new int[] {11, 0, 0, 11, 0, 0, 11, 0, 0, 11, 10, 15, 9, 11};

		customerList [120] = new int[] {0, 0, 0, 15, 0, 0, 22, 0, 15, 0, 15, 0, 0};
		customerList [121] = new int[] {0, 0, 15, 0, 0, 0, 9, 0, 15, 9, 0, 0, 0};
		customerList [122] = new int[] {0, 0, 0, 0, 15, 15, 0, 0, 15, 0, 0, 0};
		customerList [123] = new int[] {15, 0, 0, 0, 0, 15, 9, 0, 0, 0, 9, 0, 0};
		customerList [124] = new int[] {11, 0, 15, 15, 0, 0, 9, 0, 0, 0, 15, 0, 15, 0, 0};
		customerList [125] = new int[] {9, 0, 0, 0, 15, 0, 0, 9, 15, 0, 0, 9, 0, 0};
		customerList [126] = new int[] {0, 0, 0, 15, 0, 0, 0, 15, 0, 0, 0, 0, 15};
		customerList [127] = new int[] {0, 0, 15, 0, 0, 9, 0, 15, 0, 15, 0, 9, 0, 15, 0, 0};
		customerList [128] = new int[] {0, 15, 0, 0, 0, 9, 15, 0, 15, 0, 15, 0, 10, 0, 15, 0};
		customerList [129] = new int[] {15, 0, 0, 0, 9, 0, 15, 0, 0, 15, 0, 15, 9, 9, 15, 0, 15};

		customerList [130] = new int[] {0, 0, 0, 15, 0, 0, 0, 0, 15, 0, 15, 0, 0};
		customerList [131] = new int[] {0, 0, 15, 0, 0, 0, 9, 0, 15, 9, 0, 0, 0};
		customerList [132] = new int[] {0, 0, 0, 0, 15, 15, 0, 0, 15, 0, 0, 0};
		customerList [133] = new int[] {15, 0, 0, 0, 0, 15, 9, 0, 0, 0, 9, 0, 0};
		customerList [134] = new int[] {11, 0, 15, 15, 0, 0, 9, 0, 0, 0, 15, 0, 15, 0, 0};
		customerList [135] = new int[] {9, 0, 0, 0, 15, 0, 0, 9, 15, 0, 0, 9, 0, 0};
		customerList [136] = new int[] {0, 0, 0, 15, 0, 0, 0, 15, 0, 0, 0, 0, 15};
		customerList [137] = new int[] {0, 0, 15, 0, 0, 9, 0, 15, 0, 15, 0, 9, 0, 15, 0, 0};
		customerList [138] = new int[] {0, 15, 0, 0, 0, 9, 15, 0, 15, 0, 15, 0, 10, 0, 15, 0};
		customerList [139] = new int[] {15, 0, 0, 0, 9, 0, 15, 0, 0, 15, 0, 15, 9, 9, 15, 0, 15};


		// Indexed by customer code to name a prefab under Resources/Customers. Codes from 16 up
		// are celebrity codes. Entry 23 is loaded for the escorts of code 22, entries 12 and 24
		// are used by the closing override, and the code 13 branch loads "Bodyguard" by its
		// literal name.
		customerNames = new string[25] {"Woman", "Girl", "Boy", "Grampa", "Granma", 
			"Man", "Boy", "Man", "Girl", "Yakuza", "Monk", "Sumo", "Ghost", "Idol", "Bodyguard", "Tourist",
			"1Ramsey", "2Emma", "3Cage", "4KimJongUn", "5Leo", "6Freddie", "7Kim", "7Cameramen", "8MJ"};
	}

	private void SetupCustomerSeats()
	{
		// The seat count comes from the current chapter, so the seat row is built once per scene
		// at Start.
		var maxCustomer = maxCustomersOnScreen [LevelData.Instance.chapter];
		customerSeats = new GameObject[maxCustomer];
		GameObject customerSeatsCopy;

		var left = -400.0f;
		var right = 400.0f;
		var vertical = 135.0f;
		var depth = 65.0f;
		Vector3 spawnPosition;

		// Splits the 800-unit span into max+1 gaps so the seats sit inside both edges. For
		// example, 3 seats give an interval of 200 and x positions of -200, 0 and 200.
		float xInterval = (right - left) / (maxCustomer + 1);
		Debug.Log(xInterval);
		// One seat prefab is loaded and reused for every seat.
		var prefab = Resources.Load("Customers/Customer") as GameObject;
		for (int i=0; i<maxCustomer; i++)
		{
			spawnPosition = new Vector3(left + (xInterval * (i+1)), vertical, depth);
			customerSeatsCopy = Instantiate(prefab, spawnPosition, this.gameObject.transform.rotation) as GameObject;
			// Parenting to the spawner keeps the seats grouped under this object's transform.
			customerSeatsCopy.transform.parent = this.gameObject.transform;
			// seatNumber is 1-based, while the array slot below is 0-based.
			customerSeatsCopy.GetComponent<CustomerSeat> ().seatNumber = i+1;
			customerSeats[i] = customerSeatsCopy;
		}

	}

	/// <summary>
	/// seatNumber is 1-based. The seat returns to the free list only when both its bowl count and
	/// its customer count have reached zero.
	/// </summary>
	private void OnRemoveBowl(int seatNumber)
	{
		customerSeats [seatNumber - 1].GetComponent<CustomerSeat> ().bowlInSeat--;

		if (customerSeats [seatNumber - 1].GetComponent<CustomerSeat> ().bowlInSeat == 0 && 
			customerSeats [seatNumber - 1].GetComponent<CustomerSeat> ().customerInSeat == 0) {
			FreeSeat (seatNumber);

		}
	}
		

	private void OnRemoveCustomer(int seatNumber)
	{
		// Every removal counts as served, whatever state the bowl is in.
		customerSeats [seatNumber - 1].GetComponent<CustomerSeat> ().customerInSeat--;
		OnVoiceRemove ();
		GameData.Instance.servedCustomerCounter++;

		if (customerSeats [seatNumber - 1].GetComponent<CustomerSeat> ().bowlInSeat == 0 && 
			customerSeats [seatNumber - 1].GetComponent<CustomerSeat> ().customerInSeat == 0)
		{
			FreeSeat (seatNumber);
		}


		// At closing, the seat is freed even while a bowl is still counted. If the check above
		// already freed it, FreeSeat's Contains guard makes this second call do nothing.
		if(LevelController.Instance.isClosing) {
			FreeSeat (seatNumber);
		}
	}

	private void FreeSeat(int freeSeat)
	{
			// During the tutorial the free list and the empty flag are left untouched.
			if(!LevelController.Instance.isTutorial) {
			// Guards against listing a seat twice. Because the empty-flag update is nested inside
			// this guard, it runs only when a seat actually changes state.
			if (!emptySeatList.Contains (freeSeat - 1)) {
			Debug.Log ("Freeing seat " + freeSeat.ToString ());
			emptySeatList.Add (freeSeat - 1);
			emptySeatList.Shuffle ();

		// Resetting lastCustomerSpawn before resuming makes the next customer wait a full
		// spawnRate after the seat frees. While closing, the spawner stays paused.
		if (spawnCoroutine.IsPaused && !LevelController.Instance.isClosing) {
			lastCustomerSpawn = Time.time;
			spawnCoroutine.Resume ();
        }
            
        // A free count at or above the seat count means every seat is empty.
        if (emptySeatList.Count >= maxCustomersOnScreen [LevelData.Instance.chapter]) {
                    Debug.Log("[CustomerSpawner] restaurantIsEmpty = true");
					LevelController.Instance.restaurantIsEmpty = true;
				} else {
                    Debug.Log("[CustomerSpawner] restaurantIsEmpty = false");
					LevelController.Instance.restaurantIsEmpty = false;
				}
			}
			}
	}

	private void OnStartSpawn()
	{
		// Backdates the last spawn by the old rate plus one second. For example, an old rate of
		// 1.4 and a new rate of 1.8 make the first check see 2.4 > 1.8, so it spawns on its first
		// pass.
		lastCustomerSpawn = Time.time - spawnRate - 1;
		spawnRate = GetSpawnRate();
		spawnCoroutine = this.StartSafeCoroutine(StartCustomerSpawnTimer());
	}

    /// <summary>
    /// Places a single scripted customer for the tutorial. It does not touch emptySeatList or the
    /// seat counts, and it sets the tutorial flag on the customer.
    /// </summary>
    private void OnSpawnTutorialCustomer()
	{
		AudioController.Play("customer_in");

		var scale = customerScale[LevelData.Instance.chapter];
		var code = 1;
		var prefabName = customerNames[code];
		var prefab = Resources.Load("Customers/" + prefabName) as GameObject;
        string customerGender = "F";

		// Index 1 is the second seat, whose seatNumber is 2. Every chapter has at least 3 seats,
		// so this index exists.
		var tutorialSeat = 1;
		// Uses the seat's x and y at depth 400, the same depth every spawn in this class uses.
		var spawnPosition = new Vector3(customerSeats [tutorialSeat].transform.position.x, customerSeats [tutorialSeat].transform.position.y, 400.0f);
		var spawnCustomer = Instantiate(prefab, spawnPosition , customerSeats[tutorialSeat].transform.rotation) as GameObject;
		spawnCustomer.transform.localScale = new Vector3(scale, scale, 1.0f);
		spawnCustomer.GetComponent<CustomerController>().customerCode = code;
        spawnCustomer.GetComponent<CustomerController>().customerGender = customerGender;
        spawnCustomer.GetComponent<CustomerController>().theSeat = customerSeats[tutorialSeat];
		// The sprite starts with alpha 0, fully transparent.
		spawnCustomer.GetComponent<tk2dSprite>().color = new Color(1,1,1,0);
		spawnCustomer.GetComponent<CustomerController>().seatNumber = tutorialSeat + 1;
		spawnCustomer.GetComponent<CustomerController>().isTutorial = true;
    }

	/// <summary>
	/// Picks a code, resolves its prefab and gender, then claims seats to fit it: two adjacent
	/// seats for codes 11 and 19, three consecutive seats for 13 and 22, and one seat otherwise.
	/// Finally it advances or wraps the schedule and pauses the spawner if the next entry cannot
	/// fit.
	/// </summary>
	private void onSpawnCustomer()
    {
		var scale = customerScale[LevelData.Instance.chapter];
		int code = 100;
		int partnerSeat = 100;
		code = customerList [levelIndex] [customerOrder];
		// Falls back to a random code when the schedule slot is 0, or when it is a celebrity slot
		// and a celebrity has already come.
		if(code == 0 || ((code >= 16) && celebrityHasArrived))
		{
			// The int Random.Range gives an ordinary code from 0 to 5.
			code = Random.Range (0, 6);
			if (Random.Range (0, 5) == 1)
			{
				List<int> possibleSpawn = new List<int>();

				if(possibleSpawn.Count != 0)
				{
					possibleSpawn.Shuffle ();
					code = possibleSpawn [0];
					if (code == 6) {
						marioHasArrived = true;
					} else if (code == 7) {
						johnHasArrived = true;
					} else if (code == 8) {
						sisHasArrived = true;
					}
				}
			}

			// For example, with CelebrityCustomerChance 7, the seventh call or any later one
			// (SpawnedCustomer at 6 or more) turns a fallback slot into the chapter's celebrity,
			// provided that chapter's artist was purchased. Chapter 2 gives code 18.
			if (SpawnedCustomer >= CelebrityCustomerChance - 1 && !celebrityHasArrived && GameData.Instance.PurchasedArtists[LevelData.Instance.chapter])
			{
				celebrityHasArrived = true;
				code = LevelData.Instance.chapter + 16;
			}
		}

		SpawnedCustomer += 1;

		// Also covers celebrity codes taken straight from the schedule, so the fallback rule above
		// treats any later celebrity slot as random.
		if (code >= 16) {
			celebrityHasArrived = true;
		}

			// Counts occupied seats, not customers, so a two-seat customer counts as 2.
			int customersInScreen = maxCustomersOnScreen[LevelData.Instance.chapter] -  emptySeatList.Count;

			// Replaces the code when exactly one seat is occupied during closing in chapters above
			// 3. Random.Range(0,5) returns 3 or 4 two times in five and gives code 24; otherwise
			// code 12.
			if (LevelController.Instance.isClosing && !LevelData.Instance.isCompetition && customersInScreen == 1 && LevelData.Instance.chapter > 3) {
				if (Random.Range (0, 5) >= 3) {
					code = 24;
				} else {
					code = 12;
				}
			}
		
		var prefabName = customerNames[code];
		// Chapter-specific prefab swaps. In chapter 5, codes 1 and 2 load the name with "SG"
		// appended and code 11 loads "Chong"; in chapter 6, code 9 loads "Hobo".
		if (LevelData.Instance.chapter == 5) {
			if(code == 1 || code == 2){
				prefabName = prefabName + "SG";
			}
			else if(code == 11){
				prefabName = "Chong";
			}
		}
		if(LevelData.Instance.chapter == 6 && code== 9){
			prefabName = "Hobo";
		}
		var prefab = Resources.Load("Customers/" + prefabName) as GameObject;
    
		// Each code from 0 to 24 maps to "F" or "M". The default branch leaves the string empty.
		string customerGender = string.Empty;
		switch (code) {
		case 0:
			customerGender = "F";		
			break;
		case 1:
			customerGender = "F";		
			break;
		case 2:
			customerGender = "M";		
			break;
		case 3:
			customerGender = "M";		
			break;
		case 4:
			customerGender = "F";		
			break;		
		case 5:
			customerGender = "M";		
			break;	
		case 6:
			customerGender = "M";		
			break;	
		case 7:
			customerGender = "M";		
			break;
		case 8:
			customerGender = "F";		
			break;
		case 9:
			customerGender = "M";		
			break;
		case 10:
			customerGender = "M";		
			break;
		case 11:
			customerGender = "F";		
			break;
		case 12:
			customerGender = "F";		
			break;
		case 13:
			customerGender = "F";		
			break;
		case 14:
			customerGender = "M";		
			break;
		case 15:
			customerGender = "M";		
			break;
		case 16:
			customerGender = "M";		
			break;
		case 17:
			customerGender = "F";		
			break;
		case 18:
			customerGender = "M";		
			break;
		case 19:
			customerGender = "M";		
			break;
		case 20:
			customerGender = "M";		
			break;
		case 21:
			customerGender = "M";		
			break;
		case 22:
			customerGender = "F";		
			break;
		case 23:
			customerGender = "M";		
			break;
		case 24:
			customerGender = "M";		
			break;
		default:
			break;
		}

		// are there free seats available?
		if (emptySeatList.Count != 0) {
			// The list is shuffled, so element 0 is a random free seat. Multi-seat branches below
			// may replace it.
			int freeSeat = emptySeatList [0];
			if (code == 11) {
				// A code 11 customer takes two adjacent seats. The right-hand neighbour is
				// preferred over the left. partnerSeat keeps the value 100 as a "no partner seat"
				// marker.
				for (int i = 0; i < emptySeatList.Count; i++) {
					// The conditions do not depend on i, so the first pass settles the partner.
					// For example, with free seats {2, 4, 3} and freeSeat 2, seat 3 is on the list
					// and becomes the partner.
					if (partnerSeat == 100 && emptySeatList.Contains (freeSeat + 1)) {
						partnerSeat = freeSeat + 1;
					} else if (partnerSeat == 100 && emptySeatList.Contains (freeSeat - 1)) {
						partnerSeat = freeSeat - 1;
					}
				}
				// With no free neighbour nothing spawns, and customerOrder stays put, so the same
				// entry is tried again after the next interval.
				if (partnerSeat < 100) {
					// add a second customer
					AudioController.Play ("customer_in");
                    OnVoiceWelcome();
					LevelController.Instance.restaurantIsEmpty = false;

					UnityEngine.Debug.Log ("seat number " + freeSeat);
					UnityEngine.Debug.Log ("second seat" + partnerSeat);
					// Centres the customer between the two seats. For example, seats at x 0 and
					// 200 give a spawn x of 100.
					var spawnPosition = new Vector3 ((customerSeats [freeSeat].transform.position.x + customerSeats [partnerSeat].transform.position.x) / 2, customerSeats [freeSeat].transform.position.y, 400.0f);
					GameObject sumo = Instantiate (prefab, spawnPosition, customerSeats [freeSeat].transform.rotation) as GameObject;
					sumo.transform.localScale = new Vector3 (scale, scale, 1.0f);
					sumo.GetComponent<CustomerController> ().customerCode = code;
					sumo.GetComponent<CustomerController> ().customerGender = customerGender;
					sumo.GetComponent<CustomerController> ().theSeat = customerSeats [freeSeat];
					sumo.GetComponent<CustomerController> ().extraSumoSeat = customerSeats [partnerSeat];
					sumo.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
					sumo.GetComponent<CustomerController> ().seatNumber = freeSeat + 1;
					sumo.GetComponent<CustomerController> ().secondSeat = partnerSeat + 1;

					// Both seats are marked occupied so that each can be freed through its own
					// removal events.
					customerSeats [freeSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;
					customerSeats [partnerSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;

					emptySeatList.Remove (freeSeat);
					emptySeatList.Remove (partnerSeat);
					customerOrder++;
				}

                } else if (code == 19) {
				// Uses the same adjacent-pair search as code 11, preferring the right neighbour.
				for (int i = 0; i < emptySeatList.Count; i++) {
					if (partnerSeat == 100 && emptySeatList.Contains (freeSeat + 1)) {
						partnerSeat = freeSeat + 1;
					} else if (partnerSeat == 100 && emptySeatList.Contains (freeSeat - 1)) {
						partnerSeat = freeSeat - 1;
					}
				}
				if (partnerSeat < 100) {
					// add a second customer
					AudioController.Play ("customer_in");
                    OnVoiceWelcome();
					LevelController.Instance.restaurantIsEmpty = false;

					UnityEngine.Debug.Log ("seat number " + freeSeat);
					UnityEngine.Debug.Log ("second seat" + partnerSeat);
					var spawnPosition = new Vector3 ((customerSeats [freeSeat].transform.position.x + customerSeats [partnerSeat].transform.position.x) / 2, customerSeats [freeSeat].transform.position.y, 400.0f);
					GameObject YakuzaBoss = Instantiate (prefab, spawnPosition, customerSeats [freeSeat].transform.rotation) as GameObject;
					YakuzaBoss.transform.localScale = new Vector3 (scale, scale, 1.0f);
					YakuzaBoss.GetComponent<CustomerController> ().customerCode = code;
					YakuzaBoss.GetComponent<CustomerController> ().customerGender = customerGender;
					YakuzaBoss.GetComponent<CustomerController> ().theSeat = customerSeats [freeSeat];
					YakuzaBoss.GetComponent<CustomerController> ().extraSumoSeat = customerSeats [partnerSeat];
					YakuzaBoss.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
					YakuzaBoss.GetComponent<CustomerController> ().seatNumber = freeSeat + 1;
					YakuzaBoss.GetComponent<CustomerController> ().secondSeat = partnerSeat + 1;

					customerSeats [freeSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;
					customerSeats [partnerSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;

					emptySeatList.Remove (freeSeat);
					emptySeatList.Remove (partnerSeat);
					customerOrder++;
				}


                } else if (code == 13) {
				// Looks for a free middle seat i with both neighbours free. Index -1 is never on
				// the list, so i=0 cannot match; with 6 seats the middle seat can be 1 to 4.
				int towardLeft = 100;
				for (int i = 0; i < 7; i++) {
					if (emptySeatList.Contains (i) && emptySeatList.Contains (i + 1) && emptySeatList.Contains (i - 1) && partnerSeat == 100 && towardLeft == 100) {
						freeSeat = i;
						partnerSeat = freeSeat + 1;
						towardLeft = freeSeat - 1;
						break;
					}
					// Reached only when no group of three free seats was found. The spawner pauses
					// until FreeSeat resumes it.
					if (i == 6 && spawnCoroutine.IsRunning) {
						spawnCoroutine.Pause ();
					}
				}
				// If no group was found, nothing spawns and customerOrder is unchanged, so the
				// entry is retried.
				if ((partnerSeat < 100) && (towardLeft < 100)) {
					// add the idol and her bodyguards
					AudioController.Play ("customer_in");
                    OnVoiceWelcome();
					LevelController.Instance.restaurantIsEmpty = false;


					var mainSpawnLocation = new Vector3 (customerSeats [freeSeat].transform.position.x, customerSeats [freeSeat].transform.position.y, 400.0f);
					GameObject spawnMainCustomer = Instantiate (prefab, mainSpawnLocation, customerSeats [freeSeat].transform.rotation) as GameObject;
					spawnMainCustomer.transform.localScale = new Vector3 (scale, scale, 1.0f);
					spawnMainCustomer.GetComponent<CustomerController> ().customerCode = code;
					spawnMainCustomer.GetComponent<CustomerController> ().customerGender = customerGender;
					spawnMainCustomer.GetComponent<CustomerController> ().theSeat = customerSeats [freeSeat];
					spawnMainCustomer.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
					spawnMainCustomer.GetComponent<CustomerController> ().seatNumber = freeSeat + 1;
					customerSeats [freeSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;

					emptySeatList.Remove (freeSeat);
					// The whole group of three advances the schedule by a single step.
					customerOrder++;

					//Spawn bodyguards
					code = 14;
					prefab = Resources.Load("Customers/Bodyguard") as GameObject;

					// The first escort takes the right-hand seat, partnerSeat.
					mainSpawnLocation = new Vector3 (customerSeats [partnerSeat].transform.position.x, customerSeats [partnerSeat].transform.position.y, 400.0f);
					GameObject bodyguard1 = Instantiate (prefab, mainSpawnLocation, customerSeats [partnerSeat].transform.rotation) as GameObject;
					bodyguard1.transform.localScale = new Vector3 (scale, scale, 1.0f);
					bodyguard1.GetComponent<CustomerController> ().customerCode = code;
					bodyguard1.GetComponent<CustomerController> ().customerGender = customerGender;
					bodyguard1.GetComponent<CustomerController> ().theSeat = customerSeats [partnerSeat];
					bodyguard1.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
					bodyguard1.GetComponent<CustomerController> ().seatNumber = partnerSeat + 1;

					// The second escort takes the left-hand seat, towardLeft.
					mainSpawnLocation = new Vector3 (customerSeats [towardLeft].transform.position.x, customerSeats [towardLeft].transform.position.y, 400.0f);
					GameObject bodyguard2 = Instantiate (prefab, mainSpawnLocation, customerSeats [towardLeft].transform.rotation) as GameObject;
					bodyguard2.transform.localScale = new Vector3 (scale, scale, 1.0f);
					bodyguard2.GetComponent<CustomerController> ().customerCode = code;
					bodyguard2.GetComponent<CustomerController> ().customerGender = customerGender;
					bodyguard2.GetComponent<CustomerController> ().theSeat = customerSeats [towardLeft];
					bodyguard2.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
					bodyguard2.GetComponent<CustomerController> ().seatNumber = towardLeft + 1;

					customerSeats [partnerSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;
					customerSeats [towardLeft].GetComponent<CustomerSeat> ().customerInSeat = 1;

					emptySeatList.Remove (partnerSeat);
					emptySeatList.Remove (towardLeft);

					// Links the main customer and both escorts to each other through their
					// components.
					spawnMainCustomer.GetComponent<Idol> ().bodyguard1 = bodyguard1;
					spawnMainCustomer.GetComponent<Idol> ().bodyguard2 = bodyguard2;
					bodyguard1.GetComponent<Bodyguard> ().idol = spawnMainCustomer;
					bodyguard2.GetComponent<Bodyguard> ().idol = spawnMainCustomer;

				}

                }
                else if (code == 22)
                {
                    // Uses the same three-seat search as code 13, pausing the spawner when no
                    // group is found.
                    int towardLeft = 100;
                    for (int i = 0; i < 7; i++)
                    {
                        if (emptySeatList.Contains(i) && emptySeatList.Contains(i + 1) && emptySeatList.Contains(i - 1) && partnerSeat == 100 && towardLeft == 100)
                        {
                            freeSeat = i;
                            partnerSeat = freeSeat + 1;
                            towardLeft = freeSeat - 1;
                            break;
                        }
                        if (i == 6 && spawnCoroutine.IsRunning)
                        {
                            spawnCoroutine.Pause();
                        }
                    }
                    if ((partnerSeat < 100) && (towardLeft < 100))
                    {
                        // add the celebrity and her cameramen
                        AudioController.Play("customer_in");
                        OnVoiceWelcome();
                        LevelController.Instance.restaurantIsEmpty = false;


                        var mainSpawnLocation = new Vector3(customerSeats[freeSeat].transform.position.x, customerSeats[freeSeat].transform.position.y, 400.0f);
                        GameObject spawnMainCustomer = Instantiate(prefab, mainSpawnLocation, customerSeats[freeSeat].transform.rotation) as GameObject;
                        spawnMainCustomer.transform.localScale = new Vector3(scale, scale, 1.0f);
                        spawnMainCustomer.GetComponent<CustomerController>().customerCode = code;
                        spawnMainCustomer.GetComponent<CustomerController>().customerGender = customerGender;
                        spawnMainCustomer.GetComponent<CustomerController>().theSeat = customerSeats[freeSeat];
                        spawnMainCustomer.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                        spawnMainCustomer.GetComponent<CustomerController>().seatNumber = freeSeat + 1;
                        customerSeats[freeSeat].GetComponent<CustomerSeat>().customerInSeat = 1;

                        emptySeatList.Remove(freeSeat);
                        customerOrder++;

                        //Spawn cameramen
                        code = 23;
                        // The escorts for code 22 use the prefab at customerNames[23] and spawn
                        // with code 23.
                        prefab = Resources.Load("Customers/" + customerNames[23]) as GameObject;

                        mainSpawnLocation = new Vector3(customerSeats[partnerSeat].transform.position.x, customerSeats[partnerSeat].transform.position.y, 400.0f);
                        GameObject bodyguard1 = Instantiate(prefab, mainSpawnLocation, customerSeats[partnerSeat].transform.rotation) as GameObject;
                        bodyguard1.transform.localScale = new Vector3(scale, scale, 1.0f);
                        bodyguard1.GetComponent<CustomerController>().customerCode = code;
                        bodyguard1.GetComponent<CustomerController>().customerGender = customerGender;
                        bodyguard1.GetComponent<CustomerController>().theSeat = customerSeats[partnerSeat];
                        bodyguard1.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                        bodyguard1.GetComponent<CustomerController>().seatNumber = partnerSeat + 1;

                        mainSpawnLocation = new Vector3(customerSeats[towardLeft].transform.position.x, customerSeats[towardLeft].transform.position.y, 400.0f);
                        GameObject bodyguard2 = Instantiate(prefab, mainSpawnLocation, customerSeats[towardLeft].transform.rotation) as GameObject;
                        bodyguard2.transform.localScale = new Vector3(scale, scale, 1.0f);
                        bodyguard2.GetComponent<CustomerController>().customerCode = code;
                        bodyguard2.GetComponent<CustomerController>().customerGender = customerGender;
                        bodyguard2.GetComponent<CustomerController>().theSeat = customerSeats[towardLeft];
                        bodyguard2.GetComponent<tk2dSprite>().color = new Color(1, 1, 1, 0);
                        bodyguard2.GetComponent<CustomerController>().seatNumber = towardLeft + 1;

                        customerSeats[partnerSeat].GetComponent<CustomerSeat>().customerInSeat = 1;
                        customerSeats[towardLeft].GetComponent<CustomerSeat>().customerInSeat = 1;

                        emptySeatList.Remove(partnerSeat);
                        emptySeatList.Remove(towardLeft);

                        // Cross-links the main customer and both escorts, as the code 13 branch
                        // does with its own component types.
                        spawnMainCustomer.GetComponent<Kardashian>().cameraman1 = bodyguard1;
                        spawnMainCustomer.GetComponent<Kardashian>().cameraman2 = bodyguard2;
                        bodyguard1.GetComponent<Cameraman>().idol = spawnMainCustomer;
                        bodyguard2.GetComponent<Cameraman>().idol = spawnMainCustomer;

                    }
                }
                else {
				// The single-seat path. It is used for every code other than 11, 13, 19 and 22,
				// including the closing override codes.
				AudioController.Play("customer_in");
                OnVoiceWelcome();
                LevelController.Instance.restaurantIsEmpty = false;
				var spawnPosition = new Vector3 (customerSeats [freeSeat].transform.position.x, customerSeats [freeSeat].transform.position.y, 400.0f);
				GameObject spawnCustomer = Instantiate (prefab, spawnPosition, customerSeats [freeSeat].transform.rotation) as GameObject;
				spawnCustomer.transform.localScale = new Vector3 (scale, scale, 1.0f);
				spawnCustomer.GetComponent<CustomerController> ().customerCode = code;
				spawnCustomer.GetComponent<CustomerController> ().customerGender = customerGender;
				spawnCustomer.GetComponent<CustomerController> ().theSeat = customerSeats [freeSeat];
				spawnCustomer.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, 0);
				spawnCustomer.GetComponent<CustomerController> ().seatNumber = freeSeat + 1;
				if (code == 12 || code == 24) {
					customerSeats [freeSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;
				} else if (code == 10 || code == 16) {
					customerSeats [freeSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;
				} else {
					customerSeats [freeSeat].GetComponent<CustomerSeat> ().customerInSeat = 1;
				}

				emptySeatList.Remove (freeSeat);
				customerOrder++;

			}
			// A new interval is drawn only when a seat was free, even if the multi-seat branch
			// placed nothing.
			spawnRate = GetSpawnRate ();

		}

		// Wraps once the last entry has spawned, so the schedule starts again at entry 0.
		if (customerOrder == customerList [levelIndex].Length) {
			customerOrder = 0;
		}

		// Looks ahead at the next entry after customerOrder moved: it pauses when no seat is left,
		// when codes 11 or 19 have only one seat, or when codes 13 or 22 have fewer than three.
		// FreeSeat later resumes the spawner.
		if (emptySeatList.Count == 0 || ((emptySeatList.Count == 1) && customerList [LevelData.Instance.levelIndex] [customerOrder] == 11) || ((emptySeatList.Count == 1) && customerList [LevelData.Instance.levelIndex] [customerOrder] == 19)
			|| ((emptySeatList.Count < 3) && customerList[LevelData.Instance.levelIndex][customerOrder] == 13) || (emptySeatList.Count < 3) && customerList [LevelData.Instance.levelIndex] [customerOrder] == 22) {
			if (spawnCoroutine.IsRunning) {
				spawnCoroutine.Pause ();
			}
        }
	}

	/// <summary>
	/// Polls every 0.5 seconds, so the actual gap is spawnRate rounded up to the next check.
	/// </summary>
	private IEnumerator StartCustomerSpawnTimer()
	{
        spawnTimerIsRunning = true;
		while (spawnTimerIsRunning)
		{
			// For example, with spawnRate 1.3 the checks at 0.5 s and 1.0 s fail, and the check at
			// 1.5 s spawns.
			if (Time.time - lastCustomerSpawn > spawnRate)
			{
				onSpawnCustomer();
				// Reset even when onSpawnCustomer placed nobody, so a failed attempt also waits a
				// full interval.
				lastCustomerSpawn = Time.time;
			}

            // Stops the loop once the level timer is at or under one second.
            if (LevelController.Instance.gameTimeInSecond <= 1.0f) 
            {
                spawnTimerIsRunning = false;
            }

			yield return new WaitForSeconds(0.5f);
		}
	}
		
	/// <summary>
	/// Returns the next interval in seconds. A power-up value shortens it, and a result of zero or
	/// less makes every half-second check spawn.
	/// </summary>
	private float GetSpawnRate()
	{
		if (GameData.Instance.chapter == 0 && LevelData.Instance.level == 0) {
			// The int Random.Range(2, 3) returns 2, so the first level of chapter 0 uses 2 seconds
			// minus the power-up.
			return Random.Range (2, 3) - LevelController.Instance.powerupRespawn;
		}

		if (LevelController.Instance.powerupRespawn > 0) {
			// For example, a roll of 1.6 with powerupRespawn 0.5 gives 1.1 seconds.
			return Random.Range (minSpawnRate, maxSpawnRate) - LevelController.Instance.powerupRespawn;
		} else {
			return Random.Range (minSpawnRate, maxSpawnRate);
		}

	}

	private void OnClosingTime()
	{		
		// Stops regular spawning. FreeSeat will not resume it while isClosing is set.
		if (spawnCoroutine.IsRunning) {
			spawnCoroutine.Pause ();
		}
        
			
		int customersInScreen = maxCustomersOnScreen[LevelData.Instance.chapter] -  emptySeatList.Count;
		// With exactly one seat occupied in chapters above 1, one more customer is spawned at
		// once. If isClosing is already set, onSpawnCustomer's override turns this into code 12 or
		// 24 in chapters above 3 outside competitions.
		if (customersInScreen == 1 && LevelData.Instance.chapter > 1) {
			onSpawnCustomer ();
		}
	}

    private void OnVoiceWelcome()
    {
        // The int Random.Range gives 1 to 3, so the welcome line plays one time in three.
        int chance = Random.Range(1, 4);

        if (chance == 2)
        {
            Debug.Log("[CustomerSpawner] BINGO OnVoiceWelcome");
            // The clip name joins charGender, "_welcome_" and a variant from 1 to 3, and the clip
            // plays half a second later.
            StartCoroutine(DelayTime(0.5f, GameData.Instance.charGender + "_welcome_" + Random.Range (1, 4).ToString ()));
				
				
        }
    }

    private void OnVoiceRemove()
    {
        int chance = Random.Range(1, 4);
        // No leaving line plays in the tutorial; the served counter is still incremented by the
        // caller.
        if (!LevelController.Instance.isTutorial)
        {
            if (chance == 2)
            {
                Debug.Log("[CustomerSpawner] BINGO OnVoiceRemove");
            StartCoroutine(DelayTime(0.5f, GameData.Instance.charGender + "_leaving_" + Random.Range (1, 4).ToString ()));
          
			}
        }
    }


    /// <summary>
    /// Waits the given number of seconds, then plays the named clip through AudioController.
    /// </summary>
    private IEnumerator DelayTime(float time, string voice)
    {
        yield return new WaitForSeconds(time);        
        AudioController.Play (voice);
    }
	

}
