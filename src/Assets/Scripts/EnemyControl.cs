using UnityEngine;

public class EnemyControl : MonoBehaviour
{
    public float speed = 1.0f;
    public float closeness = 1f;
    public bool debugging = false;
    public float perChangeToTurn = .5f;

    //Shows the radius that the enemy cannot cross
    public float regionRadius = 37f;

    //Changes associated with the health of the enemy
    public float[] speeds;
    public Transform player;
    private bool decideTurn = false;
    /// <summary>
    /// stage indexes speeds; reaching speeds.Length destroys the enemy.
    /// </summary>
    public int stage; //0 - normal 1 - cracked 2 - damaged 3 - destroyed
    //prevents from being hit multiple times
    public bool beingHit = false;

    //animation script
    public Animator animator;
    
    void Start()
    {
 
    }

    // Update is called once per frame
    void Update()
    {
        if (!debugging)
        {
            //moves left and right in predictable fashion
            //Could be changed to avoid this
            Move();
        }


        
    }

    void Move()
    {
        // speed is a distance per frame and is not scaled by frame time.
        transform.position += Vector3.right * speed;
        Vector3 curr = transform.position;
        Vector3 play = player.position;
        // decideTurn limits the turn roll to once per pass near the player; it resets only after
        // moving closeness away.
        if (Mathf.Abs(curr.x - play.x) < closeness && decideTurn == false)
        {
            Switch();
            decideTurn = true;
        }
        else if (Mathf.Abs(curr.x - play.x) >= closeness)
        { 
            decideTurn = false;
        }

        //Checks to ensure the radius of the enemy is kept to
        if (transform.position.x >= regionRadius) //outside of right bounds
        {
            // Wraps to the opposite edge, 0.01 inside it, so the next frame does not trip the
            // other bound.
            transform.position = new Vector3(-1*regionRadius+.01f, transform.position.y, transform.position.z);
        }else if(transform.position.x <= -1 * regionRadius)//outside of left bounds
        {
            transform.position = new Vector3(regionRadius - .01f, transform.position.y, transform.position.z);
        }

    }

    void Switch()
    {
        // perChangeToTurn is the chance of reversing, e.g. 0.5 turns on about half the passes.
        if(Random.Range(0f, 1f) < perChangeToTurn)
        {
            speed = -1f * speed;
        }
    }

    //Hits the enemy, changes stage, and changes animation
    public void Hit()
    {

        // Further hits change nothing until BallBehavior clears beingHit on collision exit.
        if (!beingHit)
        {
            stage++;
            if (stage >= speeds.Length)
            {
                if (!debugging)
                {
                    Destroy(gameObject);
                }
                
            }
            else
            {
                // Any exception here is ignored, and stage stays advanced even if speed or
                // animation was not updated.
                try
                {
                    speed = speeds[stage];
                    //New Way: Switch Sprite Animation.
                    animator.SetInteger("Stage", stage);
                }
                catch (System.Exception)
                {
                }

            }
        }
        beingHit = true;
    
}
    //Draws a line to show range of enemyie
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        Gizmos.DrawLine(transform.position - Vector3.right * closeness, transform.position + Vector3.right * closeness);
    }
}
