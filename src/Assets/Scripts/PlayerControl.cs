using UnityEngine;

public class PlayerControl : MonoBehaviour
{
    public float playerSpeed = 1f;

    public Vector3 mousePos;
    public float currentSpeed;

    public Vector2 minMaxSpeed = new Vector2(-1f, 1f);
    public float targetRange = 1;

    public GameObject ball;
    public GameObject targeter;
    public float firingSpeed = 1;
    public BallCount ballCount;
    public float regionRadius = 37f;

    // Use this for initialization
    void Start()
    {
        // Overwrites any Inspector value, e.g. a targetRange of 1 gives a firingSpeed of 0.01.
        firingSpeed = targetRange / 100f;
    }

    // Update is called once per frame
    void Update()
    {
        // Runs first so movement uses this frame's clamped targeter.
        Target();

        // Move the player
        Vector3 target = targeter.transform.position;
        float origX = transform.position.x;

        // The targeter offset as a fraction of targetRange, which stays within -1..1 because
        // Target clamps it; 0.5 to the right with range 1 gives 0.5.
        currentSpeed = -1f * (origX - target.x)/ targetRange;

        transform.position += Vector3.right * currentSpeed * playerSpeed;// Move object

        //Throw ball on "left-click"
        if (Input.GetMouseButtonDown(0))
        {

            ThrowBall();

        }


        //Following code checks if the player is outside the playable region and teleports them if so
        if (transform.position.x >= regionRadius) //outside of right bounds
        {
            // Same wrap as the enemy, placed 0.01 inside the opposite edge.
            transform.position = new Vector3(-1 * regionRadius + .01f, transform.position.y, transform.position.z);
        }
        else if (transform.position.x <= -1 * regionRadius)//outside of left bounds
        {
            transform.position = new Vector3(regionRadius - .01f, transform.position.y, transform.position.z);
        }

        if(Input.GetKey("escape"))
        {
            Application.Quit();
        }
    }

    public void ThrowBall()
    {
        if (ballCount.ballsRemaining > 0)
        {
            // Balls always spawn at y 0 and slightly in front at z -0.1.
            Vector3 ballPos = new Vector3(transform.position.x, 0, -.1f);
            float aimOffset = transform.position.x - targeter.transform.position.x;
            // Set on the prefab before Instantiate so the copy takes it; adds the player's own
            // motion, e.g. targeter 1 to the right, firingSpeed 0.01, currentSpeed 1 and
            // playerSpeed 1 give 1.01.
            ball.GetComponent<BallAngle>().targetPoint = (-1f * aimOffset * (firingSpeed)) + (currentSpeed *playerSpeed); //hold on to this
            Instantiate(ball, ballPos, Quaternion.identity);
            ballCount.RemoveBall();
        }
    }
    public void Target()
    {
        Vector3 mousePos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

        Vector3 target = targeter.transform.position;
        float origX = transform.position.x;
        // Keeps the targeter within targetRange of the player on x; y and z stay unchanged.
        targeter.transform.position = new Vector3(Mathf.Clamp(mousePos.x, origX - targetRange, origX + targetRange), target.y, target.z);
    }

    private void OnDrawGizmos()
    {
        Vector3 center = transform.position;
        Vector3 target = targeter.transform.position;

        //Draws the trajectory from player to mouse on screen
        Gizmos.color = Color.white;
        Gizmos.DrawLine(center, Camera.main.ScreenToWorldPoint(Input.mousePosition));

        //Draws trajectory from player to the target
        Gizmos.color = Color.red;
        Gizmos.DrawLine(center, target);

        //Draws the max radius that the player can hit
        Gizmos.color = Color.blue;
        Vector3 leftBorder = new Vector3(-1*regionRadius, -4, -.1f);
        Vector3 rightBorder = new Vector3(1*regionRadius, -4, -.1f);
        Gizmos.DrawLine(leftBorder, rightBorder);

        //Draws the targeting range to the player
        Gizmos.color = Color.white;
        Vector3 minTarget = new Vector3(center.x - targetRange, target.y, target.z);

        Vector3 maxTarget = new Vector3(center.x + targetRange, target.y, target.z);
        Gizmos.DrawLine(minTarget, maxTarget);
    }

}
