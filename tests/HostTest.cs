using System;
using System.IO;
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

	protected static void Click(float x, float y)
	{
		Engine.Click(x, y);
		Frames(1);
	}

	// What the frames print on standard output.
	protected static string Output(Action run)
	{
		TextWriter standard = Console.Out;
		StringWriter printed = new StringWriter();
		Console.SetOut(printed);
		try
		{
			run();
		}
		finally
		{
			Console.SetOut(standard);
		}
		return printed.ToString();
	}

	protected static string Text(string name) { return GameObject.Find(name).GetComponent<TextMesh>().text; }

	protected static Vector3 CameraAt { get { return Camera.main.transform.position; } }
}
