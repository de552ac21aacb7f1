/*
 * Runs the washer station's bubble-popping mini game and its results flow. OpenWasher shows the
 * start screen, and StartBubbleGame resets the score and starts a timer that Update checks each
 * frame. When the time runs out, BubbleGameFinished shows the score and a leaderboard position
 * computed from PlayFabManager data. Next leads to a contact form, and submitting it logs in,
 * stores the email and publishes finalScore through PlayFabManager before a thank-you screen
 * appears. Closing returns to the home buttons, and a separate configuration button cycles
 * highlight dots while calling the StationOneControllerScript found by tag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.UI;

public class ARS1WasherGuiScript : GenericPanel
{

    [Header("UIPanel")]
    public GameObject bubbleGameButton;
    public GameObject homeButtons;

    [Header("AFTERClickPanel")]
    public GameObject startGameButton;
    public GameObject instruction;

    [Header("GameStartedPanel")]
    public GameObject scoreHolder;
    public GameObject timer;
    public Image timerImg;
    public Text scoreText;

    [Header("FinishPanel")]
    public GameObject closeButton;
    public GameObject hideObjects;
    public GameObject ThanksText;
    public Toggle agreementToggle;
    public GameObject winPrizes;
    public GameObject finishPanel;
    public GameObject almostText;
    public GameObject wowText;
    public GameObject nextButton;
    public GameObject submitButton;
    public GameObject leaderboard;
    public GameObject inputStuff;
    public Text bubblesPoppedText;
    public Text dailyRankingtext;
    public Text leaderbordsText;
    public InputField fullNameField;
    public InputField eMailorPhone;
    StationOneControllerScript stationController;
    /// <summary>
    /// Game length in seconds, compared in Update against Time.time differences and used as the
    /// upper end of the timer fill range.
    /// </summary>
    float bubbleGameDuration = 20;
    float bubbleStartTime;
    bool playingGame = false;
    int bubblePopScore = 0;
    int finalScore = 0;
    bool internet = true;
    /// <summary>
    /// Starts at -1 so the first ConfigurationButtonClicked increments it to 0, the first dot.
    /// </summary>
    int selectedConfig = -1;
    /// <summary>
    /// Position computed in BubbleGameFinished, counted from 1; values above 5 are shown as
    /// "&gt;5".
    /// </summary>
    int lPos;
    private static Color32 SoldetorGreen = new Color32(0, 177, 170, 255);

    public List<Button> buttons;
    public List<Image> navDots;

    /// <summary>
    /// Sets every dot to white so that only the dot coloured afterwards shows SoldetorGreen.
    /// </summary>
    void WhiteDots()
    {
        foreach (Image im in navDots)
        {
            im.color = Color.white;
        }
    }

    public void ActivateButtons(bool activate)
    {
        foreach (Button b in buttons)
        {
            b.interactable = activate;
        }
    }

    /// <summary>
    /// Looks the station up by the "AR_S1" tag on every call, and each handler refreshes
    /// stationController through it rather than reusing an earlier lookup.
    /// </summary>
    public StationOneControllerScript getStationController()
    {
        return GameObject.FindGameObjectWithTag("AR_S1").GetComponent<StationOneControllerScript>();
    }

    public void StartBubbleGame()
    {
        // Clears the previous round's contact entry, so SubmitButtonClicked checks only what is
        // typed for this score.
        eMailorPhone.text = string.Empty;
        instruction.SetActive(false);
        startGameButton.SetActive(false);
        timer.SetActive(true);
        scoreHolder.SetActive(true);
        // The score and start time are reset before playingGame turns true, so the next Update
        // measures elapsed time from this moment.
        bubblePopScore = 0;
        bubbleStartTime = Time.time;
        playingGame = true;
        stationController = getStationController();
        stationController.StopFingerController();

        stationController.StartBubbleGame(bubbleGameDuration);
        stationController.HideFeatures();

    }

    public void OpenWasher()
    {
         // Stats are requested when the washer opens, and BubbleGameFinished later reads
         // getResultScores and getLeaderboard from the same manager.
         PlayFabManager.instance.GetStats();
        stationController = getStationController();
        stationController.OpenDoor();
        stationController.HideFeatures();

		PrepareSceneForBubble (true);
    }

	/// <summary>
	/// Passing true hides the home and bubble-game buttons and shows the start button and
	/// instructions, while passing false restores the home state.
	/// </summary>
	private void PrepareSceneForBubble(bool into){
		homeButtons.SetActive (!into);
		bubbleGameButton.SetActive(!into);
		startGameButton.SetActive (into);
		instruction.SetActive (into);
	}

    public void AgreementLink(string link)
    {
        Application.OpenURL(link);

    }

    public void BubblePopped()
    {
        SoundPlayer.instance.PlayBubblePop();
        bubblePopScore++;
        updateScore();
    }

    void updateScore()
    {
        if (scoreText != null)
        {
            scoreText.text = bubblePopScore.ToString();
        }
    }

    public void BubbleGameFinished()
    {
        if (internet)
        {
            string s = PlayFabManager.instance.getResultScores;
            int[] leaderboard = PlayFabManager.instance.getLeaderboard;
            // Starts at 6 and drops by one for each leaderboard entry, taken from the end, that
            // the score strictly beats, stopping at the first entry at least equal to it. For
            // [50,40,30,20,10] and a score of 35, the entries 10, 20 and 30 are beaten and 40
            // stops the loop, giving 3. A score of 60 gives 1, while a score of 10 or less, or an
            // empty array, leaves 6.
            lPos = 6;
            for (int i = leaderboard.Length; i > 0; i--)
            {
                if (bubblePopScore <= leaderboard[i - 1])
                {
                    break;
                }
                lPos -= 1;
            }

            bubblesPoppedText.text = bubblePopScore.ToString();

            if (lPos > 5)
            {
                dailyRankingtext.text = ">5";

            }
            else
            {
                dailyRankingtext.text = lPos.ToString();
            }

            Debug.Log("your position" + lPos);
            Debug.Log(s);


            leaderbordsText.text = s;
        }

        stationController = getStationController();

        scoreHolder.SetActive(false);
        timer.SetActive(false);
        nextButton.SetActive(true);
        // A position of 1 or lower shows the wow text, and any other position shows the almost
        // text.
        if (lPos <= 1)
        {
            almostText.SetActive(false);
            wowText.SetActive(true);
        }
        else
        {
            almostText.SetActive(true);
            wowText.SetActive(false);
        }

        // The score is kept in finalScore for waitAndPublishStats, and the live counter is cleared
        // for the next round.
        finalScore = bubblePopScore;
        bubblePopScore = 0;
        finishPanel.SetActive(true);
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (playingGame)
        {
            float elapsed = Time.time - bubbleStartTime;
            timerImg.fillAmount = UtilityScript.Remap(elapsed, 0, bubbleGameDuration, 0, 1);

            if (elapsed >= bubbleGameDuration)
            {
                // playingGame is cleared before the coroutine starts, so later frames skip this
                // block and the results are produced once per game.
                playingGame = false;
                StartCoroutine(StopGameShowResults());
            }
        }
    }

    IEnumerator StopGameShowResults()
    {
        // This runs before the first yield, so the results appear in the same frame the coroutine
        // starts.
        BubbleGameFinished();
        yield return new WaitForSeconds(2);
    }

    /// <summary>
    /// Switches the finish panel from the score view to the prize and contact form.
    /// </summary>
    public void NextButtonClicked()
    {
        wowText.SetActive(false);
        almostText.SetActive(false);
        winPrizes.SetActive(true);
        nextButton.SetActive(false);
        leaderboard.SetActive(false);
        submitButton.SetActive(true);
        inputStuff.SetActive(true);
    }
    public void SubmitButtonClicked()
    {
        // Needs more than two characters and the consent toggle. Otherwise the click does nothing.
        // The submit button is hidden while the submission runs, so it is sent only once.
        if (eMailorPhone.text.Length > 2 && agreementToggle.isOn)
        {
            submitButton.SetActive(false);
            PlayFabManager.instance.Login(eMailorPhone.text);
            StartCoroutine(waitAndPublishStats());
        }
    }
    IEnumerator waitAndPublishStats()
    {
        // The email and stats are sent only after login. Both waits poll once per frame until the
        // manager's flag turns true, or a request fails: then the submit button shows again.
        while (!PlayFabManager.instance.LoggedIn && !PlayFabManager.instance.RequestFailed)
        {
            Debug.Log("Waiting for login");
            yield return null;
        }

        if (PlayFabManager.instance.LoggedIn)
        {
            PlayFabManager.instance.UpdateEmail(eMailorPhone.text);
            PlayFabManager.instance.StoreStats(finalScore);
        }
        while (!PlayFabManager.instance.publishedStats && !PlayFabManager.instance.RequestFailed)
        {
            Debug.Log("Waiting for publish");
            yield return null;
        }
        // If login failed, the first loop ended on RequestFailed and the publish loop exits at
        // once, so this branch also covers a failed login.
        if (PlayFabManager.instance.RequestFailed)
        {
            submitButton.SetActive(true);
            yield break;
        }

        Debug.Log("COROUTINE FINISHED");
        publishSuccess();
        yield return null;
    }

    public void publishSuccess()
    {
        winPrizes.SetActive(false);
        inputStuff.SetActive(false);
        submitButton.SetActive(false);
        ThanksText.SetActive(true);
        hideObjects.SetActive(false);
        closeButton.SetActive(true);
    }

    /// <summary>
    /// publishSuccess runs before closeButtonClicked, so ResetUI then restores hideObjects and the
    /// leaderboard and hides the thanks text that publishSuccess changed, and closeButton ends
    /// hidden.
    /// </summary>
    public void CloseFinishPanel()
    {
        submitButton.SetActive(false);
        nextButton.SetActive(false);
        closeButton.SetActive(false);
        publishSuccess();
        closeButtonClicked();
    }

    /// <summary>
    /// Hides the finish panel, returns to the home buttons and resets the panel's shared objects
    /// for the next round.
    /// </summary>
    public void closeButtonClicked()
    {
        closeButton.SetActive(false);
        finishPanel.SetActive(false);
		PrepareSceneForBubble (false);
		ResetUI();
    }

    public void ResetUI()
    {
        hideObjects.SetActive(true);
        ThanksText.SetActive(false);
        leaderboard.SetActive(true);
    }

    public void ConfigurationButtonClicked()
    {
        // selectedHolder keeps the count before wrapping. With four dots, clicks one to four light
        // dots 0 to 3 and call the station. The fifth click gives selectedHolder 4, so every dot
        // turns white and the station is not called. The sixth click lights dot 1.
        selectedConfig++;

        int selectedHolder = selectedConfig;
        selectedConfig %= navDots.Count;
        WhiteDots();
        if (selectedHolder <= 3)
        {
            navDots[selectedConfig].color = SoldetorGreen;
            stationController = getStationController();
            stationController.HideFeatures();
            stationController.ConfigButtonClick();

            stationController.StopFingerController();

            stationController.HideFeatures();
        }


    }

}
