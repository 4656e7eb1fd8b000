/*
 * Runs a 60-second round around a start screen. StartOnInput waits for Fire2, then StartGame
 * starts the launcher, bucket and timer. When time runs out, EndGame stops both, shows the final
 * score, resets, and after two seconds listens for Fire2 again. Bucket adds banked points through
 * UpdateScore.
 */
using UnityEngine;
using System.Collections;

public class Game : MonoBehaviour
{
    #region Private Variables
    GUIText scoreText;
    GUIText timerText;
    GUIText splashText;
    PackageLauncher packageLauncher;
    Bucket bucket;
    float score;
    float startTime;
    #endregion // Private Fields

    #region Public Variables
    public GameObject scoreTextObject;
    public GameObject timerTextObject;
    public GameObject splashTextObject;
    public GameObject packageLauncherObject;
    public GameObject bucketObject;
    #endregion // Public Fields

    void Awake()
    {
        scoreText = scoreTextObject.GetComponent<GUIText>();
        timerText = timerTextObject.GetComponent<GUIText>();
        splashText = splashTextObject.GetComponent<GUIText>();
        packageLauncher = packageLauncherObject.GetComponent<PackageLauncher>();
        bucket = bucketObject.GetComponent<Bucket>();
        Reset();
        WaitForInputToStartOnStartUp();
    }

    void WaitForInputToStartOnStartUp()
    {
        splashText.text = "www.packagegame.example\n\nGet packages in the bucket using space.\n\nTry to get more packages in the bucket for a higher multiplier!\n\nThe bucket score counts what's in the bucket - packages are scored based on their mass and volume.\n\nBank the bucket score by clicking, otherwise if packages fall out they no longer count!\n\nPay attention to the time remaining and the masses of the current and previous packages.\n\nClick to start";
        // Coroutines here are started and invoked by name, so renaming a method breaks the link.
        StartCoroutine("StartOnInput");
    }

    void WaitForInputToStart()
    {
        StartCoroutine("StartOnInput");
    }

    IEnumerator StartOnInput()
    {
        bool started = false;
        while (!started)
        {
            // Polled once per frame, since GetButtonDown is true only in the frame the button goes
            // down.
            if (Input.GetButtonDown("Fire2"))
            {
                StartGame();
                started = true;
            }

            yield return null;
        }
    }

    void StartGame()
    {
        splashText.text = string.Empty;
        // Adding zero redraws the label as Score: 0 after Reset blanked it.
        UpdateScore(0);
        packageLauncher.StartGame();
        bucket.StartGame();
        StartCoroutine("StartTimer");
    }

    IEnumerator StartTimer()
    {
        startTime = Time.time;
        while ((Time.time - startTime) < 60f)
        {
            // Shows the remaining time to two decimals: 12.5 s elapsed prints 47.50.
            timerText.text = "Time remaining: " + string.Format("{0:f2}", 60 - (Time.time - startTime));
            yield return null;
        }

        EndGame();
    }

    void EndGame()
    {
        bucket.EndGame();
        packageLauncher.EndGame();
        // The score goes into the splash text before Reset zeroes it.
        splashText.text = "www.packagegame.example" + "\n\n" + "Time up!" + "\n\n" + "Your score is " + score + ". Congratulations!" + "\n\n" + "Click to restart.";
        Reset();
        // The delay means a click within two seconds of time-up does not restart.
        Invoke("WaitForInputToStart", 2f);
    }

    void Reset()
    {
        // Reseeding each round makes the launcher's random sizes and masses repeat from the same
        // start.
        Random.seed = 3;
        score = 0;
        scoreText.text = string.Empty;
        timerText.text = string.Empty;
    }

    public void UpdateScore(float amount)
    {
        score += amount;
        scoreText.text = "Score: " + score;
    }
}
