using UnityEngine;

    public class BallAngle : MonoBehaviour
    {
        public float targetPoint;
        void Start()
        {

        }

        // Update is called once per frame
        void Update()
        {
            // targetPoint is added every frame, so it is a per-frame speed, not a position.
            Vector3 force = new Vector3(targetPoint,0,0);// Move object
            gameObject.transform.position += force;
        

        }
    }
