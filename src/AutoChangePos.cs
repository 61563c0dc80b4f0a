/*
 * Once CanChange is set and the tagged Ball comes within DistanceToChangeMove on z, the object
 * picks up or down once by coin flip and slides that way at one unit per second until TimeToChange
 * seconds run out. Reset re-arms the timer and looks up the Ball again.
 */
using UnityEngine;

public class AutoChangePos : MonoBehaviour {

    float CurrentTime;
    public float TimeToChange = 1f;
    public float DistanceToChange = 1f;
    public float DistanceToChangeMove = 7f;
    Transform Plat;
    public float speed = 5f;
    public bool CanChange;
    public bool CanRandom = true;
    GameObject Ball;
    Vector3 MovePosition;
    int ranMove = 0;

    // Use this for initialization
    void Start ()
    {
        Reset();
    }
    
    public void Reset()
    {
        CurrentTime = TimeToChange;
        Ball = GameObject.FindGameObjectWithTag("Ball");
        MovePosition = this.transform.position;
        ranMove = 0;
    }

    // Update is called once per frame
    void Update ()
    {
        if (CanChange)
        {
            // The z gap also goes negative, and so still passes, once the Ball is past this
            // object.
            if (this.transform.position.z- Ball.transform.position.z < DistanceToChangeMove)
            {
                if (CanRandom)
                {
                    // Integer Random.Range excludes 100, giving 0 to 99, so up and down get 50
                    // values each.
                    ranMove = Random.Range(0, 100);
                    CanRandom = false;
                }
                if (ranMove < 50)
                {
                    CurrentTime -= Time.deltaTime;
                    if (CurrentTime >= 0)
                        this.transform.Translate(Vector3.up * Time.deltaTime);
                }
                else
                {
                    CurrentTime -= Time.deltaTime;
                    if (CurrentTime >= 0)
                        this.transform.Translate(Vector3.down * Time.deltaTime);
                }
            }
        }
    }

    void FixedUpdate()
    {
    }
}
