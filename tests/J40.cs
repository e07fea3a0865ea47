/*
 * Builds two rides with the child objects their components expect, runs 1.5 seconds of frames, and
 * checks that each ride has turned its arm by then.
 */
using UnityEngine;
using Xunit;

public class J40 : Scene
{
	[Fact]
	public void RidesMoveTheirArms()
	{
		GameObject topspinArm = null, swingArm = null;
		StandIn.Build(() =>
		{
			GameObject topspin = new GameObject("Topspin");
			topspinArm = Child(topspin, "rotationsarm_achse");
			Child(topspinArm, "gondel");
			topspin.AddComponent<RideTopspin>();
			GameObject swing = new GameObject("Schiffschaukel");
			swingArm = Child(swing, "plattform/staender/gondel_arm");
			swing.AddComponent<RideSchiffschaukel>();
		});
		StandIn.Run(1.5f);
		// The topspin arm may turn about any axis, so this check uses the angle between rotations,
		// which must be 80 to 100 degrees.
		Assert.InRange(Quaternion.Angle(topspinArm.transform.localRotation, Quaternion.identity), 80f, 100f);
		Assert.InRange(swingArm.transform.localEulerAngles.z, 75f, 80.1f);
	}
}
