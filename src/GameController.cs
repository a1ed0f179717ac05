/*
 * Runs one dance round, from menu to results, for the Player-tagged RanaController. StartGameClick
 * enables the joysticks and slides the scene to the center. Its callback, StartGame, either runs
 * the tutorial demo or goes straight to the countdown coroutine, which calls StartGameplay to play
 * the track and mark the round started. While the round runs, Update advances gameTime and slows
 * the character, zone buttons feed AddScore, and EndGame fires once the track limit passes.
 * EndGame stores totals and records through SavedPrefs, reports achievements and leaderboard
 * scores, then slides the scene back and may show an interstitial. The locked flag keeps slide
 * animations from overlapping.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    [SerializeField]
    private TutorialController tutorial;
    [SerializeField]
    private BonusesSpawner spawner;
    [SerializeField]
    private RectTransform UI;
    [SerializeField]
    private GameObject[] joysticks;
    [SerializeField]
    private Text scoreText;
    [SerializeField]
    private IPart levels;
    [SerializeField]
    private AudioSource auidoSource;

    private float gameTime;
    private bool locked;
    private bool gameStarted;
    private bool fails;
    private bool gameFinished;
    private bool recreation;
    private float recreationTime;

    private RanaController character;
    private string currentLevel = string.Empty;
    private string currentAuthor = string.Empty;
    private SavedValue maxGameTime = new SavedValue(0);
    private SavedValue score = new SavedValue(0);
    private SavedValue danceCount = new SavedValue(0);
    private SavedValue globalScore = new SavedValue(0);
    private SavedValue danceTime = new SavedValue(0);
    private SavedValue gameWithoutFails = new SavedValue(0);
    
    /// <summary>
    /// Starts at 1 and rises once per completed back-slide in ShowAddAfterGame; EndGame reads it
    /// for the Dancer achievement, and its parity decides the interstitial.
    /// </summary>
    private int gameNum = 1;

    public bool isGameStarted
    {
        get { return gameStarted; }
    }

    void Awake()
    {
        var player = GameObject.FindGameObjectWithTag("Player");
        character = player.GetComponent<RanaController>();
    }

    void Start()
    {
        SocialController.Instance.UpdateAchievements();
        danceCount.Set(SavedPrefs.GetInt("DancesCount", 0));
        globalScore.Set(SavedPrefs.GetFloat("GlobalScore", 0));
        danceTime.Set(SavedPrefs.GetFloat("DanceTime", 0));
        gameWithoutFails.Set(SavedPrefs.GetInt("GameWithoutFails", 0));
    }

    void Update()
    {
        if (gameStarted)
        {
            gameTime += Time.deltaTime;
            // During a round the character steadily loses speed, 1/22 per second, while AddScore
            // can push the speed either way.
            character.ChangeSpeed(-Time.deltaTime / 22);
            // maxGameTime is the clip length minus 3, so a 183 s track ends the round at 180 s
            // with byEndGame true, which is the only path here that records results.
            if (gameTime > maxGameTime.Value)
            {
                EndGame(true);
            }
        }
        else if (gameFinished && !recreation)
        {
            // recreationTime only grows here and is never reset in this class, so it sums all idle
            // time after the first finished round; Recreation is granted once.
            recreationTime += Time.deltaTime;
            if (recreationTime > 120)
            {
                recreation = true;
                MenuController.Instance.AddAchievementInstantly("Recreation");
            }
        }
    }

    void OnGUI()
    {
        if (gameStarted)
        {
            // The score is truncated for display, so 12.9 shows as 12♪.
            scoreText.text = ((int) score.Value) + "♪";
        }
    }

    public void AddScore(float f)
    {
        // Calls outside a round are ignored, including zone presses made after EndGame has cleared
        // gameStarted.
        if (gameStarted)
        {
            // Speed moves by one sixtieth of the score change: a press worth -0.4 lowers it by
            // about 0.0067.
            character.ChangeSpeed(f / 60);
            score.Change(f);
            character.UpdateScore(score.Value);
            // UpdateScore sees the raw value first; only afterwards is a negative total clamped
            // back to 0.
            if (score.Value < 0)
            {
                score.Set(0);
            }
        }
    }

    public void SelectLevel(string level, string author)
    {
        currentLevel = level;
        currentAuthor = author;
        // The per-level best is stored under MAX followed by the level name, and the Max line
        // appears only once a positive best exists.
        string maxID = "MAX" + currentLevel;
        int maxLocal = SavedPrefs.GetInt(maxID, 0);
        scoreText.text = "♫ " + currentLevel + " ♫\nBy " + currentAuthor;
        if (maxLocal > 0)
            scoreText.text += ("\nMax: " + maxLocal + "♪");
    }

    public void StartGameClick()
    {
        foreach (var joystick in joysticks)
            joystick.SetActive(true);
        MoveToCenter(true,StartGame);
    }

    private void StartGameTimer()
    {
        StartCoroutine(TimerCoroutine());
    }

    private void StartGame()
    {
        // The flag defaults to 1, so the tutorial plays until EndGame clears it after a round
        // scoring over 50; it lives in PlayerPrefs, not SavedPrefs.
        bool tutorialEnabled = PlayerPrefs.GetInt("needTutorial", 1) != 0;
        if (tutorialEnabled)
        {
            tutorial.enabled = true;
            tutorial.StartDemo(StartGameTimer);
        }
        else
        {
            tutorial.enabled = false;
            StartGameTimer();
        }            
    }

    private void StartGameplay()
    {
        fails = false;
        auidoSource.loop = false;
        auidoSource.Play();
        character.Dance();	
        score.Set(0);
        gameTime = 0;
        maxGameTime.Set(auidoSource.clip.length - 3);
        spawner.Reset();
        gameStarted = true;
        MenuController.Instance.ShowMenu();
    }

    public void AddFail()
    {
        fails = true;        
    }

    public void EndGame(bool byEndGame)
    {
        character.UpdateScore(0);
        string maxID = "MAX" + currentLevel;
        int maxLocal = SavedPrefs.GetInt(maxID, 0);
        foreach (var joystick in joysticks)
            joystick.SetActive(false);				
        // Clearing gameStarted first stops AddScore and Update from touching the round while
        // results are stored.
        gameStarted = false;
        // Results count only for a round that reached its time limit with a positive score; any
        // other call just ends the round, slides back and shows the stored best.
        if (byEndGame)
        {
            if (score.Value > 0)
            {		
                if (score.Value > 50)
                {
                    PlayerPrefs.SetInt("needTutorial", 0);
                }		
                gameFinished = true;
                SocialController.Instance.AddEnumerateAchievement("Meloman", currentLevel, levels.Count());
                // NewRecord needs an earlier positive best, so a first clear only stores the
                // record; maxLocal is updated too, so the text below shows the new best.
                if (score.Value > maxLocal)
                {
                    //NEW RECORD
                    if (maxLocal > 0)
                    {
                        SocialController.Instance.AddAchievement("NewRecord");
                    }
                    maxLocal = (int) score.Value;
                    SavedPrefs.SetInt(maxID, (int) score.Value);
                }
                danceCount.Change(1);
                SavedPrefs.SetInt("DancesCount", (int)danceCount.Value);

                // Thresholds are strict and nested: the 11th counted dance grants Guest, the 51st
                // StarOfDanceFloor and the 101st Master.
                if (danceCount.Value > 10)
                {
                    SocialController.Instance.AddAchievement("Guest");
                    if (danceCount.Value > 50)
                    {
                        SocialController.Instance.AddAchievement("StarOfDanceFloor");
                        if (danceCount.Value > 100)
                        {
                            SocialController.Instance.AddAchievement("Master");
                        }
                    }
                }   
                
                // fails is cleared in StartGameplay and set only by AddFail, so Accuracy needs a
                // whole round without a single AddFail call.
                if (!fails)
                {
                    SocialController.Instance.AddAchievement("Accuracy");
                    gameWithoutFails.Change(1);
                    SavedPrefs.SetInt("GameWithoutFails", (int)gameWithoutFails.Value);
                    SocialController.Instance.SendScore("ACS", (long) gameWithoutFails.Value);
                }

                globalScore.Change(score.Value);
                danceTime.Change(gameTime);
                SavedPrefs.SetFloat("GlobalScore",globalScore.Value);
                SavedPrefs.SetFloat("DanceTime", danceTime.Value);
                SocialController.Instance.SendScore("Mastery", (long) (globalScore.Value));
                SocialController.Instance.SendScore("Fame", (long) (danceCount.Value));
                // Dance time is kept in seconds and sent in milliseconds.
                SocialController.Instance.SendScore("DurationOfDances", (long) (danceTime.Value*1000));

                SocialController.Instance.AddAchievement("FirstDance");
                // Each tier requires every lower one: a score of 1200 grants Newbie, Professional
                // and Star, but not Superstar.
                if (score.Value > 100)
                {
                    SocialController.Instance.AddAchievement("Newbie");
                    if (score.Value > 500)
                    {
                        SocialController.Instance.AddAchievement("Professional");
                        if (score.Value > 1000)
                        {
                            SocialController.Instance.AddAchievement("Star");
                            if (score.Value > 1500)
                            {
                                SocialController.Instance.AddAchievement("Superstar");
                                if (score.Value > 2000)
                                {
                                    SocialController.Instance.AddAchievement("Legend");
                                    if (score.Value > 2600)
                                    {
                                        SocialController.Instance.AddAchievement("GodOfDances");
                                    }
                                }
                            }
                        }
                    }
                }
                // This depends only on the track: any clip longer than 123 s passes.
                if (maxGameTime.Value > 120)
                {
                    SocialController.Instance.AddAchievement("Shustrick");
                }

                // gameNum is bumped after each completed slide back, so it reads 5 once four
                // earlier rounds have ended and returned.
                if (gameNum == 5)
                {
                    SocialController.Instance.AddAchievement("Dancer");
                }
                
                // CNT followed by the level name counts positive finishes of that track; the 11th
                // grants FavoriteMusic.
                string cntID = "CNT" + currentLevel;
                int cntLocal = SavedPrefs.GetInt(cntID, 0);
                cntLocal++;
                SavedPrefs.SetInt(cntID, cntLocal);
                if (cntLocal > 10)
                {
                    SocialController.Instance.AddAchievement("FavoriteMusic");
                }                    
                SocialController.Instance.UpdateAchievements();
            }
        }
        MenuController.Instance.HideMenu();
        // Unlike SelectLevel, this always shows the Max line, even when the best is still 0.
        scoreText.text = "♫ " + currentLevel + " ♫\nBy " + currentAuthor + "\nMax: " + maxLocal + "♪";
        spawner.Stop();		
        MoveBack(true, ShowAddAfterGame);
    }

    private void ShowAddAfterGame()
    {
        // The increment comes before the check, so the first finished game gives 2 and shows an
        // ad, and every second game after that does too.
        gameNum++;
        if (gameNum%2 == 0)
        {
            MenuController.Instance.ShowInterstitial();            
        }
    }

    public void MoveToCenter(bool anim, Action callBack)
    {
        // While a slide runs the request is dropped entirely, callback included, so StartGame or
        // ShowAddAfterGame would not run.
        if (!locked)
        {
            if (anim)
                character.Jump();
            scoreText.alignment = TextAnchor.MiddleCenter;
            // The targets are the character's world position, the UI panel shifted 2000 units
            // left, and the score text at x 0 at its current height.
            StartCoroutine(StartMoving(new Vector3(0.45f, -0.9f, 0), 
                                       new Vector3(-2000, 0, 0),
                                       new Vector3(0, scoreText.transform.localPosition.y, 0),
                                       callBack));			
        }
    }


    public void MoveBack(bool anim, Action callBack)
    {
        if (!locked)
        {
            if (anim)
                character.Jump();
            scoreText.fontSize = 50;
            scoreText.alignment = TextAnchor.MiddleLeft;
            StartCoroutine(StartMoving(new Vector3(2.3f, -0.7f, 0), 
                                       new Vector3(-965, 0, 0),
                                       new Vector3(400, scoreText.transform.localPosition.y, 0),
                                       callBack));			
        }
    }

    private IEnumerator TimerCoroutine()
    {		
        scoreText.text = "3";
        // WaitForSeconds resumes no sooner than the next frame, so each growth step takes at least
        // one frame and the countdown's length depends on frame rate.
        for (int size = 50; size < 90; size++)
        {
            scoreText.fontSize = size;            
            yield return new WaitForSeconds(0.01f);
        }
        scoreText.text = "2";
        for (int size = 50; size < 100; size++)
        {
            scoreText.fontSize = size;
            yield return new WaitForSeconds(0.005f);
        }
        scoreText.text = "1";
        for (int size = 50; size < 110; size++)
        {
            scoreText.fontSize = size;
            yield return new WaitForSeconds(0.002f);
        }
        scoreText.text = "0♪";
        scoreText.fontSize = 60;
        StartGameplay();        
    }    

    private IEnumerator StartMoving(Vector3 characterPosition, Vector3 UIposition, Vector3 scorePosition, Action callBack)
    {
        if (!locked)
        {
            locked = true;
            var startCharacterPosition = character.transform.position;
            var startUIPosition = UI.localPosition;
            var startScorePosition = scoreText.transform.localPosition;
            // i steps through 0, 0.03 … 0.99, about 34 interpolation steps from the positions
            // captured before the loop.
            for (float i = 0; i < 1; i += 0.03f)
            {
                character.transform.position = Vector3.Lerp(startCharacterPosition, characterPosition, i);
                UI.localPosition = Vector3.Lerp(startUIPosition, UIposition, i);
                scoreText.transform.localPosition = Vector3.Lerp(startScorePosition, scorePosition, i);
                yield return new WaitForSeconds(0.005f);
            }
            // The callback runs while locked is still set, so a MoveToCenter or MoveBack called
            // from it is ignored.
            if (callBack != null)
            {
                callBack();
            }
            locked = false;
        }
    }
}
