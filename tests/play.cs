using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in keeps one scene for the process, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Builds the example's level for a test, with the log captured, and steps it as a player would.
/// </summary>
public class play {
	protected level l;
	protected StringWriter log = new StringWriter();

	protected play () {
		Console.SetOut(log);
		Screen.dpi = 326;
	}

	protected level start (RuntimePlatform platform = RuntimePlatform.WindowsEditor, int scene = 1) {
		l = level.build(platform, scene);
		l.frames(1);
		return l;
	}

	// Puts the hero on the ground at x, as where a walk would have taken him.
	protected void at (float x) {
		l.hero.transform.position = new Vector3(x, 1, 0);
	}

	protected static void near (Vector3 expected, Vector3 actual) {
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, "expected " + expected + ", was " + actual);
	}

	protected static GameObject child (Transform parent, int index) {
		foreach (Transform c in parent) if (index-- == 0) return c.gameObject;
		return null;
	}

	protected Vector3 hero { get { return l.hero.transform.position; } }

	protected int count<T> () where T : UnityEngine.Object { return UnityEngine.Object.FindObjectsOfType<T>().Length; }

	// Steps until the condition holds, at most the given frames; returns whether it did.
	protected bool until (Func<bool> condition, int most) {
		for (int i = 0; i < most; i++) {
			if (condition()) return true;
			l.frames(1);
		}
		return condition();
	}
}
