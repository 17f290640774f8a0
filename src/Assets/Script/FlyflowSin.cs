/*
 * Moves an object rightward while bobbing along its starting up axis, and hides it once it passes
 * Poend. A "bum" trigger hides its sprites, spawns the first inactive Sum object at its position,
 * adds 10 to the score and fires the flycoin animation. OnEnable resets path and hit flag for
 * reuse.
 */
using UnityEngine;
using System.Collections.Generic;

public class FlyflowSin : MonoBehaviour {

    Vector3 axis;

    Vector3 pos;

    public float MoveSpeed = 5f;

    public float TimeDeath = 10f;

    public float frequency = 20f;

    public float magnitude = 0.5f;

    public List<GameObject> Sum = new List<GameObject>();

    public List<GameObject> SumPointUFO = new List<GameObject>();

    public Transform Poend;

    Animator animBar;

    bool iseam;

    bool startmove;
    float step;
    public Transform target;

	// Use this for initialization
	void Start () {
        animBar = transform.GetChild(1).gameObject.GetComponent<Animator>();
    }
    void OnEnable()
    {
        gameObject.GetComponent<SpriteRenderer>().enabled = true;
        iseam = false;
        transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = true;
        // The baseline and axis are taken at enable time, so each reactivation starts a fresh path
        // from wherever it was placed.
        pos = transform.position;
        axis = transform.up;
    }
	
	// Update is called once per frame
	void Update () {
        pos += transform.right * Time.deltaTime * MoveSpeed;
        // The phase comes from global Time.time, not enable time; with frequency 20 and magnitude
        // 0.5 it swings ±0.5 units roughly every 0.31 seconds.
        transform.position = pos + axis * Mathf.Sin(Time.time * frequency) * magnitude;
        if(transform.position.x > Poend.position.x)
        {
            gameObject.SetActive(false);
        }
	}
    void OnTriggerEnter2D(Collider2D other)
    {
        if (other.gameObject.tag == "bum" )
        {
            // iseam is set only when a free Sum object is found, so with none free the sprites
            // still hide but no score is given and a later hit retries.
            if (!iseam)
            {
                gameObject.GetComponent<SpriteRenderer>().enabled = false;
                transform.GetChild(0).gameObject.GetComponent<SpriteRenderer>().enabled = false;
                for (int i = 0; i < Sum.Count; i++)
                {
                    if (!Sum[i].gameObject.activeInHierarchy)
                    {
                        iseam = true;

                        ManagerScore.Instance.scoreTarget += 10;

                        Sum[i].gameObject.transform.position = transform.position;

                        Sum[i].gameObject.SetActive(true);

                        animBar.SetTrigger("flycoin");

                        break;

                    }
                }
            }


        }
    }
}
