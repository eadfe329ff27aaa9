/*
 * Builds each stage from a CSV file chosen by the saved current stage number. Each row is parsed
 * into a StageInformation, and the matching prefab is instantiated as a child of the game panel at
 * the row's coordinates. Some rows configure existing objects instead, such as the star bar, the
 * inactivity timer or the rain. Objects created through InstantiateGameObjectFromPrefeb are
 * recorded in a shared list. That list, together with objects tagged as line characters, can later
 * be hidden, shown or destroyed as a group. Start must find the tagged panel, star bar and rain
 * objects before stage loading, because prefab setup reads them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;

public class GameModelManager : SingletonMonoBehaviour<GameModelManager> {

	[HideInInspector]
	private GameObject	gameSurface;

	// Post point GameOver
	private GameObject	evulationBar;
	private GameObject	rainPrefeb2d;

	//　マップリスト
	List<StageInformation>	mapList;

	//　ここには削除する必要するオブジェクトを保存する
	private List<GameObject> temporaryInitiatGameObjectList;

	// Game Panelの本物を返す
	public GameObject	GetSurfacePanel() {
		return gameSurface;
	}

	// TemporayオブジェクトをListに追加する
	public void AddTemporayObjects(GameObject gameObject) {
		// The list is created on first use, so calls arriving before Start are still recorded.
		if (null == temporaryInitiatGameObjectList) {
			temporaryInitiatGameObjectList = new List<GameObject>();
		}
		temporaryInitiatGameObjectList.Add(gameObject);
	}

	// 削除する必要するのオブジェクト削除
	private void RemoveTemporaryObjects() {
		if (null != temporaryInitiatGameObjectList) {
			foreach(GameObject gameObject in temporaryInitiatGameObjectList) {
				Destroy(gameObject);
			}
			// Emptied after destroying so a later call does not try to destroy the same objects
			// again.
			temporaryInitiatGameObjectList.Clear();
		}
	}

	// Stageごとに初期化する前にObjectを完全に削除する
	public void ClearEveryTemporayObjectsFromGameScene() {
		RemoveTemporaryObjects();
		// Drawn line objects are not stored in the list, so they are found by tag and destroyed
		// separately.
		GameObject[] destroyLineCharaList = GameObject.FindGameObjectsWithTag(ConstantsManager.TAG_LINE_CHARA);
		foreach(GameObject gameObject in destroyLineCharaList) {
			Destroy(gameObject);
		}
	}

	// Showing actives status
	public void VisibilityEveryTemporayObjectsFromGameScene(bool _visible) {
		if (null != temporaryInitiatGameObjectList) {
			foreach(GameObject gameObject in temporaryInitiatGameObjectList) {
				// Entries already destroyed compare equal to null in Unity and are skipped instead
				// of being touched.
				if (null != gameObject) {
					gameObject.SetActive(_visible);
				}
			}
		}
		GameObject[] lineCharaList = GameObject.FindGameObjectsWithTag(ConstantsManager.TAG_LINE_CHARA);
		foreach(GameObject gameObject in lineCharaList) {
			gameObject.SetActive(_visible);
		}
	}

	// Initializing game managers.
	void Start () {
		// find Panel with tags
		gameSurface = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_GAME_PANEL);
		// find evulationBar with tags
		evulationBar = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_STAR_BAR_HANDLER);
		// Find rain perfeb prefebn
		rainPrefeb2d = GameObject.FindGameObjectWithTag(ConstantsManager.TAG_Stage_Water);
		// The rain object is optional. When present its audio is turned off and it is registered
		// so that it is cleared with the stage.
		if(rainPrefeb2d) {
			foreach(AudioSource audios in rainPrefeb2d.GetComponents<AudioSource>())
			{
				audios.enabled = false;
			}
			AddTemporayObjects(rainPrefeb2d);
		}
		// Loading stage information
		LoadStageInformation();
	}

	// Initializig stage object information to csv
	public void LoadStageInformation() {
		// load file from the local
		Dictionary<int, List<String[]>>	stageInformations = SingletonMonoBehaviour<CommonObjectManager>.Instance.LoadDataCSV(string.Concat(ConstantsManager.RESOURCES_CSV_STAGE_DETAILS, SingletonMonoBehaviour<CommonObjectManager>.Instance.GetIntFromPref(CommonObjectManager.PLAYER_PREF_KEY.CURRENT_STAGE)));
		mapReceivingList (stageInformations);
		ViewOnCreate();
	}

	// Gameまで必要するObjectをLocalから取り出す
	public GameObject InstantiateGameObjectFromPrefeb(string prefebPath) {
		GameObject newGameObject = GameObject.Instantiate(Resources.Load(prefebPath)) as GameObject;
		// Registered as temporary, so it is destroyed when the stage is cleared.
		AddTemporayObjects(newGameObject);
		return newGameObject;
	}

	// Gameまで必要するObjectをLocalから取り出す
	public GameObject InstantiateGameObjectFromPrefebWithoutStore(string prefebPath) {
		// Not registered, so the caller owns the object's lifetime and stage clearing leaves it
		// alone.
		return GameObject.Instantiate(Resources.Load(prefebPath)) as GameObject;
	}

	// 地図のInformationをlistで保存する
	void mapReceivingList(Dictionary<int, List<String[]>> _stageInformations) {
		mapList = new List<StageInformation>();

		// A null or empty dictionary leaves mapList empty, so ViewOnCreate creates nothing.
		if (_stageInformations != null && _stageInformations.Count > 0) {
			for (int tIndex = 0; tIndex < _stageInformations.Count; tIndex++) {
				// CSVだから、その一列のDataを取得する
				List<String[]> stageInformation = _stageInformations.ElementAt(tIndex).Value;
				//сSV file area data check
				if (stageInformation.Count > 0) {
					String[] data = stageInformation[0];
					if (string.IsNullOrEmpty(data[0])) continue;
					StageInformation temporay = new StageInformation();
					temporay.assetType = (ENUM_ASSET_TYPE) Int32.Parse(data[1]);
					temporay.assetSubType = (ENUM_ENEMY_SUB_TYPE) Int32.Parse(data[2]);
					// InvariantCulture makes "1.5" parse the same on devices whose locale uses a
					// comma as the decimal separator. Any malformed field throws and stops the
					// load.
					temporay.xCoordinate = float.Parse(data[3], CultureInfo.InvariantCulture);
					temporay.yCoordinate = float.Parse(data[4], CultureInfo.InvariantCulture);
					temporay.zCoordinate = float.Parse(data[5], CultureInfo.InvariantCulture);
					temporay.speed = float.Parse(data[6], CultureInfo.InvariantCulture);
					temporay.shootSpeed = float.Parse(data[7], CultureInfo.InvariantCulture);
					temporay.shootInterval = float.Parse(data[8], CultureInfo.InvariantCulture);
					String tempValue = data[9];
					// An empty last column defaults to 5, so the extra value is 0 only when the
					// CSV writes 0 explicitly.
					temporay.anyConstantValue = float.Parse((tempValue.Length > 0) ? tempValue : "5", CultureInfo.InvariantCulture);
					mapList.Add (temporay);
				}
			}
		}
	}

	// get classified object From Prefeb
	void ViewOnCreate() {
		foreach(StageInformation temporay in mapList) {
			GameObject newGameObject = LoadClassifiedPrefab (temporay);
			// ※ Caution ※ must be same with Gamepanal otherwise there will be no mapping reflect
			if (newGameObject != null) {
				// SetParent with false keeps local values, so the CSV coordinates assigned next
				// are in game-panel space.
				newGameObject.transform.SetParent (gameSurface.transform, false);
				newGameObject.transform.localPosition = new Vector3 (temporay.xCoordinate, temporay.yCoordinate, temporay.zCoordinate);
			}
		}
	}

	// initiating obejct with some classified case. default value is null
	GameObject LoadClassifiedPrefab(StageInformation stageInformation) {
		// Stays null for OTHERS rows, for unknown types and for unmatched sub types. ViewOnCreate
		// then places nothing for that row.
		GameObject newGameObject = null;
		switch (stageInformation.assetType) {
		case ENUM_ASSET_TYPE.PLAYER:
			newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.PLAYER);
			// A speed of 0 falls back to 5.0, and an extra value of 0 falls back to 0.25. Because
			// an empty column already became 5, the 0.25 fallback applies only to an explicit 0.
			SingletonMonoBehaviour<LineCreator>.Instance.UpdatePlayer(stageInformation.speed.Equals(0f) ? 5.0f : stageInformation.speed,  stageInformation.anyConstantValue.Equals(0f) ? 0.25f : stageInformation.anyConstantValue);
			SingletonMonoBehaviour<GameEventManager>.Instance.UpdateTagsVariable();
			break;
		case ENUM_ASSET_TYPE.GOAL:
			newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.GOAL);
			break;
		case ENUM_ASSET_TYPE.ENEMY:
			switch (stageInformation.assetSubType) {
			case ENUM_ENEMY_SUB_TYPE.NORMAL:
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.ENEMY_NORMAL);
				break;
			case ENUM_ENEMY_SUB_TYPE.FIRE:
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.ENEMY_FIRE);
				// Each shooter enemy copies speed, shot speed and shot interval from the CSV row
				// into its shooter component.
				newGameObject.GetComponent<FireShooter>().csvSpeed = stageInformation.speed;
				newGameObject.GetComponent<FireShooter>().csvShootsSpeed = stageInformation.shootSpeed;
				newGameObject.GetComponent<FireShooter>().startTimeBtwShoots = stageInformation.shootInterval;
				break;
			case ENUM_ENEMY_SUB_TYPE.GHOST:
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.ENEMY_GHOST);
				newGameObject.GetComponent<GhostShooter>().csvSpeed = stageInformation.speed;
				newGameObject.GetComponent<GhostShooter>().csvShootsSpeed = stageInformation.shootSpeed;
				newGameObject.GetComponent<GhostShooter>().startTimeBtwShoots = stageInformation.shootInterval;
				break;
			case ENUM_ENEMY_SUB_TYPE.EATER:
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.ENEMY_EATER);
				newGameObject.GetComponent<EaterShooter>().csvSpeed = stageInformation.speed;
				newGameObject.GetComponent<EaterShooter>().csvShootsSpeed = stageInformation.shootSpeed;
				newGameObject.GetComponent<EaterShooter>().startTimeBtwShoots = stageInformation.shootInterval;
				break;
			case ENUM_ENEMY_SUB_TYPE.WATER:
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.ENEMY_WATER);
				newGameObject.GetComponent<WaterShooter>().csvSpeed = stageInformation.speed;
				newGameObject.GetComponent<WaterShooter>().csvShootsSpeed = stageInformation.shootSpeed;
				newGameObject.GetComponent<WaterShooter>().startTimeBtwShoots = stageInformation.shootInterval;
				break;
			case ENUM_ENEMY_SUB_TYPE.WIND:
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.ENEMY_WIND);
				newGameObject.GetComponent<WindShooter>().csvSpeed = stageInformation.speed;
				newGameObject.GetComponent<WindShooter>().csvShootsSpeed = stageInformation.shootSpeed;
				newGameObject.GetComponent<WindShooter>().startTimeBtwShoots = stageInformation.shootInterval;
				break;
			case ENUM_ENEMY_SUB_TYPE.WATER_DROP:
				// The water-drop prefab is configured through the same WaterShooter component as
				// the water enemy.
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.ENEMY_WaterDroper);
				newGameObject.GetComponent<WaterShooter>().csvSpeed = stageInformation.speed;
				newGameObject.GetComponent<WaterShooter>().csvShootsSpeed = stageInformation.shootSpeed;
				newGameObject.GetComponent<WaterShooter>().startTimeBtwShoots = stageInformation.shootInterval;
				break;
			}
			break;
		case ENUM_ASSET_TYPE.STAGE_MATERIAL:
			// Other stage-material sub types create nothing.
			if (stageInformation.assetSubType == ENUM_ENEMY_SUB_TYPE.HORIZONTAL_BAR) {
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.FLOOR_HORIZONTAL);
			}
			else if (stageInformation.assetSubType == ENUM_ENEMY_SUB_TYPE.VERTICAL_BAR) {
				newGameObject = InstantiateGameObjectFromPrefeb(ConstantsManager.GamePrefab.FLOOR_VERTICAL);
			}
			break;
		case ENUM_ASSET_TYPE.OTHERS:
			// OTHERS rows spawn no object. They only feed the extra value into objects that
			// already exist, and each target is skipped if absent.
			if (stageInformation.assetSubType == ENUM_ENEMY_SUB_TYPE.EVOLUTION) { 
				if (null != evulationBar) {
					evulationBar.GetComponent<StarProgressBarHandler>().csvEve = stageInformation.anyConstantValue;
				}
			} 
			else if (stageInformation.assetSubType == ENUM_ENEMY_SUB_TYPE.COUNTDOWN_TIMER) {
				if (null != SingletonMonoBehaviour<LineCreator>.Instance) {
					SingletonMonoBehaviour<LineCreator>.Instance.UpdateInactivityMaxValue(stageInformation.anyConstantValue);
				}
			} 
			else if (stageInformation.assetSubType == ENUM_ENEMY_SUB_TYPE.STAGE_WATER) {
				if (null != rainPrefeb2d) {
					rainPrefeb2d.GetComponent<DigitalRuby.RainMaker.RainScript2D>().RainIntensity = stageInformation.anyConstantValue;
				}
			}
			break;
		default:
			break;
		}
		return newGameObject;
	}
}
