/*
 * Collects actions from any thread and runs them in first-in first-out order on whichever thread
 * calls Execute, locking on the queue itself.
 */
using System;
using System.Collections.Generic;

namespace Britenia.Utilities {

public class CrossThreadCommandQueue
{
	protected Queue<Action> _commandQueue;

	public CrossThreadCommandQueue()
	{
		_commandQueue = new Queue<Action>();
	}

	public virtual void Enqueue(Action command) {
		lock (_commandQueue) {
			_commandQueue.Enqueue(command);
		}
	}

	public virtual void Execute() {
		while (_commandQueue.Count > 0) {
			Action command;
			lock (_commandQueue) {
				command = _commandQueue.Dequeue();
			}
			// The command runs outside the lock, so it may enqueue more commands, which this same
			// loop then runs.
			command();
		}
	}
}

} // Britenia.Utilities
