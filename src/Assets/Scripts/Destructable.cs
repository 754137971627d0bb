/*
 * Removes its object when Interact is received unless occluded, optionally crediting a ball.
 */
using UnityEngine;

public class Destructable : MonoBehaviour
{
    public bool occluded;
    public bool giveBall;

    public BallCount balls;
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void Interact()
    {
        if (!occluded)
        {
            Debug.Log("Destructable interacted");
            // Unity defers destruction to the end of the frame, so the ball credit below still
            // runs.
            Destroy(this.gameObject);

            if (giveBall)
            {
                balls.AddBall();
            }
        }
        
    }
}
