/*
 * Builds a line of ObjectGen copies: every TimeToCreate seconds a clone is spawned one unit
 * further along z than the newest entry in ListObject, starting from StartObject.
 */
using UnityEngine;
using System.Collections.Generic;

public class AutoGenerate : MonoBehaviour {

    List<Transform> ListObject;
	public Transform ObjectGen;
	public Transform StartObject;
    public float TimeToCreate = 1f;
    float CurrentTime;

	void Start () {
        ListObject = new List<Transform>();
        CurrentTime = TimeToCreate;
        ListObject.Add(StartObject);
	}
	
	// Update is called once per frame
	void Update () {
        if(CurrentTime <= 0)
        {
            ListObject.Add(GenObject(CalculatePosition()));
            CurrentTime = TimeToCreate;
        }
        CurrentTime -= Time.deltaTime;
    }

    Transform GenObject(Vector3 Pos)
    {
        return (Transform)Instantiate(ObjectGen, Pos, ObjectGen.rotation);
    }

    Vector3 CalculatePosition()
    {
        // Example: StartObject at (2, 0, 5) gives clones at (2, 0, 6), (2, 0, 7), and so on.
        Vector3 pos = new Vector3(ListObject[ListObject.Count - 1].transform.position.x, ListObject[ListObject.Count - 1].transform.position.y,
            ListObject[ListObject.Count - 1].transform.position.z + 1f);
        return pos;
    }
}
