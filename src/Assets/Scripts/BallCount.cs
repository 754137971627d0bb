/*
 * Tracks how many balls remain and mirrors the count on indicator objects: every indicator is
 * hidden, then the first ballsRemaining are shown.
 */
using UnityEngine;

public class BallCount : MonoBehaviour
{
    public bool showDebug;
    public int ballsRemaining;
    public GameObject[] ballIndicators;

    void Start()
    {
        UpdateBalls();
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void UpdateBalls()
    {
        int i;
        foreach(GameObject g in ballIndicators)
        {
            g.SetActive(false);
        }
        // A count of zero or below leaves all indicators hidden.
        for (i = 0; i < ballsRemaining; i++)
        {
            ballIndicators[i].SetActive(true);
        }
    }

    public void RemoveBall()
    {
        ballsRemaining--;
        UpdateBalls();
    }

    public void AddBall()
    {
        ballsRemaining++;
        UpdateBalls();
    }
}
