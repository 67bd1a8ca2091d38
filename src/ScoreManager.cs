/*
 * Keeps score for one player's ten-frame bowling game, driven by Messenger events. Each Pin_Fell
 * adds one to the current ball's count and marks that pin down, and may broadcast strike or spare
 * events as the count reaches a mark; Roll_Complete then stores the ball in the current
 * FrameScore, passes it back as a bonus to earlier strikes or spares, and moves on to the next
 * ball, the next frame, a tenth-frame fill ball or the end of the game. The 1-based fields frame
 * and roll and the per-ball counts are the state all these methods share. At the end, flags
 * tracked frame by frame decide which notable-game events go out.
 */
using UnityEngine;
using System;

public class ScoreManager : MonoBehaviour {

    /// <summary>
    /// Pins knocked down by each ball of the current frame, indexed roll - 1; the third slot serves
    /// only the tenth frame.
    /// </summary>
    int[] rollScores = new int[3];
    public int roll;
    /// <summary>
    /// The initial 8 is overwritten: StartNewGame sets 0 and NewFrame advances to 1.
    /// </summary>
    public int frame = 8;
    private bool cleanGame = true;  // if got any misses
    private bool hardway200 = true; // strikes/spares in the right order
    /// <summary>
    /// Runs across games, since StartNewGame does not reset it; each frame stores the running count
    /// in BallsRolled.
    /// </summary>
    public int TotalBallsRolled;
    /// <summary>
    /// Indexed pin number - 1; true once that pin has fallen in the current rack.
    /// </summary>
    public bool[] pinKDStatus;
    public FrameScore[] frameScores = new FrameScore[10];
    /// <summary>
    /// Reset only by a non-strike ball, so the count carries across frames.
    /// </summary>
    private int strikeCounter; //consecutive strikes
    private static ScoreManager _instance;
    /// <summary>
    /// Returns the ScoreManager found in the scene, or adds one to a new GameObject if none exists,
    /// and caches it.
    /// </summary>
    public static ScoreManager Instance
    {
        get
        {
            if (!_instance)
            {
                _instance = GameObject.FindObjectOfType(typeof(ScoreManager)) as ScoreManager;

                if (!_instance)
                {
                    var container = new GameObject("ScoreManager_Container");
                    _instance = container.AddComponent(typeof(ScoreManager)) as ScoreManager;
                }
            }

            return _instance;
        }
    }
    /// <summary>
    /// Bitmask of the pins still standing for the second ball, built in NewRoll and sent with the
    /// conversion events.
    /// </summary>
    private int leave;  // pin leaving value on spare conversions

	// Use this for initialization
	void Start () {
        // Start runs after Awake, so StartNewGame is already listening when Game_NewGame goes out
        // below, and the frames exist before it resets them.
        pinKDStatus = new bool[10];
        for (int cnt = 0; cnt < 10; cnt++)
        {
            frameScores[cnt] = new FrameScore(cnt + 1);
        }

        Messenger.Broadcast(GameEvents.Game_NewGame);
    }

    void Awake()
    {
        // The three handlers stay registered for the component's lifetime; OnDestroy removes the
        // same three.
        Messenger<int>.AddListener(GameEvents.Pin_Fell, PinFallHandler);
        Messenger.AddListener(GameEvents.Game_NewGame, StartNewGame);
        Messenger.AddListener(GameEvents.Roll_Complete, RollComplete);
    }

    void OnDestroy()
    {
        Messenger<int>.RemoveListener(GameEvents.Pin_Fell, PinFallHandler);
        Messenger.RemoveListener(GameEvents.Game_NewGame, StartNewGame);
        Messenger.RemoveListener(GameEvents.Roll_Complete, RollComplete);
    }

    // Update is called once per frame
    void Update () {
	
	}

    void resetPinStatus()
    {
        for (int cnt = 0; cnt < pinKDStatus.Length; cnt++)
        {
            this.pinKDStatus[cnt] = false;
        }
    }

    void resetRollScores()
    {
        rollScores[0] = 0;
        rollScores[1] = 0;
        rollScores[2] = 0;
    }

    public void StartNewGame()
    {
        resetPinStatus();

        foreach(FrameScore fs in frameScores)
        {
            if (fs != null)
            {
                fs.ResetScore();
            }
        }

        strikeCounter = 0;

        // Setting 0 makes NewFrame reset the clean-game flags and then advance to frame 1.
        frame = 0;
        resetRollScores();


        NewFrame();
    }

    public void NewFrame()
    {
        // Tracking runs before frame++, so it judges the frame just finished.
        updateFullGameTracking();
        resetPinStatus();
        resetRollScores();

        roll = 1;
        frame++;
        Messenger.Broadcast(GameEvents.Game_NewFrame);
    }

    private void updateFullGameTracking()
    {
        if (frame == 0)
        {
            //reset bests
            cleanGame = true;
            hardway200 = true;
        }
        else
        {
            // Once cleanGame is false, no later frame is checked and both flags stay false.
            if (cleanGame)
            {
                // lastFrame is the index of the frame just finished and twoFramesAgo the one
                // before it; a frame with neither strike nor spare clears both flags.
                int lastFrame = frame - 1;
                int twoFramesAgo = frame - 2;

                if (frameScores[lastFrame].IsSpare || frameScores[lastFrame].IsStrike)
                {
                    //game not yet struck out... keep track of hard way
                    if (hardway200 && frame > 1)
                    {
                        //still counts if any of these conditions are not met:
                        if (!frameScores[lastFrame].IsSpare || !frameScores[twoFramesAgo].IsStrike)
                        {
                            // Hardway survives only when marks alternate, a spare after a strike
                            // or a strike after a spare. Example: X then / keeps it; X then X, or
                            // / then /, clears it. The first frame has no earlier one and is not
                            // checked.
                            if (!frameScores[lastFrame].IsStrike || !frameScores[twoFramesAgo].IsSpare)
                            {
                                hardway200 = false;
                            }
                        }
                    }
                }
                else
                {
                    cleanGame = false;
                    hardway200 = false;
                }
            }
            //else... balls may still check out... who knows...
        }
    }
    public void NewRoll()
    {
        roll++;
        leave = 0;
        // Pins are not reset here; each pin still standing adds 2 to the power of its index, so
        // every leave has a distinct value from 0 to 1023. Example: pins 7 and 10 standing give 64
        // + 512 = 576.
        for(int i = 0; i < 10; i++)
        {
            if(pinKDStatus[i] == false)
            {
                leave += (int)Math.Pow(2, i);  //ensures the numbers are unique for remaining pins
            }
        }

        Debug.Log(string.Format("NewRoll(), Leave:{0}", leave));

        Messenger.Broadcast(GameEvents.Game_NewRoll);
    }

    public void ExtraRoll()
    {
        // Resets the pins for another tenth-frame ball but keeps rollScores, so the next ball's
        // checks can still read the earlier balls; frame is not advanced.
        roll++;
        resetPinStatus();
        Messenger.Broadcast(GameEvents.Game_NewFrame);
    }

    public void RollComplete()
    {
        // Counted before CalcResults so the frame records this ball in BallsRolled.
        TotalBallsRolled++;
        CalcResults();
    }
    /// <summary>
    /// handle spare scores here
    /// if roll1 is less than 10
    ///    ifrollTotal == 10
    ///     FrameScores[frame].IsSpare = true;
    /// </summary>
    /// <param name="currentScore"></param>
    private void CheckForSpareExtra(int currentScore)
    {
        // Called with a frame's first ball: if the frame before was a spare, this ball becomes its
        // bonus. A zero ball leaves the bonus untouched.
        if(frame > 1 && currentScore > 0)
        {
            int cellindex = frame - 2;
            if (frameScores[cellindex].IsSpare)
            {
                frameScores[cellindex].SpareScore = currentScore;
            }
        }
    }

    private void UpdateGameEvents()
    {
        if (cleanGame)
        {
        }
    }
    /* Strike scoring
     * frame, roll = result
     * cell = frame - 1
     * frameresults on cell are empty until
     * strike counter is set to zero
     * roll == 2
     *      prior cell.IsStrike == 2
     *      this cell.strikecounter = 1
     * roll = 2
     *      prior cell.IsStrike == 2
     *      this cell.strikecounter = 2
     * roll = 3
     *      prior cell.IsStrike == 2
     *      2 cells back.IsStrike==2
     *      this cell.strikecounter = 3
     * */ 
    private void CheckForStrikeExtra(int currentScore, int roll)
    {
        // Zero balls write nothing. A first ball is the first bonus of a strike in the frame
        // before and the second bonus of a strike two frames back; a second ball is the second
        // bonus of a strike in the frame before. Example: strikes in frames 3 and 4, then 7 on
        // frame 5's first ball: frame 4 gets StrikeScore1 = 7 and frame 3 StrikeScore2 = 7, frame
        // 3's StrikeScore1 having been set to 10 by frame 4's strike.
        if (currentScore > 0)
        {
            if (frame > 1 && roll == 1)
            {
                int prevcell = frame - 2;
                
                if (frameScores[prevcell].IsStrike)
                {
                    frameScores[prevcell].StrikeScore1 = currentScore;
                    if (frame > 2)
                    {
                        int priorcell = frame - 3;
                        if (frameScores[priorcell].IsStrike)
                        {
                            frameScores[priorcell].StrikeScore2 = currentScore;
                        }
                    }
                }
            }
            else if (frame > 1 && roll == 2)
            {
                int cellindex = frame - 2;
                if (frameScores[cellindex].IsStrike)
                {
                    frameScores[cellindex].StrikeScore2 = currentScore;
                }
            }
        }
    }

    public void CalcResults()
    {
        // frame and roll are 1-based, so both are shifted to array indexes here.
        int cellindex = frame - 1;
        int rollindex = roll - 1;

        frameScores[cellindex].BallsRolled = TotalBallsRolled;

        if (roll == 1)
        {
            frameScores[cellindex].LastBallPlayed = 1;
            frameScores[cellindex].Roll1Score = rollScores[rollindex];
            CheckForSpareExtra(frameScores[cellindex].Roll1Score);
            CheckForStrikeExtra(frameScores[cellindex].Roll1Score, roll);
            // A first-ball 10 ends the frame, except in the tenth, where ExtraRoll resets the pins
            // for ball two.
            if (rollScores[rollindex] == 10)
            {
                frameScores[cellindex].IsStrike = true;
                if (frame == 10)
                {
                    ExtraRoll();
                }
                else
                {
                    NewFrame();
                }
            }
            else
            {
                // Any non-strike first ball breaks the consecutive-strike count.
                strikeCounter = 0;
                NewRoll();
            }
        }
        else if (roll == 2)
        {
            frameScores[cellindex].LastBallPlayed = 2;
            // In the tenth after a strike, the second ball is stored as the strike's first bonus
            // instead of Roll2Score, and the strike count keeps running.
            if (frame == 10 && frameScores[cellindex].IsStrike)
            {
                frameScores[cellindex].StrikeScore1 = rollScores[rollindex];
            }
            else
            {
                strikeCounter = 0;
                frameScores[cellindex].Roll2Score = rollScores[rollindex];
            }
            CheckForStrikeExtra(rollScores[rollindex], roll);

            // The IsStrike test keeps a tenth-frame strike from being counted as a spare as well.
            if (frameScores[cellindex].Roll2Score + frameScores[cellindex].Roll1Score == 10
                && frameScores[cellindex].IsStrike == false)
            {
                frameScores[cellindex].IsSpare = true;
            }

            // Tenth frame: a spare, or a strike followed by another 10, gets fresh pins for ball
            // three; a strike followed by less leaves the pins standing; an open frame ends the
            // game.
            if (frame == 10)
            {
                if (frameScores[cellindex].IsSpare)
                {
                    ExtraRoll();
                }
                else if (frameScores[cellindex].IsStrike)
                {
                    if (rollScores[rollindex] == 10)
                    {
                        ExtraRoll();
                    }
                    else
                    {
                        NewRoll();
                    }
                }
                else
                {
                    EndGame();
                }
            }
            else
            {
                NewFrame();
            }
        }
        else if (roll == 3)
        {
            // Only the tenth frame reaches a third ball; it becomes the spare bonus or the
            // strike's second bonus, and the game ends.
            frameScores[cellindex].LastBallPlayed = 3;
            if (frameScores[cellindex].IsSpare)
            {
                strikeCounter = 0;
                frameScores[cellindex].SpareScore = rollScores[rollindex];
            }
            else if (frameScores[cellindex].IsStrike)
            {
                frameScores[cellindex].StrikeScore2 = rollScores[rollindex];
            }
            EndGame();
        }

        // Sent after the frame or roll has already advanced, so listeners see the state for the
        // next ball.
        Messenger.Broadcast(GameEvents.Score_Updated);
    }

    public void EndGame()
    {
        Debug.Log("ScoreManager::EndGame");
        // The tenth frame counts for the notable results too; NewFrame does this for the others.
        updateFullGameTracking();

        // Each check is independent, so one game can raise several events; a 300 also passes the
        // 200-and-over check.
        int totscore = CurrentTotal();
        if (totscore == 300)
        {
            Messenger<int>.Broadcast(GameEvents.GameResult_NotableGame, (int)NotableGame.Perfection); //Perfect Game 
        }
        if (hardway200)
        {
            Messenger<int>.Broadcast(GameEvents.GameResult_NotableGame, (int)NotableGame.Hardway200); //"Hardway" 200+ game
        }
        if (totscore >= 200)
        {
            Messenger<int>.Broadcast(GameEvents.GameResult_NotableGame, (int)NotableGame.TwoHundy); //200+ game
        }
        if (totscore == 200)
        {
            Messenger<int>.Broadcast(GameEvents.GameResult_NotableGame, (int)NotableGame.Deuce); //Lucky 200 game
        }
        if (cleanGame)
        {
            Messenger<int>.Broadcast(GameEvents.GameResult_NotableGame, (int)NotableGame.CleanGame); //Clean game
        }

        Messenger.Broadcast(GameEvents.Game_EndGame);
    }

    public void PinFallHandler(int pinNumber)
    {
        // Pin numbers outside 1 to 10 are ignored. Each fallen pin arrives on its own, so the
        // current ball's count rises one at a time and a mark is broadcast as it reaches 10.
        if (pinNumber > 0 && pinNumber < 11)
        {
            pinKDStatus[pinNumber - 1] = true;
            rollScores[roll - 1]++;

            // Ten on a fresh rack broadcasts a strike: a first ball, or the tenth frame's second or
            // third ball after a mark. Ten after a ball that knocked none is a spare.
            if (rollScores[roll - 1] == 10 && (roll == 1 || rollScores[roll - 2] > 0))
            {
                //strike.... strike master!!
                BroadcastStrike();
            }
            else if (roll == 2 && rollScores[roll - 1] + rollScores[roll - 2] == 10)
            {
                //send info along to streamers... I mean autoball... I mean Leaver
                Messenger<int>.Broadcast(GameEvents.RollResult_Conversion, leave);
                Messenger.Broadcast(GameEvents.Pin_Spare);
            }
            else if (roll == 3 && frameScores[9].IsStrike && rollScores[roll - 1] + rollScores[roll - 2] == 10)
            {
                //implies spare on the last frame... send info along
                Messenger<int>.Broadcast(GameEvents.RollResult_Conversion, leave);
                Messenger.Broadcast(GameEvents.Pin_Spare);
            }
        }
    }

    private void BroadcastStrike()
    {
        //special case mark that happens every time there is a strike, doesn't break combo meters
        strikeCounter++;

        // Counts 1 to 4 each have their own event; from the fifth strike in a row only the two
        // events below go out, with Pin_Bagger carrying the count, for example 5.
        switch(strikeCounter)
        {
            case 1:
                Messenger.Broadcast(GameEvents.Pin_Strike); 
                break;
            case 2:
                Messenger.Broadcast(GameEvents.Pin_Double);
                break;
            case 3:
                Messenger.Broadcast(GameEvents.Pin_Turkey);
                break;
            case 4:
                Messenger.Broadcast(GameEvents.Pin_Hambone);
                break;
            default:
                break;  //keep sending the bagger event
            
        }
        Messenger.Broadcast(GameEvents.Pin_AnyStrike);
        Messenger<int>.Broadcast(GameEvents.Pin_Bagger, strikeCounter); // nth bagger in a row
    }

    public int CurrentTotal()
    {
        int total = 0;

        // Null frames, present before Start has run, count as 0.
        for(int i = 0; i < frameScores.Length; i++)
        {
            if (frameScores[i] != null)
            {
                total += frameScores[i].Score;
            }
        }

        return total;
    }

    public int FrameTotal(int frame)
    {
        // Sums the first frame frames, e.g. FrameTotal(3) adds indexes 0 to 2; values above 10
        // stop at the array length. The parameter hides the field of the same name.
        int total = 0;

        for (int i = 0; i < frameScores.Length &&  i < frame; i++)
        {
            if (frameScores[i] != null)
            {
                total += frameScores[i].Score;
            }
        }

        return total;
    }
}
