/*
 * Turns the children of a group into animated platforms. Start spawns one platform copy per child
 * at StartPosition with a random height, sends it toward that child's position raised by
 * StartPosition.y, copies the child's movement settings onto it, then destroys the child and
 * parents the copy under the group.
 */
using UnityEngine;

public class New_Anim_Group : MonoBehaviour
{

    public Vector3 StartPosition;
    public Vector3 NextPosition;
    public float OffsetHeight;
    Vector3 Des;
    public Transform Platform;
    public float Speed = 5;
    int Count;
    public float TimePerBlockMove = 0.1f;
    public float Width = 1;
    // Use this for initialization
    void Start()
    {
        // Cached before the loop because the copies are added as children; Destroy takes effect
        // only at frame end, so index x still reaches original child x.
        Count = transform.childCount;
        for (int x = 0; x < Count; x++)
        {
            Vector3 _Pos = StartPosition;
            int RandomY = Random.Range(-10, 10);
            _Pos.y = RandomY;
            Transform Pf = Instantiate(Platform, _Pos, Platform.rotation) as Transform;
            Pf.GetComponent<New_ChangePos>().NextPosition = new Vector3(transform.GetChild(x).position.x, transform.GetChild(x).position.y + StartPosition.y, transform.GetChild(x).position.z);
            Pf.GetComponent<New_ChangePos>().Set_MoveType = transform.GetChild(x).GetComponent<New_ChangePos>().Set_MoveType;
            Pf.GetComponent<New_ChangePos>().Set_Offset = transform.GetChild(x).GetComponent<New_ChangePos>().Set_Offset;
            Pf.GetComponent<New_ChangePos>().Speed = transform.GetChild(x).GetComponent<New_ChangePos>().Speed;
            Pf.GetComponent<New_ChangePos>().SpeedLeftUpRight = transform.GetChild(x).GetComponent<New_ChangePos>().SpeedLeftUpRight;
            Destroy(transform.GetChild(x).gameObject);

            Pf.gameObject.transform.parent = this.gameObject.transform;
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
