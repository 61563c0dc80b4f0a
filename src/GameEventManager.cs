/*
 * Static hub of three parameterless events; each Trigger method runs its subscribers
 * synchronously.
 */
using UnityEngine;

public static class GameEventManager {

	public delegate void GameEvent();
	public static event GameEvent GameStart;
	public static event GameEvent GameOver;
    public static event GameEvent FirstGame;

	public static void TriggerGameStart()
	{
		// Raising an event with no subscribers would throw, hence the null check.
		if (GameStart != null)
			GameStart();
	}

	public static void TriggerGameOver()
	{
		if (GameOver != null)
			GameOver();
	}

    public static void TriggerFirstGame()
    {
        if (FirstGame != null)
            FirstGame();
    }
}
