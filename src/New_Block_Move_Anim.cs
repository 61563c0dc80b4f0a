/*
 * Sets this object's child blocks moving in turn once the tagged Ball comes close on z. Children
 * are collected half a second after Start, and when the Ball is within DistanceToChangeMove the
 * MoveAnim coroutine walks them, arming each block's New_ChangePos for the direction in its own
 * Set_MoveType, one block every TimeEachBlock seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class New_Block_Move_Anim : MonoBehaviour {

    public List<Transform> Blocks;
    GameObject Ball;
    float Timer;
    int CurrentAnimMove;

    public float SpeedOfChild = 10f;
    public float TimeEachBlock = 0.1f;
    public float DistanceToChangeMove = 3f;

    bool CanChange = true;
    int CurrentOffsetMove = 1;

    // Use this for initialization
    void Start ()
    {
        Blocks = new List<Transform>(this.transform.childCount);
        Ball = GameObject.FindGameObjectWithTag("Ball");

        StartCoroutine(AddBlockToList());
    }
    
    // Update is called once per frame
    void Update ()
    {
        // Integer Random.Range excludes the max, so these give 0 to 2 and always 1.
        CurrentAnimMove = Random.Range(0, 3);
        CurrentOffsetMove = Random.Range(1, 2);
        if (CanChange)
        {
            if (this.transform.position.z - Ball.transform.position.z < DistanceToChangeMove)
            {
                // Cleared here and not set again in this class, so the sequence starts once.
                CanChange = false;
                StartCoroutine(MoveAnim(CurrentAnimMove));

            }

        }
    }

    IEnumerator AddBlockToList()
    {
        // If MoveAnim runs before this delay ends, Blocks is still empty and no block moves.
        yield return new WaitForSeconds(0.5f);
        int Count = this.transform.childCount;
        for (int i = 0; i < Count; i++)
        {
            Transform Block = this.transform.GetChild(i);
            Blocks.Add(Block);
        }
    }

    IEnumerator MoveAnim(int Type)
    {
        // Example: four blocks of type 0 with TimeEachBlock 0.1 start at 0, 0.1, 0.2 and 0.3 s.
        for (int i = 0; i < Blocks.Count; i++)
        {
            // Destroyed children compare equal to null in Unity and are skipped.
            if (Blocks[i] != null)
            {
                // The switch uses each block's Set_MoveType, not the Type argument.
                CurrentAnimMove = Blocks[i].GetComponent<New_ChangePos>().Set_MoveType;
                if (Blocks[i] != null)
                {
                    switch (CurrentAnimMove)
                    {
                        // Type -1, like any value outside 0 to 3, skips the block without waiting.
                        case -1:
                            break;
                        case 0://MoveDown
                            Blocks[i].GetComponent<New_ChangePos>().Speed = SpeedOfChild;
                            Blocks[i].GetComponent<New_ChangePos>().AlreadyMoveDown = false;
                            yield return new WaitForSeconds(TimeEachBlock);
                            break;
                        case 1://MoveUp
                            Blocks[i].GetComponent<New_ChangePos>().Speed = SpeedOfChild;
                            Blocks[i].GetComponent<New_ChangePos>().AlreadyMoveUp = false;
                            yield return new WaitForSeconds(TimeEachBlock);
                            break;
                        case 2://MoveLeft
                            Blocks[i].GetComponent<New_ChangePos>().Speed = SpeedOfChild;
                            Blocks[i].GetComponent<New_ChangePos>().AlreadyMoveLeft = false;
                            yield return new WaitForSeconds(TimeEachBlock);
                            break;
                        case 3://MoveRight
                            Blocks[i].GetComponent<New_ChangePos>().Speed = SpeedOfChild;
                            Blocks[i].GetComponent<New_ChangePos>().AlreadyMoveRight = false;
                            yield return new WaitForSeconds(TimeEachBlock);
                            break;
                        default:
                            break;
                    }
                }
            }
        }
    }
}
