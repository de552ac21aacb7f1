/*
 * Drives the dishwasher station from UI and marker callbacks. A marker click stops the finger hint
 * and shows the features, and the door opens by animator trigger. Each configuration press
 * activates the next configuration and hides the rest. A timed bubble game spawns copies of a
 * hidden template at a steady rate, then destroys them when time runs out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Dishwasher station (tag AR_S1): finger hint, features, door, configurations and the bubbles.
/// </summary>
public class StationOneControllerScript : MonoBehaviour
{
    public FingerController fingerController;
    public GameObject features;
    public Animator doorAnimator;
    public List<GameObject> configurations;
    /// <summary>Hidden template (tag Bubble, with its collider); each bubble is a copy of it near its place.</summary>
    public GameObject bubble;
    public int bubbleCount = 20;
    public float spread = 0.2f;

    /// <summary>
    /// Starts at -1 so that the first configuration press activates configuration 0.
    /// </summary>
    int configIndex = -1;

    public void StopFingerController()
    {
        if (fingerController != null)
        {
            fingerController.StopFinger();
        }
    }

    public void OnMarkerClick()
    {
        StopFingerController();
        features.SetActive(true);
        Debug.Log("Dishwasher features shown");
    }

    public void HideFeatures()
    {
        features.SetActive(false);
    }

    public void OpenDoor()
    {
        doorAnimator.SetTrigger("Open");
        Debug.Log("Dishwasher door opening");
    }

    public void ConfigButtonClick()
    {
        configIndex = (configIndex + 1) % configurations.Count;
        for (int i = 0; i < configurations.Count; i++)
        {
            configurations[i].SetActive(i == configIndex);
        }
        Debug.Log("Dishwasher configuration " + configIndex);
    }

    public void StartBubbleGame(float duration)
    {
        StartCoroutine(BubbleGame(duration));
    }

    IEnumerator BubbleGame(float duration)
    {
        List<GameObject> spawned = new List<GameObject>();
        float start = Time.time;
        float next = start;
        while (Time.time - start < duration)
        {
            // Catches up on long frames: with duration 10 and bubbleCount 20, one bubble is due
            // every 0.5 s, starting at once, so a frame ending at 1.2 s spawns the bubbles due at
            // 0.5 s and 1.0 s together.
            while (Time.time >= next)
            {
                spawned.Add(SpawnBubble());
                next += duration / bubbleCount;
            }
            yield return null;
        }
        foreach (GameObject b in spawned)
        {
            if (b != null)
            {
                Destroy(b);
            }
        }
        Debug.Log("Bubble game over, bubbles removed");
    }

    GameObject SpawnBubble()
    {
        GameObject b = Instantiate(bubble);
        // Passing false keeps the local values, so the random offset below is taken around the
        // template within its own parent.
        b.transform.SetParent(bubble.transform.parent, false);
        b.transform.localPosition = bubble.transform.localPosition + new Vector3(Random.Range(-spread, spread), Random.Range(-spread, spread), Random.Range(-spread, spread));
        b.SetActive(true);
        return b;
    }
}
