/*
 * Runs the train shop scene. Awake loads save data and requests five sheets from LANRIDORCloud.
 * Each callback stores its table, falling back to saved copies for four of them, sets its isLoaded
 * flag and calls CheckLoad. Once all flags are set, Init merges the rows into the items, spawns
 * one TrainInShop per item along shared train lines and selects the saved item. Browsing steps
 * currentItemIndex around the items, moves the camera, refreshes the parameter and carriage
 * widgets and saves; buying spends GameManager money.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class ShopManager : MonoBehaviour {

	public int countParametrs;

	public List<ShopTrainObj> items;
	public List<ShopParamItem> parametrs;
	public List<ShopCapacityTrain> capacityTrain;
	public List<TrainInShop> trains;
	public List<TrainLine> trainLines;

	private SceneManager sceneManager = new SceneManager();
	private static ShopManager _instance;

	/// <summary>
	/// Static, so both keep their values across scene loads; Load restores currentItemIndex from
	/// PlayerPrefs, while currentSelectItemIndex changes only when an owned item is shown or
	/// bought.
	/// </summary>
	public static int currentItemIndex;
	public static int currentSelectItemIndex;

	private GameObject parent;
	public ShopCamera mainCamera;

	public ShopItemStats[] loadStats;
	public ParametrsStats[] paramStats;
	public ParamValues[] paramValues;
	public CapacityValues[] capacityStats;
	public Sign[] sign;
	int[][] signTrueForm;
	/// <summary>
	/// One flag per sheet callback: 0 train stats, 1 parameter stats, 2 signs, 3 parameter values,
	/// 4 carriage stats, so at least five entries are needed.
	/// </summary>
	public bool[] isLoaded;
	public Saver saver;

	[SerializeField]
	string cloudId = string.Empty;
	[SerializeField]
	string cloudListName = string.Empty;
	[SerializeField]
	string cloudListNameParam = string.Empty;
	[SerializeField]
	string cloudListNameCarriedge = string.Empty;
	[SerializeField]
	string cloudListNameSign = string.Empty;
	[SerializeField]
	string cloudListNameParamValues = string.Empty;

	public static ShopManager Instance {
		get {
			if (_instance == null) {
				_instance = FindObjectOfType<ShopManager>();
			}
			return _instance;
		}
	}

	public void Awake () {
		// Save data must be loaded before the fetches because the fallbacks read campainSaver[0]
		// from it.
		SaveManager.Instance.LoadData ();
		LoadFromGD ();
	}

	void Start () {
		Time.timeScale = 1;
		AudioManager.Instance.PlayMusic (0);
		CanvasManagerShop.Instance.UpdateXP ();
		CanvasManagerShop.Instance.UpdateScore ();
	}
	public void LoadFromGD () {
		LANRIDORCloud.Init ();
		// The same book is fetched once per callback and each callback reads its own sheet; they
		// may finish in any order.
		LANRIDORCloud.FetchBook (cloudId, DataLoadTrainStats);
		LANRIDORCloud.FetchBook (cloudId, DataLoadParamStats);
		LANRIDORCloud.FetchBook (cloudId, DataLoadSignStats);
		LANRIDORCloud.FetchBook (cloudId, DataLoadParamValues);
		LANRIDORCloud.FetchBook (cloudId, DataLoadCarriedgeStats);
	}

	public bool CheckLoadFromGD () {
		bool check = true;
		int countLoad = 0;
		// check stays true only if every flag is set; countLoad drives the loading bar, e.g. three
		// of five sheets done gives 3.
		for (int i = 0; i < isLoaded.Length; i++) {
			check &= isLoaded[i];
			if (isLoaded[i])
				countLoad++;
		}
		CanvasManagerShop.Instance.UpdateBar (countLoad);
		return check;
	}

	public void CheckLoad () {
		if (CheckLoadFromGD ()) {
			CanvasManagerShop.Instance.LoadingPrev.SetActive (false);
			CanvasManagerShop.Instance.mainMenu.SetActive (true);
			// Every callback calls CheckLoad, so Init runs from whichever callback sets the last
			// flag.
			Init ();
		}
	}

	/// <summary>
	/// Returns a jagged copy of sign, each row holding signA to signE in that order.
	/// </summary>
	public int[][] SetSign () {
		int[][] sign2 = new int[sign.Length][];
		for (int i = 0; i < sign2.Length; i++) {
			sign2[i] = new int[5];
			sign2[i][0] = sign[i].signA;
			sign2[i][1] = sign[i].signB;
			sign2[i][2] = sign[i].signC;
			sign2[i][3] = sign[i].signD;
			sign2[i][4] = sign[i].signE;
		}
		return sign2;
	}

	public void DataLoadTrainStats (string id, bool success) {
		if (success) {
			loadStats = LANRIDORCloud.ReadSheet<ShopItemStats> (cloudId, cloudListName);
			Debug.Log ("<b><color=blue>Таблица  загружена</color></b>");
		}
		// An empty or failed read falls back to the table saved in the first campainSaver entry.
		if (loadStats == null || loadStats.Length < 1) {
			loadStats = SaveManager.Instance.saveData.campainSaver[0].loadStats;
		}
		// The flag is set whether or not the fetch succeeded, so loading finishes with either
		// cloud or saved data.
		isLoaded[0] = true;
		CheckLoad ();
	}
	public void DataLoadCarriedgeStats (string id, bool success) {
		if (success) {
			capacityStats = LANRIDORCloud.ReadSheet<CapacityValues> (cloudId, cloudListNameCarriedge);
			Debug.Log ("<b><color=blue>Таблица  загружена</color></b>");
		}
		if (capacityStats == null || capacityStats.Length < 1) {
			capacityStats = SaveManager.Instance.saveData.campainSaver[0].capacityStats;
			Debug.Log ("<b><color=blue>Таблица " + cloudListName + "не  загружена</color></b>");
		}
		isLoaded[4] = true;
		CheckLoad ();
	}

	public void DataLoadParamStats (string id, bool success) {
		if (success) {
			paramStats = LANRIDORCloud.ReadSheet<ParametrsStats> (cloudId, cloudListNameParam);
			Debug.Log ("<b><color=blue>Таблица  загружена</color></b>");
		}
		if (paramStats == null || paramStats.Length < 1) {
			paramStats = SaveManager.Instance.saveData.campainSaver[0].paramStats;
			Debug.Log ("<b><color=blue>Таблица " + cloudListName + "не  загружена</color></b>");
		}
		isLoaded[1] = true;
		CheckLoad ();
	}

	public void DataLoadSignStats (string id, bool success) {
		if (success) {
			sign = LANRIDORCloud.ReadSheet<Sign> (cloudId, cloudListNameSign);
			Debug.Log ("<b><color=blue>Таблица  загружена</color></b>");
		}
		// Signs have no saved fallback, so a failed fetch leaves sign as it was.
		isLoaded[2] = true;
		CheckLoad ();
	}

	public void DataLoadParamValues (string id, bool success) {
		if (success) {
			paramValues = LANRIDORCloud.ReadSheet<ParamValues> (cloudId, cloudListNameParamValues);
			Debug.Log ("<b><color=blue>Таблица  загружена</color></b>");
		}
		if (paramValues == null || paramValues.Length < 1) {
			paramValues = SaveManager.Instance.saveData.campainSaver[0].paramValues;
			Debug.Log ("<b><color=blue>Таблица " + cloudListName + "не  загружена</color></b>");
		}
		isLoaded[3] = true;
		CheckLoad ();
	}

	public ParametrsStats InitNewParams (string id, string nameT, int minLvl, int maxLvl) {
		ParametrsStats param = new ParametrsStats ();
		param.id = id;
		param.nameParam = nameT;
		param.minLvl = minLvl;
		param.maxLvlUp = maxLvl;
		return param;
	}

	/// <summary>
	/// Looks the entry up by id, then by name, so a row whose id differs still updates the entry
	/// with the same name; with no match nothing changes.
	/// </summary>
	public void UpdateParams (ShopTrainObj stats, string id, string nameT, int minLvl, int maxLvl) {
		ParametrsStats param = stats.GetParamById (id);
		if (param == null) {
			param = stats.GetParamByName (nameT);
		}
		if (param != null) {
			param.id = id;
			param.nameParam = nameT;
			param.minLvl = minLvl;
			param.maxLvlUp = maxLvl;
		}
	}
	public void Init () {
		// Row i of loadStats feeds items[i]; the merge is skipped entirely when there are fewer
		// rows than items.
		if (loadStats != null && loadStats.Length >= items.Count) {
			for (int i = 0; i < items.Count; i++) {
				items[i].objStats.name = loadStats[i].name;
				items[i].objStats.cost = loadStats[i].cost;
				items[i].objStats.lvlNeed = loadStats[i].lvlNeed;
				items[i].objStats.isOwn = System.Convert.ToBoolean (loadStats[i].isOwn);
				// Items that already have parameters are updated in place for the six slots; items
				// with none get a new list of six built from the row.
				if (items[i].paramStats != null && items[i].paramStats.Count > 0) {
					UpdateParams (items[i], loadStats[i].idCh1, loadStats[i].ch1Name, loadStats[i].ch1Min, loadStats[i].ch1Max);
					UpdateParams (items[i], loadStats[i].idCh2, loadStats[i].ch2Name, loadStats[i].ch2Min, loadStats[i].ch2Max);
					UpdateParams (items[i], loadStats[i].idCh3, loadStats[i].ch3Name, loadStats[i].ch3Min, loadStats[i].ch3Max);
					UpdateParams (items[i], loadStats[i].idCh4, loadStats[i].ch4Name, loadStats[i].ch4Min, loadStats[i].ch4Max);
					UpdateParams (items[i], loadStats[i].idCh5, loadStats[i].ch5Name, loadStats[i].ch5Min, loadStats[i].ch5Max);
					UpdateParams (items[i], loadStats[i].idCh6, loadStats[i].ch6Name, loadStats[i].ch6Min, loadStats[i].ch6Max);
				} else {
					items[i].paramStats = new List<ParametrsStats> ();
					items[i].paramStats.Add (InitNewParams (loadStats[i].idCh1, loadStats[i].ch1Name, loadStats[i].ch1Min, loadStats[i].ch1Max));
					items[i].paramStats.Add (InitNewParams (loadStats[i].idCh2, loadStats[i].ch2Name, loadStats[i].ch2Min, loadStats[i].ch2Max));
					items[i].paramStats.Add (InitNewParams (loadStats[i].idCh3, loadStats[i].ch3Name, loadStats[i].ch3Min, loadStats[i].ch3Max));
					items[i].paramStats.Add (InitNewParams (loadStats[i].idCh4, loadStats[i].ch4Name, loadStats[i].ch4Min, loadStats[i].ch4Max));
					items[i].paramStats.Add (InitNewParams (loadStats[i].idCh5, loadStats[i].ch5Name, loadStats[i].ch5Min, loadStats[i].ch5Max));
					items[i].paramStats.Add (InitNewParams (loadStats[i].idCh6, loadStats[i].ch6Name, loadStats[i].ch6Min, loadStats[i].ch6Max));
				}
			}
		}
		signTrueForm = SetSign ();
		saver.sign = signTrueForm;
		saver.signOriginal = sign;
		// Load must come before InitParametrs and ChangeCurrentItem because it fills trains, which
		// both index.
		Load ();
		InitParametrs (currentSelectItemIndex);
		ChangeCurrentItem (0);
		saver.SaveFile ();
		SaveManager.Instance.SaveData ();
	}

	public void Load () {
		currentItemIndex = PlayerPrefs.GetInt ("selectedItem", 0);
		if (parent == null) {
			parent = new GameObject ("TrainsGroup");
		}
		if (items != null) {
			for (int i = 0; i < items.Count; i++) {
				// Ownership comes from keys ItemOwn0, ItemOwn1 and so on, overwriting the isOwn
				// value the sheet set in Init.
				items[i].objStats.isOwn = System.Convert.ToBoolean (PlayerPrefs.GetInt ("ItemOwn" + i, 0));
				items[i].LoadAllStats (i);
				items[i].InitCapacity ();
				GameObject inst = Instantiate (items[i].obj, parent.transform);
				trains.Add (inst.GetComponent<TrainInShop> ());
				trains[trains.Count - 1].Init (i, items[i].GetParamById ("Count").lvlUp, trainLines[i % trainLines.Count]);
			}
			// The first item is owned after every load, whatever PlayerPrefs holds.
			items[0].objStats.isOwn = true;
		}
		mainCamera.transform.position = trainLines[0].trainCamera.transform.position;
		mainCamera.transform.rotation = trainLines[0].trainCamera.transform.rotation;
	}

	public void Save () {
		PlayerPrefs.SetInt ("selectedItem", currentItemIndex);
		saver.paramValues = paramValues;
		saver.paramStats = paramStats;
		saver.capacityStats = capacityStats;
		saver.loadStats = loadStats;
		saver.trainIndex = currentSelectItemIndex;
		saver.selectedTrain = items[currentSelectItemIndex];
		if (items != null) {
			for (int i = 0; i < items.Count; i++) {
				PlayerPrefs.SetInt ("ItemOwn" + i, System.Convert.ToInt32 (items[i].objStats.isOwn));
			}
		}
	}

	public void ChangeCurrentItem (int i) {
		// Before switching, the train being shown is sent toward its line's outPoint.
		trains[currentItemIndex].target = trainLines[currentItemIndex % trainLines.Count].outPoint.transform;
		trains[currentItemIndex].Init ();
		currentItemIndex += i;
		// The C# remainder keeps the sign: stepping back from 0 over four items gives -1 % 4 = -1,
		// and adding the count makes it 3.
		currentItemIndex %= items.Count;
		if (currentItemIndex < 0) {
			currentItemIndex += items.Count;
		}
		currentItemIndex = System.Math.Abs (currentItemIndex);
		// Only owned items become the selection, so browsing unowned trains keeps the last owned
		// one selected.
		if (items[currentItemIndex].objStats.isOwn) {
			currentSelectItemIndex = currentItemIndex;
		}
		ChangeShopTrain (currentItemIndex);

		CanvasManagerShop.Instance.UpdateNameTrain (items[currentItemIndex].objStats.name);
		// Items the player's level allows show their cost; others show the level they need, with
		// the flag false.
		if (items[currentItemIndex].objStats.lvlNeed <= GameManager.lvl) {
			CanvasManagerShop.Instance.UpdateTrainCost (items[currentItemIndex].objStats.cost, true);
		} else {
			CanvasManagerShop.Instance.UpdateTrainCost (items[currentItemIndex].objStats.lvlNeed, false);
		}
		CanvasManagerShop.Instance.UpdatePlayBtn (items[currentItemIndex].objStats.isOwn);
	}

	public void ChangeShopTrain (int i) {
		InitParametrs (i);
		trains[i].gameObject.SetActive (true);
		trains[i].target = trainLines[i % trainLines.Count].target.transform;
		mainCamera.SetPosition (trainLines[i % trainLines.Count].trainCamera.transform);
		Instance.Save ();
	}

	public void InitParametrs (int index) {
		int shown = 0;
		for (int i = 0; i < parametrs.Count; i++) {
			// Widget i shows paramStats[i]; entries with id People leave their widget hidden, and
			// at most countParametrs are shown. With a limit of 3 and ids Speed, People, Count,
			// Power, widgets 0, 2 and 3 are shown.
			if (i < items[index].paramStats.Count && items[index].paramStats[i].id != "People" && shown < countParametrs) {
				shown++;
				parametrs[i].gameObject.SetActive (true);
				parametrs[i].Init (items[index].paramStats[i]);
			} else {
				parametrs[i].gameObject.SetActive (false);
			}
		}

		items[index].InitCapacity ();
		for (int i = 0; i < capacityTrain.Count; i++) {
			// The Count level indexes paramValues for the carriages now available; slots above
			// that, up to the top level's count, reuse Train0 with the flag true; the rest hide.
			// Example: carriedge 2 now and 5 at the top gives slots 0-1 normal and 2-4 with
			// Train0. paramValues needs at least maxLvlUp rows.
			if (i < paramValues[items[index].GetParamById ("Count").lvlUp].carriedge && items[index].GetParamById ("Train" + i) != null) {
				capacityTrain[i].gameObject.SetActive (true);
				capacityTrain[i].Init (items[index].GetParamById ("Train" + i), false);
			} else if (i < paramValues[items[index].GetParamById ("Count").maxLvlUp - 1].carriedge) {
				capacityTrain[i].gameObject.SetActive (true);
				capacityTrain[i].Init (items[index].GetParamById ("Train" + 0), true);
			} else {
				capacityTrain[i].gameObject.SetActive (false);
			}
		}
	}

	public void CheckByCarriedge (string id) {
		if (id == "Count") {
			// Count level 0 gives one carriage, level 2 gives three.
			trains[currentItemIndex].countCarriedge = items[currentItemIndex].GetParamById (id).lvlUp + 1;
			trains[currentItemIndex].AddCarriedge ();
		}
	}
	public void InitTrainScreen () {

	}

	public void BuyTrain () {
		// Needs both enough money and a high enough level; failing either opens NoMoneyWindow with
		// a price of 0.
		if (GameManager.money >= items[currentItemIndex].objStats.cost && items[currentItemIndex].objStats.lvlNeed <= GameManager.lvl) {
			LANRIDORFlurry.Instance.pSetEventKeyVal ("Buy Item", items[currentItemIndex].objStats.name);
			GameManager.money -= items[currentItemIndex].objStats.cost;
			CanvasManagerShop.Instance.UpdateScore ();
			items[currentItemIndex].objStats.isOwn = true;
			currentSelectItemIndex = currentItemIndex;
			// ChangeCurrentItem(0) refreshes the widgets and buttons and saves through
			// ChangeShopTrain.
			ChangeCurrentItem (0);
			GBNHZshow.Instance.Show ("buyitem");
			AudioManager.Instance.ApplySound ();
		} else {
			NoMoneyWindow.Instance.OpenWindow (0);
		}
	}

	public void ClickSound () {
		if (AudioManager.Instance != null)
			AudioManager.Instance.ClickSound ();
	}
	public void CheatBtn () {
		GameManager.money += 10000;
		CanvasManagerShop.Instance.UpdateScore ();
	}
	public void CheatBtnXP () {
		// Adding a full cup gives one level-up when xp is not negative: lvl 2, cup 60, xp 10
		// becomes xp 10, lvl 3, cup 80.
		GameManager.xp += GameManager.currentLvlCup;
		if (GameManager.xp >= GameManager.currentLvlCup) {
			GameManager.xp -= GameManager.currentLvlCup;
			GameManager.lvl++;
			GameManager.currentLvlCup = 20 * (GameManager.lvl + 1);
		}
		CanvasManagerShop.Instance.UpdateXP ();
	}
	public void ClearPP () {
		PlayerPrefs.DeleteAll ();
		for (int i = 0; i < items.Count; i++) {
			// Removes entries from index 5 upward, so eight parameters become five.
			for (int j = items[i].paramStats.Count - 1; j >= 5; j--) {
				items[i].paramStats.Remove (items[i].paramStats[j]);
			}
		}
		SceneManager.LoadScene (0);
	}
}
