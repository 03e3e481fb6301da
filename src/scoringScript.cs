/*
 * Builds the end-of-match results screen. Start scores each player from the controller's KO,
 * damage, death and hill counts using mode-dependent weights. It ranks players by truncated score,
 * then fills either the free-for-all or the team canvas and sends a gameOver analytics event for
 * each player. After that, each frame waits for any player's Jump button to return to character
 * select.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Cloud.Analytics;

public class scoringScript : MonoBehaviour {

	private GameController controller;
	private GameSetup setup;
	private float finalPositions;
	private int numPlayers;
	private float[] scores;                            // unwrapped scoring array
	private float[] finalScore;
	public GameObject continueText;                 // gameobject holding "continue" text                   
	public Canvas EndScreen;                        // default endscreen prefab
	public Image[] playerPic;                       // holding all player pictures on ui
	public Text[] playerNumText;                    // holding all player splash text on ui
	public Text[] playerKillCount;                  // holdign all player kill text on ui
	public Text[] playerDeathCount;                 // holding all player death count on ui
	public Text[] playerScore;                      // holding all player score on ui
	public Text[] playerPlace;                      // holding all player placement on ui
	public Color[] playerColor;                     // color of each player
	public Image[] playerPlaceImage;                // holding all player placement BG on ui
	public Text[] teamScore;                        // holding both team scores on ui
	public Text[] teamPlace;                        // holding both team placement on ui
	public Image[] teamPlaceImage;                  // holding both team placement bg on ui
	public GameObject[] resultsCanvas;              // team or ffa canvas prefabs
	public Image[] winner;                          // game winners on southpiece
	public Sprite[] positionBG;                     // player placement images
	public Sprite[] teamPositionBG;                 // team placement images

	public GameObject[] playerField;
	public float[] sortingList;
	private int[] koCount;
	private float killScore;
	private float damageScoreMultiplier;
	private float hillScoring;
	private float deathPenalty;
	private string[] positions = new string[]{"1st", "2nd", "3rd", "4th"};
	private List<int> sortedPlayers = new List<int>();
	private List<int> sortedScore = new List<int>();
	/// <summary>
	/// Per-player score records used only for ranking; placed marks records that already have a
	/// rank, so equal scores map to different players.
	/// </summary>
	private playerScores[] scoring;

	struct playerScores{
		public int score;
		public int playerNumber;
		public bool placed;
	}
	
	// Use this for initialization
	void Awake () {
		// Fetched in Awake so the controller and its GameSetup are ready when Start runs.
		controller = GameController.controller;
		setup = controller.GetComponent<GameSetup>();
	}

	void setActiveCanvas(){
		if(controller.teams){
			// Element 1 is the team canvas and element 0 the free-for-all canvas.
			resultsCanvas[0].SetActive(false);
			resultsCanvas[1].SetActive(true);
		}else{
			resultsCanvas[1].SetActive(false);
			resultsCanvas[0].SetActive(true);
		}
	}

	void calculateScore(){
		// A fresh array on each call starts every total at zero before the weighted sums are
		// added.
		finalScore = new float[numPlayers];
		getGameMode();
		for(int i = 0; i < numPlayers; i++){

			// Deathmatch example: 2 KOs, 100 damage and 1 death give 2*500 + 100*10 - 150 = 1850;
			// in king mode, the same stats with 5 hill points give 350 + 300 - 50 + 500 = 1100.
			finalScore[i] += controller.KO[i] * killScore;                          //player kills in combat
			finalScore[i] += controller.damageDealt[i] * damageScoreMultiplier;        //player damage in combat
			finalScore[i] -= controller.deaths[i] * deathPenalty;    							//player dealth in combat
			finalScore[i] += controller.kingPoints[i] * hillScoring;          //amount of time player spent on hill
			// Negative totals, from deaths outweighing everything else, are floored at 0.
			if(finalScore[i] < 0){
				finalScore[i] = 0;
			}
		}
	}

	void getGameMode(){
		if(controller.king){
			Debug.Log("Calculating king game mode");
			hillScoring = 100;
			killScore = 175;
			damageScoreMultiplier = 3;
			deathPenalty = 50;
		}else{
			Debug.Log("Calculating deathmatch game mode");
			hillScoring = 0;
			killScore = 500;
			damageScoreMultiplier = 10;
			deathPenalty = 150;
		}
	}

	// Use this for initialization
	void Start () {

		setActiveCanvas();
		numPlayers = controller.numPlayers;
		calculateScore();
		scores = finalScore;
		// Arrays are references, so scores and sortingList both point to finalScore rather than to
		// copies.
		sortingList = scores;

		scoring = new playerScores[numPlayers];

		for(int i = 0; i < numPlayers; i++){
			playerScores ply;
			ply = new playerScores();
			ply.score = (int)scores[i];
			ply.playerNumber = i+1;
			ply.placed = false;
			scoring[i] = ply;
			// Scores are truncated to int for ranking, so fractional differences are ignored.
			sortedScore.Add((int)scores[i]);
		}

		// Ascending order, so the loop below walks it from the highest score down.
		sortedScore.Sort();

		// For each score from highest to lowest, the first unplaced player with that score gets
		// the next rank, so ties go to the lower player index. Example: scores 300, 500, 300 sort
		// to 300, 300, 500 and give sortedPlayers 1, 0, 2.
		for(int i = numPlayers-1; i >= 0; i--){

			for(int j = 0; j < numPlayers; j++){

				if(sortedScore[i] == scoring[j].score && !scoring[j].placed){
					scoring[j].placed = true;
					sortedPlayers.Add(j);
					break;
				}
			}
		}

		updateStats();
	}

	// Update is called once per frame
	void Update () {
		nextMatch();
	}

	void teamScoring(){
		// Team one is players 1 and 3 (indices 0 and 2) and team two is players 2 and 4; each
		// score is truncated before adding.
		int team1 = (int)finalScore[0] + (int)finalScore[2];
		int team2 = (int)finalScore[1] + (int)finalScore[3];
		teamScore[0].text = team1.ToString();
		teamScore[1].text = team2.ToString();
		
		// A tie counts as a win for team one.
		if(team1 >= team2){
			teamPlace[0].text = "Victory!";
			teamPlaceImage[0].sprite = teamPositionBG[0];
			teamPlace[1].text = "Defeat.";
			teamPlaceImage[1].sprite = teamPositionBG[1];
		}else{
			teamPlace[1].text = "Victory!";
			teamPlaceImage[1].sprite = teamPositionBG[0];
			teamPlace[0].text = "Defeat.";
			teamPlaceImage[0].sprite = teamPositionBG[1];
		}
	}

	void Results(){

		for(int i = 0; i < numPlayers; i++){
			playerNumText[i].text = ("Player " + (i+1)).ToString();
			playerScore[i].text = finalScore[i].ToString();
			// Loads the portrait from the Resources folder under Character/, using the pic name of
			// the player's chosen character.
			playerPic[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Character/" + setup.Chars[i].pic);
			playerKillCount[i].text = controller.KO[i].ToString();
			playerDeathCount[i].text = controller.deaths[i].ToString();
			playerPlace[i].text = Place(i);
			playerPlaceImage[i].sprite = PlaceBG(i);
			setColor(i);
			string eventName = "gameOver";

			IDictionary<string, object> eventData = new Dictionary<string, object>(){
				{"Rank",playerPlace[i].text},
				{"Score",finalScore[i]},
				{"KOs",controller.KO[i]},
				{"Deaths",controller.deaths[i]}
			};

			// One event is sent per player, carrying that player's rank, score, KOs and deaths.
			UnityAnalytics.CustomEvent(eventName, eventData);
		}
	}

	void teamResults(){
		//player stuff
		for(int i = 0; i < numPlayers; i++){
			playerNumText[i].text = ("Player " + (i+1)).ToString();
			playerScore[i].text = finalScore[i].ToString();
			playerPic[i].GetComponent<Image>().sprite = Resources.Load<Sprite>("Character/" + setup.Chars[i].pic);
			playerKillCount[i].text = controller.KO[i].ToString();
			playerDeathCount[i].text = controller.deaths[i].ToString();

			string eventName = "gameOver";

			// Team events carry no Rank, since teamResults sets no individual placement.
			IDictionary<string, object> eventData = new Dictionary<string, object>(){
				{"Score",finalScore[i]},
				{"KOs",controller.KO[i]},
				{"Deaths",controller.deaths[i]}
			};

			UnityAnalytics.CustomEvent(eventName, eventData);
		}

		//team stuff
		teamScoring();

	}

	void setColor(int player){
		Color rank = playerColor[player];
		// The three-component Color constructor sets alpha to 1, so any transparency in
		// playerColor is dropped.
		playerNumText[player].color = new Color(rank.r, rank.g, rank.b);
		playerKillCount[player].color = new Color(rank.r, rank.g, rank.b);
		playerDeathCount[player].color = new Color(rank.r, rank.g, rank.b);
		playerPlace[player].color = new Color(rank.r, rank.g, rank.b);
	}

	void updateStats(){
		Debug.Log("Updating stats");

		if(controller.teams){
			teamResults();
		}else{
			Results();
		}
	}

	/// <summary>
	/// The index i in sortedPlayers is the rank, so index 0 yields "1st"; a player who is not found
	/// yields null.
	/// </summary>
	string Place(int player){
		for(int i = 0; i < numPlayers; i++){
			if(sortedPlayers[i] == player){
				return positions[i];
			}
		}
		return null;
	}

	Sprite PlaceBG(int player){
		for(int i = 0; i < numPlayers; i++){
			if(sortedPlayers[i] == player){
				return positionBG[i];
			}
		}
		return null;
	}

	void nextMatch(){
		for(int i = 1; i <= 4; i++){
			if(Input.GetButtonDown("Jump_P"+i)){
				// Any of the four players' Jump button ends the results screen.
				Application.LoadLevel("CharSelect_menu");
			}
		}
	}
}
