/*
 * Drives the Tutorial scene with simulated keys and frames, asserting which clip plays on
 * MelisaModel, how Melisa and the camera move, and what torque and steer the keyboard car takes.
 * Combos such as LeftShift+W hold a modifier with a direction.
 */
using UnityEngine;
using Xunit;

/// <summary>The tutorial: the character's moves and animations, the orbit camera, the keyboard car.</summary>
public class TutorialTests
{
	static string Playing() { return Play.Get<Animation>("MelisaModel").playing; }

	[Fact]
	public void TheCharacterWalksRunsCrouchesJumpsTalksPushesEntersTheVentAndLooksSad()
	{
		Example.Start("Tutorial");
		// After 30 frames the camera sits above -1.2 on z; this spot is the baseline for the
		// running distance check.
		Example.Frames(30);
		Vector3 camera = Play.Obj("Camera").transform.position;
		Assert.True(camera.z > -1.2f);
		Example.Key("W", 10);
		Assert.Equal("Caminar", Playing());
		Assert.True(Play.Obj("Melisa").transform.position.z > 0);
		Example.Key("W", 2);
		// Holding W long enough turns Caminar into Correr, and the camera pulls further away.
		Example.Key("W", 20);
		Assert.Equal("Correr", Playing());
		Assert.True(Vector3.Distance(Play.Obj("Camera").transform.position, Play.Obj("Melisa").transform.position) > Vector3.Distance(camera, Vector3.zero));
		Example.Key("W", 40);
		Assert.Equal("Correr", Playing());
		Example.Frames(40);
		Example.Key("LeftShift+W", 5);
		Assert.Equal("CaminarAgachada", Playing());
		Example.Frames(5);
		// The jump lifts Melisa and she lands back at exactly 0 within 50 frames.
		Example.Key("Space", 3);
		Assert.Equal("Saltar", Playing());
		Assert.True(Play.Obj("Melisa").transform.position.y > 0);
		Example.Frames(50);
		Assert.Equal(0f, Play.Obj("Melisa").transform.position.y);
		Example.Key("LeftAlt+W", 5);
		Assert.Equal("EmpujandoCaja", Playing());
		Example.Key("LeftControl", 2);
		Assert.Equal("EntrarPaca", Playing());
		Example.Key("Tab", 2);
		Assert.Equal("Triste", Playing());
		// Talking disables ControlCamara and keeps Melisa in place under W.
		Example.Key("H", 1);
		Example.Frames(1);
		Assert.Equal("Hablando", Playing());
		Assert.False(Play.Get<ControlCamara>("Camera").enabled);
		Vector3 talking = Play.Obj("Melisa").transform.position;
		Example.Key("W", 10);
		Assert.Equal(talking, Play.Obj("Melisa").transform.position);
	}

	[Fact]
	public void TheKeyboardCarTakesTorqueFromVerticalAndSteeringFromHorizontal()
	{
		Example.Start("Tutorial");
		// W+A gives -500 torque and -20 steer on CarV2's wheels.
		Example.Key("W+A", 3);
		Assert.Equal(-500f, Play.Get<WheelCollider>("CarV2/BackLeftWheel").motorTorque);
		Assert.Equal(-20f, Play.Get<WheelCollider>("CarV2/FrontLeftWheel").steerAngle);
	}
}
