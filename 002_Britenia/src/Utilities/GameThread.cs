using System;
using UnityEngine;

namespace Britenia.Utilities
{
public class GameThread : MonoBehaviour
{
	public event Action OnUpdate;

	/// <summary>
	/// Occurs when application pause state changes. if true, app entering puase state.
	/// </summary>
	public event Action<bool> OnPause;

	CrossThreadCommandQueue _commands;

	void Awake()
	{
		_commands = new CrossThreadCommandQueue();

		// Keeps the queue and events alive across scene loads, so commands enqueued before a load
		// still run.
		DontDestroyOnLoad(gameObject);
	}

	void Update()
	{
		// Queued commands run before OnUpdate subscribers within the same frame.
		_commands.Execute();

		if (OnUpdate != null) {
			OnUpdate();
		}
	}

	public void Enqueue(Action command) {
		_commands.Enqueue(command);
	}

	/// <summary>
	/// Forwards Unity's pause callback; true means the app is entering pause.
	/// </summary>
	void OnApplicationPause(bool pauseState) {
		if (OnPause != null) {
			OnPause(pauseState);
		}
	}
}

}
