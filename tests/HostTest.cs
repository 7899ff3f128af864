using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts from a blank engine with the host's own levels.
public abstract class HostTest
{
	protected HostTest()
	{
		Engine.Reset();
		Levels.Register();
	}

	protected static void Frames(int count)
	{
		for (int i = 0; i < count; i++)
			Engine.Frame();
	}

	protected static Vector3 CameraAt { get { return Camera.main.transform.position; } }
}
