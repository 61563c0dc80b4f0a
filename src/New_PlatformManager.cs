/*
 * Builds the course from prefab groups laid end to end along z. GameStart places the start
 * platform and numberOfObjects random groups from Listobject and queues them in order; Update then
 * watches the oldest queued group and, once the ball's distanceTraveled passes it by
 * recycleOffset, crumbles it and appends a new random group at nextPosition. Each group spawns its
 * own platforms from the StartPosition set here.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class New_PlatformManager : MonoBehaviour
{
    public Transform Platform;
    public Transform StartPlatform;
    public int numberOfObjects;
    public float recycleOffset;
    public Vector3 startPosition;
    Transform LastObject;
    Vector3 nextPosition;
    public List<Transform> Listobject = new List<Transform>();
    Queue<Transform> objectQueue;
    GameObject Ball;
    public float DistanceDestroyObject = -10;
    public float TimeDestroyDelay = 1;
    public float TimeDelay = 0.5f;
    int RandomGroup;
    // Use this for initialization
    void Start()
    {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameOver += GameOver;
        Ball = GameObject.FindGameObjectWithTag("Ball");
        // Disabled until GameStart, since Update needs the queue that GameStart creates.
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
        // Listobject must not be empty: Random.Range(0, 0) gives 0 and the indexing in
        // CreateNextGroupPlatform then fails.
        RandomGroup = Random.Range(0, Listobject.Count);
        if (objectQueue.Peek().transform.localPosition.z + recycleOffset < Runner.distanceTraveled)
        {
            // The coroutine runs up to its first wait at once, so the group is already dequeued
            // before the next Update peeks.
            StartCoroutine(DestroyPlatform());
            CreateNextGroupPlatform();
        }
    }
    IEnumerator DestroyPlatform()
    {
        Transform Group = objectQueue.Dequeue();
        // One child is destroyed every TimeDestroyDelay seconds for the crumble effect. Destroy is
        // deferred, so the first child is gone from the list only after the wait.
        while (Group.childCount > 0)
        {
            Destroy(Group.GetChild(0).gameObject);
            yield return new WaitForSeconds(TimeDestroyDelay);
        }
        Destroy(Group.gameObject);
    }

    void CreateNextGroupPlatform()
    {
        Transform Group = Instantiate(Listobject[RandomGroup], nextPosition, Listobject[RandomGroup].rotation) as Transform;

        // Example: nextPosition (0, 0, 20), OffsetHeight 2 and Width 3 give StartPosition (0, 2,
        // 20); the next group then starts at (0, 0, 23.02).
        nextPosition.y += Group.GetComponent<New_Anim_Group>().OffsetHeight;
        Group.GetComponent<New_Anim_Group>().StartPosition = nextPosition;
        float WidthBlock = Group.GetComponent<New_Anim_Group>().Width;

        objectQueue.Enqueue(Group);
        LastObject = Group;
        nextPosition.z += WidthBlock + 0.02f;
        // Height is reset so each group is placed at y 0 and only its StartPosition carries the
        // offset.
        nextPosition.y = 0;

    }
    void CreateNextPlatform()
    {
        Vector3 _Pos = nextPosition;
        int RandomY = Random.Range(-10, 10);
        int Y_CanChange = Random.Range(0, 100);
        _Pos.y = RandomY;

        Transform Platform = Instantiate(this.Platform, _Pos, this.Platform.rotation) as Transform;

        Platform.GetComponent<New_ChangePos>().NextPosition = nextPosition;

        int ChildCount = Platform.childCount;
        // A platform without children still advances z by one unit plus the gap.
        if (Platform.childCount == 0)
        {
            ChildCount = 1;
        }
        objectQueue.Enqueue(Platform);
        LastObject = Platform;
        nextPosition.z += ChildCount + 0.02f;

    }
    void GameStart()
    {
        nextPosition = startPosition;
        Transform Platform = Instantiate(StartPlatform, nextPosition, this.StartPlatform.rotation) as Transform;
        float WidthBlock = Platform.GetComponent<New_Anim_Group>().Width;
        // Groups built here are spaced 1.02 apart, while groups added later in play use 0.02.
        nextPosition.z += WidthBlock + 1.02f;
        objectQueue = new Queue<Transform>(numberOfObjects);
        for (int i = 0; i < numberOfObjects; i++)
        {
            Vector3 _Pos = nextPosition;
            _Pos.y = 0;
            RandomGroup = Random.Range(0, Listobject.Count);
            Transform Group = Instantiate(Listobject[RandomGroup], _Pos, this.Listobject[RandomGroup].rotation) as Transform;
            nextPosition.y += Group.GetComponent<New_Anim_Group>().OffsetHeight;
            Group.GetComponent<New_Anim_Group>().StartPosition = nextPosition;

            float WidthBlock1 = Group.GetComponent<New_Anim_Group>().Width;
            objectQueue.Enqueue(Group);
            nextPosition.y = 0;
            nextPosition.z += WidthBlock1 + 1.02f;
            LastObject = Group;
        }
        StartCoroutine(AutoDestroy(Platform));
        this.enabled = true;
    }
    void GameOver()
    {
        // This drops the references only; the group objects are not destroyed here. Disabling
        // stops Update from peeking the empty queue.
        objectQueue.Clear();
        this.enabled = false;
    }
    IEnumerator AutoDestroy(Transform O)
    {
        yield return new WaitForSeconds(3f);
        Destroy(O.gameObject);
    }
}
