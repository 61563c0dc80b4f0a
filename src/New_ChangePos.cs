/*
 * Slides a platform into place and then lets it shift by one step. Each frame it first moves
 * toward NextPosition at Speed; on arrival it records four targets offset by Set_Offset, up and
 * down along y and left and right along z. Afterwards any AlreadyMove flag set to false makes it
 * move to that target at SpeedLeftUpRight, and the flag turns true again on arrival.
 */
using UnityEngine;

public class New_ChangePos : MonoBehaviour
{

    public float Speed = 10;
    public float SpeedLeftUpRight = 10;
    public Vector3 NextPosition;
    public bool CanChange;
    public float TimeToChange = 1;
    float CurrentTime;
    GameObject Ball;
    /// <summary>
    /// These default to true, so no side move happens unless another script clears one.
    /// </summary>
    public bool AlreadyMoveUp = true;
    public bool AlreadyMoveDown = true;
    public bool AlreadyMoveLeft = true;
    public bool AlreadyMoveRight = true;
    bool AlreadyMove;
    Vector3 NextPositionUp;
    Vector3 NextPositionDown;
    Vector3 NextPositionLeft;
    Vector3 NextPositionRight;
    public int Set_Offset = 1;
    public int Set_MoveType;
    // Use this for initialization
    void Start()
    {
        CurrentTime = TimeToChange;
        Ball = GameObject.FindGameObjectWithTag("Ball");
    }

    // Update is called once per frame
    void Update()
    {
        // MoveTowards returns the target exactly once it is within one step, so the equality below
        // is reached and this phase ends after arrival.
        if (!AlreadyMove)
        {
            float step = Speed * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, NextPosition, step);
            if (transform.position == NextPosition)
            {
                // Targets are taken from the arrival point; e.g. at (0, 2, 10) with Set_Offset 1:
                // up (0, 3, 10), down (0, 1, 10), left (0, 2, 9), right (0, 2, 11).
                NextPositionUp = transform.position;
                NextPositionUp.y += Set_Offset;

                NextPositionDown = transform.position;
                NextPositionDown.y -= Set_Offset;

                NextPositionLeft = transform.position;
                NextPositionLeft.z -= Set_Offset;

                NextPositionRight = transform.position;
                NextPositionRight.z += Set_Offset;

                AlreadyMove = true;

            }
        }

        if (!AlreadyMoveUp)
        {
            float step = SpeedLeftUpRight * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, NextPositionUp, step);
            if (transform.position == NextPositionUp)
                AlreadyMoveUp = true;
        }
        if (!AlreadyMoveDown)
        {
            float step = SpeedLeftUpRight * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, NextPositionDown, step);
            if (transform.position == NextPositionDown)
                AlreadyMoveDown = true;
        }
        if (!AlreadyMoveLeft)
        {
            float step = SpeedLeftUpRight * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, NextPositionLeft, step);
            if (transform.position == NextPositionLeft)
                AlreadyMoveLeft = true;
        }
        if (!AlreadyMoveRight)
        {
            float step = SpeedLeftUpRight * Time.deltaTime; // calculate distance to move
            transform.position = Vector3.MoveTowards(transform.position, NextPositionRight, step);
            if (transform.position == NextPositionRight)
                AlreadyMoveRight = true;
        }
    }
}
