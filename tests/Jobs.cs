using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class Jobs
{
	[Fact]
	public void Spin ()
	{
		var spin = new GameObject ("AutoRotate").AddComponent<AutoRotate> ();
		Host.Frame (0.25f);
		Host.Frame (0.75f);
		Assert.Equal (50.0, Math.Atan2 (spin.transform.forward.x, spin.transform.forward.z) * 180 / Math.PI, 3);
	}
}
