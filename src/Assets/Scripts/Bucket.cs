/*
 * Moves a trigger body toward the mouse and tallies whatever overlaps it. Once StartGame runs, a
 * per-frame loop clears the tally, and the text and banking coroutines then wait for the next
 * physics step, by which time OnTriggerStay2D has re-added each collider still inside. A Fire2
 * press banks score times count into Game and deactivates the counted objects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Bucket : MonoBehaviour
{
    #region Private Variables
    float score;
    int scoreMultiplier;
    GUIText bucketScoreText;
    Game game;
    List<GameObject> packagesInBucket;
    bool gameInProgress;
    #endregion // Private Fields

    #region Public Variables
    public GameObject bucketScoreTextObject;
    public GameObject gameControllerObject;
    #endregion // Public Fields 

    void Awake()
    {
        bucketScoreText = bucketScoreTextObject.GetComponent<GUIText>();
        game = gameControllerObject.GetComponent<Game>();
        Reset();
    }

    void FixedUpdate()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        // Clamps the target so the bucket never chases the pointer left of x = -2.5 or below y =
        // -4.5.
        if (mousePos.x < -2.5f)
        {
            mousePos.x = -2.4999f;
        }

        if (mousePos.y < -4.5f)
        {
            mousePos.y = -4.4999f;
        }

        rigidbody2D.MoveToPosition(mousePos, 20f);
    }

    IEnumerator UpdateScoreText()
    {
        yield return new WaitForFixedUpdate();

        if (gameInProgress)
        {
            bucketScoreText.text = "Bucket score: " + score + " x " + scoreMultiplier + " = " + (score * scoreMultiplier);
        }
    }

    IEnumerator BankBucketScoreOnInput(bool input)
    {
        if (!input)
        {
            yield break;
        }

        yield return new WaitForFixedUpdate();

        game.UpdateScore(score * scoreMultiplier);

        // Walks backwards so RemoveAt does not shift items still to be visited.
        for (int i = packagesInBucket.Count - 1; i >= 0; i--)
        {
            packagesInBucket[i].SetActive(false);
            packagesInBucket.RemoveAt(i);
        }
    }

    void OnTriggerStay2D(Collider2D other)
    {
        // Each overlapping body adds its mass plus its x*y scale: mass 2 at scale 0.5 by 1.2 adds
        // 2.6, and with a second body adding 1.5 the banked value is 4.1 x 2 = 8.2.
        score += other.attachedRigidbody.mass + ((other.gameObject.transform.localScale.x * other.gameObject.transform.localScale.y));
        scoreMultiplier++;
        packagesInBucket.Add(other.gameObject);
    }

    public void StartGame()
    {
        // Started by name, so the string must match the coroutine's method name.
        StartCoroutine("UpdateScore");
    }

    public void EndGame()
    {
        Reset();
    }

    IEnumerator UpdateScore()
    {
        gameInProgress = true;
        while (gameInProgress)
        {
            score = 0;
            scoreMultiplier = 0;
            packagesInBucket = new List<GameObject>();
            StartCoroutine("UpdateScoreText");
            StartCoroutine("BankBucketScoreOnInput", Input.GetButtonDown("Fire2"));
            yield return null;
        }
    }

    void Reset()
    {
        packagesInBucket = new List<GameObject>();
        // Clearing the flag ends the UpdateScore loop and stops pending text updates from
        // refilling the cleared label.
        gameInProgress = false;
        bucketScoreText.text = string.Empty;
    }
}
