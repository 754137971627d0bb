/*
 * Keeps a repeating row of background tiles under the player by moving the far tile to the other
 * end. Each frame Update measures the player's x offset from the tile in slot 1. Past
 * thresholdDist either way, it rotates the array and tracks the new slot 1, so tiles must start
 * ordered left to right and bgDist apart.
 */
using UnityEngine;


public class BackgroundControl : MonoBehaviour
{
    public Transform[] backgrounds;
    public Transform player;
    public float bgDist = 18.5f;
    public float thresholdDist;
    public float distance;
    private Transform currentBG;
    public int index = 1;

    // Use this for initialization
    void Start()
    {
        currentBG = backgrounds[1];
    }

    // Update is called once per frame
    void Update()
    {
        distance = player.position.x - currentBG.position.x;

        if (distance < -1 * thresholdDist) // going left
        {
            shiftLeft();
            currentBG = backgrounds[1];
        } else if(distance > thresholdDist)
        {
            shiftRight();
            currentBG = backgrounds[1];

        }
    }

    public void shiftRight()
    {
        Transform leftmost = backgrounds[0];
        for(int i = 0; i < backgrounds.Length - 1; i++)
        {
            backgrounds[i] = backgrounds[i + 1];
        }

        backgrounds[backgrounds.Length - 1] = leftmost;
        // Moving by bgDist times the count places it one spacing past the old rightmost: tiles at
        // -18.5, 0 and 18.5 send it from -18.5 to 37.
        leftmost.position += Vector3.right * bgDist * backgrounds.Length;

    }

    public void shiftLeft()
    {
        Transform rightmost = backgrounds[backgrounds.Length - 1];
        for(int i = backgrounds.Length - 1; i > 0; i--)
        {
            backgrounds[i] = backgrounds[i - 1];
        }

        backgrounds[0] = rightmost;
        rightmost.position -= Vector3.right * bgDist * backgrounds.Length;
    }

    private void OnDrawGizmos()
    {
        Vector3 center = gameObject.transform.position;
        Vector3 left = new Vector3(center.x - thresholdDist, center.y,center.z);
        Vector3 right = new Vector3(center.x + thresholdDist, center.y,center.z);
        Gizmos.DrawLine(left, right);
    }



}
