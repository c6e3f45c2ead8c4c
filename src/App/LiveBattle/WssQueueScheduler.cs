/*
 * Runs UI commands one at a time. Enqueue stores a command and its model and publishes it on the
 * bus only when nothing is in flight. The handling side must call Consume when its work ends,
 * which unlocks the queue and publishes the next command. Clean drops pending commands and the
 * lock.
 */
using System.Collections.Generic;
using Fenremex.Core.Logging;
using Fenremex.Core.Network.GameServices;
using Fenremex.Core.ObjectPooling;
using Fenremex.Core.ZeroQ;
using Fenremex.Core.IOC;

namespace Fenremex.App.LiveBattle
{
	public class WssQueueScheduler <T>
	{
		class Node
		{
			public string command;
			public T model;
		}

		Queue<Node> queue;
		bool isLockedOnCurrentModel;

		Bus bus;
		protected SmartLogger logger;

		[ Inject ] 
		public WssQueueScheduler(Bus bus)
		{
			queue = new Queue<Node>();
			this.bus = bus;
			logger = SmartLogger.GetLogger (this.GetType().FullName);
		}

		/// <summary>
		/// Empty means nothing is queued and nothing is in flight, so callers can wait for the last
		/// animation to finish.
		/// </summary>
		public bool IsEmpty { get { return queue.Count == 0 && !isLockedOnCurrentModel; } }

		public void Enqueue(string command, T model)
		{
			logger.Debug(command);
			queue.Enqueue(new Node() { command = command, model = model } );
			ProcessNext();
		}

		public void Consume()
		{
			isLockedOnCurrentModel = false;
			ProcessNext();
		}
			
		void ProcessNext()
		{
			if (queue.Count == 0)
			{
				return;
			}

			if (isLockedOnCurrentModel)
			{
				return;
			}

			// The lock is taken before publishing, so a handler that enqueues during Publish only
			// adds to the queue and does not start a nested command.
			isLockedOnCurrentModel = true;
			Node node = queue.Dequeue();
			bus.Publish( node.command, node.model );
		}

		public void Clean()
		{
			queue.Clear();
			isLockedOnCurrentModel = false;
		}
	}
}
