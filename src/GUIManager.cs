/*
 * Hides or shows the game-over texts in response to GameEventManager's static events, and while
 * enabled turns a space press or new touch into a game start.
 */
using UnityEngine;

public class GUIManager : MonoBehaviour 
{
	public GUIText gameOverText, scoreText, scoreValue;

	void Start ()
	{
		GameEventManager.GameStart += GameStart;
		GameEventManager.GameOver += GameOver;
        GameEventManager.FirstGame += FirstGame;
		// Fired right away so the texts start hidden and Update polls input.
		GameEventManager.TriggerFirstGame();
	}

	void OnDestroy ()
	{
		// The events are static and outlive this object, so its handlers are removed here.
		GameEventManager.GameStart -= GameStart;
		GameEventManager.GameOver -= GameOver;
		GameEventManager.FirstGame -= FirstGame;
	}

	// Update is called once per frame
	void Update () {
		if (Input.GetKey("space") || (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began))
			GameEventManager.TriggerGameStart();
	}

	public void GameStart()
	{
		gameOverText.enabled = false;
        scoreText.enabled = false;
        scoreValue.enabled = false;
        // Disabling stops Update, so input can't trigger GameStart again until GameOver re-enables
        // it.
        enabled = false;
    }

	public void GameOver()
	{
		gameOverText.enabled = true;
        scoreText.enabled = true;
        scoreValue.enabled = true;
        scoreValue.text = PlayerPrefs.GetInt("High Score").ToString();
		enabled = true;
	}

    public void FirstGame()
    {
        gameOverText.enabled = false;
        scoreText.enabled = false;
        scoreValue.enabled = false;
        enabled = true;
    }
}
