/*
 * Drives the ball and the score. Start hides and freezes the ball until the GameStart event; while
 * enabled, Update publishes the z position in distanceTraveled for the platform managers, forces
 * forward speed, adds extra fall speed, handles space and touch jumps and raises game over when
 * the ball drops below gameOverY. Landing on a Ground-tagged object re-arms the jump.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Rolls the ball forward at a fixed Speed, adds extra gravity, handles jumping, and scores one
/// point per TimeIncreaseScore seconds.
/// </summary>
public class Runner : MonoBehaviour
{

    /// <summary>
    /// Static so the platform managers can read it without a reference to this object.
    /// </summary>
    public static float distanceTraveled;
    public float Speed = 1;
    public float Jump = 1;
    public float BonusGravity = 10;
    Rigidbody BallBody;
    bool IsJump;
    public GUIText scoreText;
    public GUIText scoreValue;
    public float gameOverY = -5;
    float JumpVelocity;

    Vector3 startPosition;

    public Transform UI_Score_Value;
    int Score;
    int TimeIncreaseScore = 1;
    float timer = 0;
    float TimeCheckMoving = 0.1f;
    float CheckMovingTimer;
    Vector3 LastPos;
    bool IsMoving;
    float JumpDampening = 0.1f;

    // Use this for initialization
    void Start()
    {
        GameEventManager.GameStart += GameStart;
        GameEventManager.GameOver += GameOver;
        BallBody = GetComponent<Rigidbody>();
        startPosition = transform.localPosition;
        GetComponent<Renderer>().enabled = false;
        BallBody.isKinematic = true;
        this.enabled = false;
        // Starts true so no jump is possible until the first contact with Ground.
        IsJump = true;
        LastPos = BallBody.gameObject.transform.position;
    }

    void OnDestroy()
    {
        GameEventManager.GameStart -= GameStart;
        GameEventManager.GameOver -= GameOver;
    }

    // Update is called once per frame
    void Update()
    {
        timer += Time.deltaTime;
        // timer is reset to 0, so the frame's leftover time is dropped and each point takes at
        // least TimeIncreaseScore seconds.
        if (timer >= TimeIncreaseScore)
        {
            Score++;
            UI_Score_Value.GetComponent<Text>().text = Score.ToString();
            timer = 0;
        }
        CheckMovingTimer += Time.deltaTime;
        if (CheckMovingTimer >= TimeCheckMoving)
        {
            CheckIsMoving();
            CheckMovingTimer = 0;
        }
        distanceTraveled = transform.localPosition.z;
        // Only y is kept from physics; z is forced to Speed, which also overrides the z of 2 set
        // in GameStart.
        BallBody.velocity = new Vector3(0, BallBody.velocity.y, Speed);
        Vector3 SpeedDown = BallBody.velocity;
        // Example: BonusGravity 10 at 60 frames per second removes about 0.17 from y velocity each
        // frame, on top of normal gravity.
        SpeedDown.y -= BonusGravity * Time.deltaTime;
        BallBody.velocity = SpeedDown;

        if (Input.GetKey("space") && !IsJump)
        {
            // The y-velocity limit blocks a jump while the ball is still rising fast.
            if (BallBody.velocity.y <= 0.5f)
            {
                BallBody.AddForce(Vector3.up * Jump);
                IsJump = true;
            }
        }
        // Any touch that begins this frame counts as a jump press, under the same rules as the
        // space key.
        for (var i = 0; i < Input.touchCount; ++i)
        {
            if (Input.GetTouch(i).phase == TouchPhase.Began)
            {

                if (!IsJump)
                {
                    if (BallBody.velocity.y <= 0.5f)
                    {
                        BallBody.AddForce(Vector3.up * Jump);
                        IsJump = true;
                    }

                }
            }
        }
        if (transform.localPosition.y < gameOverY)
        {
            GameEventManager.TriggerGameOver();
        }
    }
    void OnCollisionEnter(Collision col)
    {
        if (IsJump)
        {
            if (col.gameObject.tag == "Ground")
            {
                IsJump = false;
            }
        }
    }
    void GameStart()
    {
        distanceTraveled = 0;
        Score = 0;
        timer = 0;
        BallBody.velocity = new Vector3(BallBody.velocity.x, BallBody.velocity.y, 2);
        LastPos = BallBody.gameObject.transform.position;
        UI_Score_Value.GetComponent<Text>().text = Score.ToString();
        transform.localPosition = startPosition;
        GetComponent<Renderer>().enabled = true;
        GetComponent<Rigidbody>().isKinematic = false;
        this.BallBody.GetComponent<SphereCollider>().enabled = true;
        this.enabled = true;
    }
    void GameOver()
    {
        GameObject[] Grounds = GameObject.FindGameObjectsWithTag("Ground");
        for (int i = 0; i < Grounds.Length; i++)
        {
            // The pooled platforms stay: PlatformManager lays them out again at the next start.
            if (Grounds[i].GetComponent<AutoChangePos>() == null)
                Destroy(Grounds[i]);
        }
        GetComponent<Renderer>().enabled = false;
        GetComponent<Rigidbody>().isKinematic = true;
        // GetInt returns 0 when the key is missing, so the first positive score is saved.
        if (PlayerPrefs.GetInt("High Score") < Score)
        {
            PlayerPrefs.SetInt("High Score", Score);
        }
        this.enabled = false;
    }
    /// <summary>
    /// Runs every 0.1 s. If the ball moved 0.05 or less since the last check, a sideways push frees
    /// it. Update then zeroes x each frame.
    /// </summary>
    void CheckIsMoving()
    {
        float dist = Vector3.Distance(BallBody.gameObject.transform.position, LastPos);
        // LastPos is refreshed at every check, so each comparison covers one TimeCheckMoving
        // interval.
        LastPos = BallBody.gameObject.transform.position;
        if (dist <= 0.05f)
        {
            BallBody.AddForce(new Vector3(1000, 0, 0));

        }
        else
        {

        }
    }
}
