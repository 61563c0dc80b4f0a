/*
 * Recycles a fixed pool of platforms along z instead of creating new ones. Start creates
 * numberOfObjects platforms, and GameStart lays them all out from startPosition; Update then takes
 * the oldest one once the ball is recycleOffset past it and moves it to nextPosition as a flat,
 * gapped or stepped piece. Dequeue followed by Enqueue keeps the rearmost platform at the queue
 * front.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PlatformManager : MonoBehaviour
{

    public Transform Platform;
    public int numberOfObjects;
    public float recycleOffset;
    public Vector3 startPosition;
    public Vector3 minSize, maxSize, minGap, maxGap;
    public float minY, maxY;
    Vector3 nextPosition;
    Queue<Transform> objectQueue;

    // Use this for initialization
    void Start()
    {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameOver += GameOver;
        objectQueue = new Queue<Transform>(numberOfObjects);
        for (int i = 0; i < numberOfObjects; i++)
        {
            // Parked far behind the start until GameStart moves them.
            objectQueue.Enqueue((Transform)Instantiate(Platform,
                                                       new Vector3(0f, 0f, -100f),
                                                       Platform.rotation));
        }
        // Disabled until GameStart has placed the pool, and again on GameOver; the pool itself is
        // kept between runs.
        this.enabled = false;
    }

    void OnDestroy()
    {
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameOver -= GameOver;
    }

    // Update is called once per frame
    void Update()
    {
        if (objectQueue.Peek().localPosition.z + recycleOffset < Runner.distanceTraveled)
        {
            // Rolls 0 to 19 use RecycleStep and 21 to 69 use RecycleFlat. The value 20 and rolls
            // 70 to 99 fall through to Recycle.
            int Roll = Random.Range(0, 100);
            if (Roll >= 0 && Roll < 20)
            {
                RecycleStep();
            }
            else if (Roll > 20 && Roll <70)
            {
                RecycleFlat();
            }
            else
            {
                Recycle();
            }
        }
    }
    void RecycleFlat()
    {
        Transform obj = objectQueue.Dequeue();
        obj.localPosition = nextPosition;
        // Flat pieces follow with a fixed 3.05 spacing and CanChange off.
        nextPosition.z += 3.05f;
        obj.GetComponent<AutoChangePos>().Reset();
        obj.GetComponent<AutoChangePos>().CanChange = false;
        obj.GetComponent<AutoChangePos>().CanRandom = true;
        objectQueue.Enqueue(obj);
    }
    void Recycle()
    {
        Transform obj = objectQueue.Dequeue();
        obj.localPosition = nextPosition;
        // Random.Range with ints excludes 4, so the gap is 2 or 3 and z advances 5 or 6.
        int ExtraGap = Random.Range(2, 4);
        nextPosition.z += 3 + ExtraGap;
        obj.GetComponent<AutoChangePos>().Reset();
        obj.GetComponent<AutoChangePos>().CanChange = true;
        obj.GetComponent<AutoChangePos>().CanRandom = true;
        objectQueue.Enqueue(obj);
    }
    void RecycleStep()
    {
        Transform obj = objectQueue.Dequeue();

        // Gives -2 to 1, so the path drifts downward on average; y is kept between minY and maxY.
        int _Y = Random.Range(-2, 2);
        obj.localPosition = nextPosition;
        int ExtraGap = Random.Range(2, 4);
        nextPosition.z += 3 + ExtraGap;
        // The height change applies to the next platform, not obj. Example: y 0, _Y -2 and minY -1
        // give y -1.
        nextPosition.y = Mathf.Clamp(nextPosition.y + _Y, minY, maxY);
        obj.GetComponent<AutoChangePos>().Reset();
        obj.GetComponent<AutoChangePos>().CanChange = true;
        obj.GetComponent<AutoChangePos>().CanRandom = true;
        objectQueue.Enqueue(obj);
    }
    void GameStart()
    {

        nextPosition = startPosition;
        for (int i = 0; i < numberOfObjects; i++)
        {

            // Example with numberOfObjects 10: pieces 0 to 4 are flat, 5 to 7 gapped, 8 and 9
            // stepped.
            if (i >= 5 && i <= 7)
                Recycle();
            else if (i < 5)
                RecycleFlat();
            else if (i > 7)
                RecycleStep();
        }
        this.enabled = true;
    }
    void GameOver()
    {
        this.enabled = false;
    }
}
