using UnityEngine;



public class BallBehavior : MonoBehaviour
{
    public BallAngle ba;
    private CircleCollider2D bc;
    public bool collide = true;
    void Start()
    {
        ba = GetComponentInParent<BallAngle>();
        bc = GetComponent<CircleCollider2D>();
    }

    // Update is called once per frame
    void Update()
    {

    }
    private void OnCollisionEnter2D(Collision2D collision)
    {
        
        // Cleared after an enemy hit so one contact counts once; OnCollisionExit2D turns it back
        // on.
        if (collide)
        {
            //Make calls to attached gameobject
            collision.gameObject.SendMessage("Interact", SendMessageOptions.DontRequireReceiver);
            //Making decisions based on what the collision object was
            if (collision.gameObject.tag.Equals("DestroyBall"))
            {
                Debug.Log("Destroy Ball");
                //Remove from the screen
                Destroy(transform.parent.gameObject);
            }
            else if (collision.gameObject.tag.Equals("Player"))
            {
                // The player needs a BallCount in its children; catching the ball returns it to
                // the count.
                collision.gameObject.GetComponentInChildren<BallCount>().AddBall();
                //Remove from the screen
                Destroy(transform.parent.gameObject);
            }
            //Behavior with enemy degradation
            //Changing the speeds of the enemy
            else if (collision.gameObject.tag.Equals("Enemy"))
            {
                EnemyControl col = collision.gameObject.GetComponent<EnemyControl>();          
                
                ////New Way: Sprite Animation
                col.Hit();
                col.beingHit = true;

                //slow down the throw of the inital ball
                ba.targetPoint = ba.targetPoint / 2f;
                
                // When stage reaches speeds.Length, Hit has already destroyed the enemy unless it
                // is debugging, so collisions stay on.
                if(col.stage >= col.speeds.Length)
                {
                    collide = true;
                }
                else
                {
                    collide = false;
                }
                
                

                
            }

            
            
            

        }

        

       


    }

    private void OnCollisionExit2D(Collision2D collision)
    {
        if (collision.gameObject.tag.Equals("Enemy"))
        {
            EnemyControl col = collision.gameObject.GetComponent<EnemyControl>();
            //NEW: False in the animations
            col.beingHit = false;
            collide = true;
        }
    }
}
