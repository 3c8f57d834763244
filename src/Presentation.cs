/*
 * Moves along its local left at 0.75 units per second while x is below 35.5, then turns 180
 * degrees once. It keeps moving until x drops to 20, then turns -90 degrees once and stays still.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class Presentation : MonoBehaviour
{
    bool rotated;
    bool move;
    bool left = true;

	// Use this for initialization
	void Start ()
    {
		
	}
	
	// Update is called once per frame
	void Update ()
    {
        if (transform.position.x < 35.5f && left)
        {
            transform.Translate(Vector3.left * (Time.deltaTime * 0.75f));
        }
        else if (!rotated)
        {
           // Clearing left stops the first branch from running again once x drops below 35.5 on
           // the way back.
           left = false;
            transform.Rotate(0, 180, 0);
            rotated = true;
        }
        else if (transform.position.x > 20)
        {
            transform.Translate(Vector3.left * (Time.deltaTime * 0.75f));
        }
        else if (!move)
        {
            transform.Rotate(0, -90, 0);
            move = true;
        }

	}
}
