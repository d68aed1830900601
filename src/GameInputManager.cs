using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Hands out one GamePlayerInput per Rewired player id and, from a hidden object kept across scene
/// loads, refreshes which device each of them used last, every frame.
/// </summary>
public class GameInputManager : MonoBehaviour
{
	private static GameInputManager instance;
	private static Dictionary<int, GamePlayerInput> playerInputs = new Dictionary<int, GamePlayerInput>();

	public static GamePlayerInput GetPlayerInput(int playerId)
	{
		if (instance == null)
		{
			GameObject managerObject = new GameObject("GameInputManager");
			instance = managerObject.AddComponent<GameInputManager>();
			managerObject.hideFlags = HideFlags.HideAndDontSave;
			DontDestroyOnLoad(managerObject);
		}

		GamePlayerInput input;
		if (!playerInputs.TryGetValue(playerId, out input))
		{
			input = new GamePlayerInput(playerId);
			input.Initialize();
			playerInputs.Add(playerId, input);
		}

		return input;
	}

	private void Update()
	{
		foreach (GamePlayerInput input in playerInputs.Values)
		{
			input.UpdateActiveController();
		}
	}
}
