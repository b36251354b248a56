// Stand-in for the Loom thread helper: work on worker threads, results handed back on the main thread.
using System;
using System.Collections.Generic;
using System.Threading;
using UnityEngine;

public class Loom : MonoBehaviour
{
	public static bool initialized;
	static Loom current;
	static List<Action> queue = new List<Action>();

	/// <summary>Makes the "Loom" object, kept across scene loads, unless it is there.</summary>
	static void Initialize()
	{
		if (initialized && current != null) return;
		current = new GameObject("Loom").AddComponent<Loom>();
		DontDestroyOnLoad(current.gameObject);
		initialized = true;
	}

	public static void RunAsync(Action action)
	{
		Initialize();
		new Thread(() => action()) { IsBackground = true }.Start();
	}

	/// <summary>The action runs in the Loom object's next Update.</summary>
	public static void QueueOnMainThread(Action action)
	{
		lock (queue) queue.Add(action);
	}

	void Update()
	{
		Action[] actions;
		lock (queue)
		{
			actions = queue.ToArray();
			queue.Clear();
		}
		foreach (Action a in actions) a();
	}
}
