using System;
using UnityEngine;
using Xunit;

// Each test starts from a clean stand-in: no objects, time 0, no scenes or prefabs, an empty save folder.
public abstract class HostTest : IDisposable
{
	/// <summary>
	/// Reset runs both before and after every test, so objects, time, errors or saves left by one
	/// test never reach the next.
	/// </summary>
	protected HostTest() { UnityHost.Reset(); }

	public void Dispose() { UnityHost.Reset(); }

	protected static GameObject Make(string name, Transform parent = null)
	{
		var go = new GameObject(name);
		if (parent) go.transform.SetParent(parent);
		return go;
	}

	protected static T Make<T>(string name, Transform parent = null) where T : Component
	{
		return Make(name, parent).AddComponent<T>();
	}

	protected static void NoScriptErrors()
	{
		Assert.True(UnityHost.Errors.Count == 0, string.Join("\n", UnityHost.Errors));
	}
}
