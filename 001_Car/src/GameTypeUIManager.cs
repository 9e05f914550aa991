/*
 * Switches the screen between three game-mode panels by hiding every panel in UIList and then
 * enabling one. For speed trap, CreateSpeedTrapCarNames builds one row per rank, and it must run
 * before HandleSpeedTrapCars, SetSpeedTrapPassSpeedText or a unit change can touch those rows.
 * Incoming speeds are scaled by kmhToMPH, which is set from SaveManager whenever the unit event
 * fires. Update runs the countdown started by StartCountdown and raises an unsuccessful game over
 * once it reaches zero, while a successful game over stops it. For time challenge,
 * InitTimeChallangeUI must run before SetTimeDifferenceText, and both pop-up texts use the same
 * fade-and-grow coroutine, which restarts if it is already playing.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;

public class GameTypeUIManager : MonoBehaviour {

	public GameObject speedTrapPanel;
	public GameObject carPositionsPanel;
	public GameObject timeChallangePanel;
	public Color greenColor;
	public Color redColor;

	/// <summary>
	/// Found by tag in Awake and used only to pass on gate times.
	/// </summary>
	private Timer timer;
	
	//•••••••••••••••••••••••••SPEED TRAP OBJECTS•••••••••••••••••••••••••
	[Header ("-------SPEED TRAP OBJECTS-------")]
	public GameObject speedTrapCarNamesContainer;
	public GameObject speedTrapCarNamePrefab;
	/// <summary>
	/// Parallel to speedTrapRankToggles: index i is the row for rank i + 1.
	/// </summary>
	List<Text> speedTrapcarRankingTextsList;
	List<Toggle> speedTrapRankToggles;
	public Text passSpeedText;
	public Text passSpeedKPHText;
	public Text countdownText;
	CanvasGroup passSpeedTextCanvasGroup;
	Coroutine passSpeedTextAnimation_co;
	string currentTimeText;
	float currentTime;
	bool isCountdownWorking = false;
	bool isRaceFinished = false;
	/// <summary>
	/// Multiplier applied to raw speeds before display: 1 for KPH, 0.62 for MPH.
	/// </summary>
	float kmhToMPH = 1.0f;

	//•••••••••••••••••••••••••TIME CHALLANGE OBJECTS•••••••••••••••••••••••••
	[Header ("-------TIME CHALLANGE OBJECTS-------")]
	public Text timeDifferenceText;
	Coroutine timeDifferenceTextAnimation_co;
	CanvasGroup timeDifferenceTextCanvasGroup;

	/// <summary>
	/// Filled in Awake; DisableAll hides every panel in it.
	/// </summary>
	List<GameObject> UIList = new List<GameObject> ();
	bool isSpeedTrapPassSpeedCouroutinePlaying = false;
	bool isTimeDifferenceCouroutinePlaying = false;

	/// <summary>
	/// The handlers are added here and removed in OnDisable, so a disabled manager reacts to
	/// neither event.
	/// </summary>
	void OnEnable () {
		EventManager.OnGameOver += HandleGameOverAction;
		EventManager.OnKmhOrMph += ChangeKmhOrMph;
	}
	void OnDisable () {
		EventManager.OnGameOver -= HandleGameOverAction;
		EventManager.OnKmhOrMph -= ChangeKmhOrMph;
	}

	// Use this for initialization
	void Awake () {
		// Needs an object tagged Timer that has a Timer component, or this line throws.
		timer = GameObject.FindGameObjectWithTag ("Timer").GetComponent<Timer> ();

		UIList.Add (speedTrapPanel);
		UIList.Add (carPositionsPanel);
		UIList.Add (timeChallangePanel);
	}

	#region DEFAULT UI MANAGER
	public void ShowAIUI () {
		DisableAll ();
		carPositionsPanel.SetActive (true);
	}
	#endregion

	#region SPEED TRAP UI MANAGER
	public void ShowSpeedTrapUI () {
		print ("OK çal");
		DisableAll ();
		speedTrapPanel.SetActive (true);
	}
	/// <summary>
	/// Resets both lists, hides the pass-speed and countdown boxes, then builds carCount rows
	/// numbered 1 to carCount with speed "0". carCount must be at least 1, because the last row's
	/// toggle is selected afterwards.
	/// </summary>
	public void CreateSpeedTrapCarNames (int carCount) {
		speedTrapcarRankingTextsList = new List<Text>();
		speedTrapRankToggles = new List<Toggle>();
		passSpeedTextCanvasGroup = passSpeedText.transform.parent.gameObject.GetComponent<CanvasGroup> ();
		passSpeedTextCanvasGroup.gameObject.SetActive (false);
		countdownText.transform.parent.gameObject.SetActive (false);
		// Destroy is deferred to the end of the frame, so old rows still count as children until
		// then.
		ClearSpeedTrapContainer ();
		for (int i = 0; i < carCount; i++) {
			GameObject carName = Instantiate (speedTrapCarNamePrefab); 
			// Passing false keeps the prefab's local layout instead of its world position.
			carName.transform.SetParent (speedTrapCarNamesContainer.transform, false);
			carName.transform.FindChild ("Rank").GetComponent<Text> ().text = (i + 1).ToString ();
			Text rank = carName.transform.FindChild ("Speeds/speed").GetComponent<Text> ();
			rank.text = "0";
			speedTrapcarRankingTextsList.Add (rank);
			Toggle rankToggle = carName.transform.FindChild ("Toggle").GetComponent<Toggle> ();
			rankToggle.group = speedTrapCarNamesContainer.GetComponent<ToggleGroup> ();
			rankToggle.isOn = false;
			speedTrapRankToggles.Add (rankToggle);
		}
		speedTrapRankToggles [carCount - 1].isOn = true;
		// Sets kmhToMPH and the unit label for the current setting; the "0" texts stay 0.
		ChangeKmhOrMph ();
	}
	void ClearSpeedTrapContainer () {
		foreach (Transform child in speedTrapCarNamesContainer.transform) {
			Destroy (child.gameObject);
		}
	}
	/// <summary>
	/// _carRankings holds one speed per rank, and playerCarRanking is 1-based, so a ranking of 3
	/// turns on toggle index 2. In MPH mode, a speed of 100 is shown as RoundToInt(62) = "62".
	/// </summary>
	public void HandleSpeedTrapCars (List<int> _carRankings, int playerCarRanking) {
		for (int i = 0; i < _carRankings.Count; i++) {
			if (i == playerCarRanking -1) {
				speedTrapRankToggles [i].isOn = true;
			}
			speedTrapcarRankingTextsList [i].text = Mathf.RoundToInt (_carRankings [i] * kmhToMPH).ToString ();
		}
	}
	/// <summary>
	/// Rescales the speeds already on screen: MPH multiplies them by 0.62 (100 becomes 62), and KPH
	/// multiplies them by about 1/0.62 (62 becomes 100).
	/// </summary>
	void ChangeKmhOrMph () {
		float kmhMph = 1.0f;
		string kmhMphText = null;
		if (SaveManager.GetIsKm () == 0) {
			kmhMphText = "KPH";
			kmhToMPH = 1.0f;
			kmhMph = 1.61290322581f;
		} else {
			kmhMphText = "MPH";
			kmhToMPH = 0.62f;
			kmhMph = 0.62f;
		}
		if (speedTrapcarRankingTextsList != null) {
			for (int i = 0; i < speedTrapcarRankingTextsList.Count; i++) {
				int x = 0;
				// If parsing fails, x stays 0 and the row shows 0.
				int.TryParse (speedTrapcarRankingTextsList [i].text, out x);
				speedTrapcarRankingTextsList [i].text = Mathf.RoundToInt (x * kmhMph).ToString ();
			}
			passSpeedKPHText.text = kmhMphText;
		}
	}
	public void StartCountdown (float _countdownValue) {
		currentTime = _countdownValue;
		isCountdownWorking = true;
		countdownText.transform.parent.gameObject.SetActive (true);
	}
	public void SetSpeedTrapPassSpeedText (int _speed) {
		passSpeedTextCanvasGroup.gameObject.SetActive (true);
		// The format rounds to a whole number: 120 × 0.62 = 74.4 is shown as "74".
		passSpeedText.text = string.Format ("{0:0}", _speed * kmhToMPH);
		// Stops the running animation so that two coroutines don't both drive alpha and scale.
		if (isSpeedTrapPassSpeedCouroutinePlaying) {
			StopCoroutine (passSpeedTextAnimation_co);
			isSpeedTrapPassSpeedCouroutinePlaying = false;
		}
		passSpeedTextAnimation_co = StartCoroutine (StartSpeedTrapPassSpeedTextAnimation ());
	}
	/// <summary>
	/// Resets the text to full alpha and scale 1 and holds it for 0.6 s. Then, each frame, it moves
	/// alpha 30% of the way toward 0 and scale 30% toward 2 for about 0.3 s, and hides the box.
	/// </summary>
	IEnumerator StartSpeedTrapPassSpeedTextAnimation () {
		isSpeedTrapPassSpeedCouroutinePlaying = true;
		float aTime = 0.3f;
		Transform trans = passSpeedText.GetComponent<Transform> ();
		passSpeedTextCanvasGroup.alpha = 1.0f;
		trans.localScale = new Vector3 (1, 1, 1);
		yield return new WaitForSeconds (0.6f);
		float t = 0;
		while (t < 1.0f) {
			passSpeedTextCanvasGroup.alpha = Mathf.Lerp (passSpeedTextCanvasGroup.alpha, 0.0f, aTime);
			trans.localScale = Vector3.Lerp (trans.localScale, new Vector3 (2, 2, 2), aTime);

			yield return null;
			// Dividing by aTime makes t reach 1 after about 0.3 seconds of frames.
			t += Time.deltaTime / aTime;
		}
		passSpeedTextCanvasGroup.gameObject.SetActive (false);
		isSpeedTrapPassSpeedCouroutinePlaying = false;
	}
	/// <summary>
	/// Only a successful finish stops the countdown; the false raised by Update is ignored here.
	/// </summary>
	void HandleGameOverAction (bool isGameFinishedSuccessfully) {
		if (isGameFinishedSuccessfully) {
			if (isCountdownWorking) {
				isCountdownWorking = false;
				countdownText.gameObject.SetActive (false);
			} 
		}
	}
	#endregion

	#region TIME CHALLANGE UI MANAGER
	public void ShowTimeChallangeUI () {
		DisableAll ();
		timeChallangePanel.SetActive (true);
	}
	public void InitTimeChallangeUI () {
		timeDifferenceTextCanvasGroup = timeDifferenceText.transform.parent.gameObject.GetComponent<CanvasGroup> ();
		timeDifferenceTextCanvasGroup.gameObject.SetActive (false);
	}
	public void SetNextGateTimeToTimer (float _time) {
		timer.setCurrentTime (_time);
	}
	public void SetTimeDifferenceText (float _time) {
		timeDifferenceTextCanvasGroup.gameObject.SetActive (true);
		// Minutes are dropped: 2.347 gives seconds 2 and hundredths 234 % 100 = 34, so "+02:34",
		// and 65.5 gives "+05:50".
		int seconds = (int)_time % 60;
		int hundredths = ((int)(_time*100)) % 100;
		timeDifferenceText.text = string.Format ("+{0:00}:{1:00}", seconds, hundredths);
		if (isTimeDifferenceCouroutinePlaying) {
			StopCoroutine (timeDifferenceTextAnimation_co);
			isTimeDifferenceCouroutinePlaying = false;
		}
		timeDifferenceTextAnimation_co = StartCoroutine (StartTimeDifferenceTextAnimation ());
	}
	/// <summary>
	/// Same timing as the pass-speed animation, applied to the time-difference box.
	/// </summary>
	IEnumerator StartTimeDifferenceTextAnimation () {
		isTimeDifferenceCouroutinePlaying = true;
		float aTime = 0.3f;
		Transform trans = timeDifferenceText.GetComponent<Transform> ();
		timeDifferenceTextCanvasGroup.alpha = 1.0f;
		trans.localScale = new Vector3 (1, 1, 1);
		yield return new WaitForSeconds (0.6f);
		float t = 0;
		while (t < 1.0f) {
			timeDifferenceTextCanvasGroup.alpha = Mathf.Lerp (timeDifferenceTextCanvasGroup.alpha, 0.0f, aTime);
			trans.localScale = Vector3.Lerp (trans.localScale, new Vector3 (2, 2, 2), aTime);

			yield return null;
			t += Time.deltaTime / aTime;
		}
		timeDifferenceTextCanvasGroup.gameObject.SetActive (false);
		isTimeDifferenceCouroutinePlaying = false;
	}
	#endregion

	void DisableAll () {
		for (int i = 0; i < UIList.Count; i++) {
			UIList [i].SetActive (false);
		}
	}
	void Update ()
	{
		if (isCountdownWorking) {
			if (currentTime > 0) {
				currentTime -= Time.deltaTime;
				int minutes = (int)currentTime / 60;
				int seconds = ((int)currentTime) % 60;
				// For example, 75.42 gives 01:15:42.
				int hundredths = ((int)(currentTime*100)) % 100;
				currentTimeText = string.Format ("{0:00}:{1:00}:{2:00}", minutes, seconds, hundredths);
				countdownText.text = currentTimeText;
			} else {
				// isRaceFinished ensures GameOver(false) is raised only once, because
				// isCountdownWorking stays true after the countdown reaches zero.
				if (!isRaceFinished) {
					countdownText.transform.parent.gameObject.SetActive (false);
					isRaceFinished = true;
					EventManager.GameOver (false);
				}
			}
		}
	}
}
