/*
 * Simulates a weekly leaderboard kept in PlayerPrefs: 29 generated rivals stored under indexed
 * name and score keys, plus the player's best score. SubmitScore drives it. ConfirmLeaderBoard
 * loads the list and reseeds the rivals when needed, a higher score replaces the stored best, and
 * UpdateBATScore pushes rivals above a player who keeps leading. GetLocalFakeData rebuilds and
 * sorts fakeLocalScoreList from the stored values. AddLocalBATScore, InitLeaderBoard and
 * SubmitScore call it after writing, so the list matches PlayerPrefs.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
    
public class FakeLeaderBoard : MonoBehaviour
{
    private const int leaderBoardCount = 30;
    /// <summary>
    /// Compared with DayOfWeek as an int, so 0 makes Sunday the reseeding day.
    /// </summary>
    private const int scoreUpdateDay = 0;
    public static FakeLeaderBoard instance;
    public List<LeaderBoardInOne.LeaderBoardData> fakeLocalScoreList;

    /// <summary>
    /// The number of leads in a row the player may hold before rivals are raised, so the third
    /// consecutive lead triggers it.
    /// </summary>
    private int maxPlayerContinuousFirst = 2;

    private bool HasInitedFakeLeaderBoard
    {
        get {
            return PlayerPrefs.GetInt("HasInitedFakeLeaderBoard", 0) == 1 ? true : false;
        }
        set{
            if(value)
                PlayerPrefs.SetInt("HasInitedFakeLeaderBoard",1);
            else
                PlayerPrefs.SetInt("HasInitedFakeLeaderBoard",0);
        }
    }

    private int PlayerContinuousFirst
    {
        get{return PlayerPrefs.GetInt("LocalPlayerContinuousFirst", 0);}
        set{ PlayerPrefs.SetInt("LocalPlayerContinuousFirst", value); }
    }

    /// <summary>
    /// Day of the month (1 to 31) of the last stored best. It is -1 by default, so a device with no
    /// record counts as a new day.
    /// </summary>
    private int PlayerScroePreviousDay{
        get{ return PlayerPrefs.GetInt("LocalPlayerScroePreviousDay", -1); }
        set{PlayerPrefs.SetInt("LocalPlayerScroePreviousDay", value); }
    }


    private int PlayerPreviousScroe{
        get { return PlayerPrefs.GetInt("LocalPlayerPreviousScroe", 0);}
        // Every write, including resets to 0, also stamps today's day of the month.
        set{ PlayerPrefs.SetInt("LocalPlayerPreviousScroe", value);
            PlayerScroePreviousDay = DateTime.Now.Day;
        }
    }

    void Awake()
    {
        instance = this;
	}

  

    public void ClearData(){
        PlayerPreviousScroe = 0;
        // Zeroes scores for slots 0 to 28 but keeps the stored names.
        for (int i = 0; i < leaderBoardCount-1; i++)
        {
            PlayerPrefs.SetInt("LocalBAT_" + i + "_Score", 0);
        }    
        HasInitedFakeLeaderBoard = false;
    }

    bool IsNewLeaderBoardCycle()
    {
        int weekDay = (int)DateTime.Now.DayOfWeek;
        if (weekDay == scoreUpdateDay)
            return true;
        return false;
    }

    bool IsNewDayAfterPreviousSubmitScore()
    {
        int today = 0;
        today = DateTime.Now.Day;
        if (today != PlayerScroePreviousDay)
            return true;
        return false;
    }

    public void GetLocalFakeData()
    {
        fakeLocalScoreList = new List<LeaderBoardInOne.LeaderBoardData>();
        for (int i = 0; i < leaderBoardCount - 1; i++)
        {

            var fakeName = RandomName.GenerateSurname();
            // A fresh surname is the fallback. When it comes back unchanged, the slot had no
            // stored name (or matched by chance), and the name is saved so it persists across
            // calls.
            var localName = PlayerPrefs.GetString("LocalBAT_" + i + "_Name",fakeName);
            if(fakeName == localName)
            {
                PlayerPrefs.SetString("LocalBAT_" + i + "_Name", fakeName);
            }
            // An unseeded slot defaults to its own index, 0 to 28.
            var score = PlayerPrefs.GetInt("LocalBAT_" + i + "_Score", i);

            var batData = new LeaderBoardInOne.LeaderBoardData(-1, "BAT", localName , score, true,1,1);

            fakeLocalScoreList.Add(batData);

        }
        var playerName = PlayerEquipManager.GetPlayerName();
        // The player's entry is the only one with IsBAT false, and it carries the stored best
        // score.
        var meData = new LeaderBoardInOne.LeaderBoardData(0, WP8Utility.WP8Utility.GetDeviceUniqueId(),  playerName ,PlayerPreviousScroe, false,1,1);

        fakeLocalScoreList.Add(meData);
        // UpdateBATScore reads index 0 of the sorted list as the leader.
        fakeLocalScoreList.Sort(new LeaderBoardInOne.ScoreComparer());

    }


    public void AddLocalBATScore(int theScore)
    {
        // Rivals land in [theScore, 1.2×theScore) because integer Random.Range excludes the
        // maximum; for 1000, each new score is 1000 to 1199.
        int maxScore = (int)(theScore * 1.2);
        int minScore = theScore;
        // Picks 1 to 9 distinct slots; the loop retries duplicate indices until that many are set.
        int changeTimes = UnityEngine.Random.Range(1,10);
        List<int> BATIndexList = new List<int>();
        while (changeTimes > BATIndexList.Count)
        {
            int index = UnityEngine.Random.Range(0, leaderBoardCount-1);
            if (BATIndexList.Contains(index))
                continue;
            int newScore = UnityEngine.Random.Range(minScore, maxScore);
            BATIndexList.Add(index);
            PlayerPrefs.SetInt("LocalBAT_" + index + "_Score", newScore);
        }
        GetLocalFakeData();
        PlayerContinuousFirst = 0;
    }

    private void InitLeaderBoard(int thePlayerScore)
    {
        // For a player score of 500, rivals get 250 to 549.
        int maxScore = (int)(thePlayerScore * 1.1);
        int minScore = thePlayerScore / 2;
        for (int i = 0; i < (leaderBoardCount-1); i++)
        {
            int score = UnityEngine.Random.Range(minScore, maxScore);
            var name = RandomName.GenerateSurname();
            PlayerPrefs.SetString("LocalBAT_" + i + "_Name", name);
            PlayerPrefs.SetInt("LocalBAT_" + i + "_Score", score);
        }
        var playerName = PlayerEquipManager.GetPlayerName();
        PlayerPreviousScroe = 0;
        var meData = new LeaderBoardInOne.LeaderBoardData(0, WP8Utility.WP8Utility.GetDeviceUniqueId(),  playerName , PlayerPreviousScroe, false,1,1);
        fakeLocalScoreList.Add(meData);
        GetLocalFakeData();
        PlayerContinuousFirst = 0;
        HasInitedFakeLeaderBoard = true;
    }

    private void InitLeaderBoard()
    {
        // With no stored best, rivals are seeded around 500; otherwise they are seeded around the
        // current best, before it is reset to 0.
        int defaultScore = 500;
        if (PlayerPreviousScroe == 0)
        {
            InitLeaderBoard(defaultScore);
        }
        else
            InitLeaderBoard(PlayerPreviousScroe);
    }

  

    public void ConfirmLeaderBoard()
    {
        // Loading first makes fakeLocalScoreList non-null before InitLeaderBoard adds to it.
        GetLocalFakeData();
        // Reseeds on Sunday unless a best was already stamped today, so repeated Sunday
        // submissions reseed only once.
        if (IsNewLeaderBoardCycle() && IsNewDayAfterPreviousSubmitScore())
        {
            InitLeaderBoard();
        }
        if (!HasInitedFakeLeaderBoard)
        {
            InitLeaderBoard();
        }
    }

    public void UpdateBATScore()
    {
        var firstScore = fakeLocalScoreList[0];
        if (!firstScore.IsBAT)
            PlayerContinuousFirst++;
        else
            PlayerContinuousFirst = 0;
        // Once the player has led on more than 2 submissions in a row, rivals are raised past the
        // leader and the count restarts.
        if (maxPlayerContinuousFirst < PlayerContinuousFirst)
        {
            AddLocalBATScore(firstScore.PlayerScore);
        }
    }

    public void SubmitScore(string theName, int theScore)
    {
        ConfirmLeaderBoard();
        // Only a higher score is kept, so the player's entry shows their best.
        if (theScore > PlayerPreviousScroe)
        {
            PlayerPreviousScroe = theScore;
            GetLocalFakeData();
        }
        UpdateBATScore();
    }

    public LeaderBoardInOne.LeaderBoardData GetPlayerScore()
    {
        foreach (LeaderBoardInOne.LeaderBoardData data in fakeLocalScoreList)
        {
            if (!data.IsBAT)
                return data;
        }
        // Returns a fallback with score 0 if the list holds no player entry.
        return new LeaderBoardInOne.LeaderBoardData(0, WP8Utility.WP8Utility.GetDeviceUniqueId(), PlayerEquipManager.GetPlayerName() , 0, false,1,1);
    }
}
