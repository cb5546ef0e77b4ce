using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a fresh engine stand-in with the game's scene list installed, and fails if a
/// script threw during it.
/// </summary>
public abstract class Engine : System.IDisposable
{
	protected Engine()
	{
		EngineHost.Reset();
		Scenes.Install();
	}

	public void Dispose() => Assert.Empty(EngineHost.Errors);

	protected static Touch Finger(int id, float x, float y, TouchPhase phase) =>
		new Touch { fingerId = id, position = new Vector2(x, y), phase = phase };
}
