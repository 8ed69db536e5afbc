/*
 * Checks each game script against the stub engine with xUnit: helpers build objects, set
 * Input.touches and Time.deltaTime by hand, and call Start, Update, OnGUI or trigger methods in
 * the order the engine would. Drawing is checked by capturing console output, since the stub GUI
 * writes what it draws as text. Touches, frame time, the pedal and steering directions and
 * PlayerPrefs are static, so they carry from test to test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

// One class, so the tests run one at a time.
public class JobTests
{
	/// <summary>
	/// xUnit builds a new JobTests for each test, so every test starts on an 800 × 480 screen; the
	/// other statics are not reset here.
	/// </summary>
	public JobTests() { Screen.width = 800; Screen.height = 480; }

	/// <summary>
	/// Each call makes a new object on its own; nothing sends it Awake or Start, so tests call
	/// Start where a script needs it.
	/// </summary>
	static T Add<T>(string name = "object") where T : Component, new() => new GameObject(name).AddComponent<T>();

	static GameObject Inactive(string name) { GameObject go = new GameObject(name); go.SetActive(false); return go; }

	/// <summary>
	/// Replaces every current touch with one touch of finger 0, so a later call also drops the
	/// previous finger.
	/// </summary>
	static void Touching(TouchPhase phase, float x, float y) { Input.touches = new[] { new Touch { phase = phase, position = new Vector2(x, y) } }; }

	/// <summary>
	/// Captures what the stub engine writes while run runs; finally puts the old writer back even
	/// if run throws.
	/// </summary>
	static string Output(Action run)
	{
		TextWriter was = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { run(); } finally { Console.SetOut(was); }
		return output.ToString();
	}

	static GameObject PathGroup(params Vector3[] nodes)
	{
		GameObject group = new GameObject("path");
		foreach (Vector3 position in nodes)
		{
			Transform node = new GameObject("node").transform;
			node.position = position;
			node.parent = group.transform;
		}
		return group;
	}

	static WheelCollider Wheel() { WheelCollider wheel = Add<WheelCollider>("wheel"); wheel.radius = 0.5f; return wheel; }

	// The path's group, at the origin, is its first waypoint.
	static AICarScript AICar()
	{
		GameObject car = new GameObject("AI car") { tag = "AI" };
		car.AddComponent<Rigidbody>();
		car.AddComponent<AudioSource>();
		AICarScript ai = car.AddComponent<AICarScript>();
		ai.pathGroup = PathGroup(new Vector3(0, 0, 60), new Vector3(60, 0, 60)).transform;
		ai.wheelFL = Wheel(); ai.wheelFR = Wheel(); ai.wheelRL = Wheel(); ai.wheelRR = Wheel();
		ai.breakingMesh = car.AddComponent<Renderer>();
		ai.idleBreakLight = new Material();
		ai.activeBreakLight = new Material();
		ai.gearRatio = new[] { 40, 80, 160, 240 };
		ai.Start();
		ai.transform.position = new Vector3(-30, 0, 0);
		return ai;
	}

	// Up pedal: x 460 to 490, from 10 above the bottom; down pedal: x 310 to 340, from 30 above it.
	static ControlButton Pedals()
	{
		ControlButton pedals = Add<ControlButton>("pedals");
		pedals.up = new Texture { name = "up", width = 100, height = 100 };
		pedals.down = new Texture { name = "down", width = 100, height = 100 };
		pedals.Start();
		return pedals;
	}

	// The wheel's centre is at (180, 110): a touch 70 above it, then 70 right of it, turns it 90 degrees.
	static SteeringWheel TurnedSteeringWheel(float maximumAngle)
	{
		// WheelScriptAndroid adds both wheels' directions, so the UI wheel's is zeroed to leave
		// only this wheel's turn.
		SteeringWheelScript.HorizontalDir = 0;
		SteeringWheel wheel = Add<SteeringWheel>("steering wheel");
		wheel.maximumAngle = maximumAngle;
		wheel.wheelTexture = new Texture2D();
		wheel.Start();
		Touching(TouchPhase.Began, 180, 180);
		wheel.Update();
		Touching(TouchPhase.Moved, 250, 110);
		wheel.Update();
		return wheel;
	}

	[Fact]
	public void AICarSteersTowardItsWaypointAndGoesRoundThePath()
	{
		AICarScript ai = AICar();
		ai.Update();
		// The first waypoint, the group at the origin, lies 30 m along +x from the unrotated car;
		// both front wheels steer 15 degrees toward it.
		Assert.Equal((15f, 15f, 0), (ai.wheelFL.steerAngle, ai.wheelFR.steerAngle, ai.currentPathObj));
		// Each spot is 10 or 15 m short of the current waypoint and moves the car on to the next;
		// past the last of the three waypoints the index wraps to 0.
		foreach ((Vector3 near, int next) in new[] { (new Vector3(0, 0, -10), 1), (new Vector3(0, 0, 45), 2), (new Vector3(60, 0, 45), 0) })
		{
			ai.transform.position = near;
			ai.Update();
			Assert.Equal(next, ai.currentPathObj);
		}
	}

	[Fact]
	public void AICarDrivesAfterItsWaitUnderTopSpeedAndBrakesOverIt()
	{
		AICarScript ai = AICar();
		ai.isControll = true;
		ai.wheelRL.rpm = 500;
		// After a first one-second frame the car has no torque yet; the next, four-second frame
		// gets it driving.
		Time.deltaTime = 1;
		ai.Update();
		Assert.Equal(0, ai.wheelRL.motorTorque);
		Time.deltaTime = 4;
		ai.Update();
		// The expected pitch fits 1 plus how far the speed is into its gear band: 90 km/h is 10 of
		// the 80 between 80 and 160, giving 1.125.
		Assert.Equal((90f, 50f, 50f, 1.125f), (ai.currentSpeed, ai.wheelRL.motorTorque, ai.wheelRR.motorTorque, ai.audio.pitch));
		Assert.Same(ai.idleBreakLight, ai.breakingMesh.material);
		ai.wheelRL.rpm = 1000;
		ai.isBreaking = true;
		ai.Update();
		Assert.Equal((0f, 0f, 10f, 10f, 1.25f), (ai.wheelRL.motorTorque, ai.wheelRR.motorTorque, ai.wheelRL.brakeTorque, ai.wheelRR.brakeTorque, ai.audio.pitch));
		Assert.Same(ai.activeBreakLight, ai.breakingMesh.material);
		ai.wheelRL.rpm = 3000;
		ai.Update();
		Assert.Equal(5.75f, ai.audio.pitch);
		// With no gear ratios the pitch stays at its last value, 5.75.
		ai.gearRatio = new int[0];
		ai.Update();
		Assert.Equal(5.75f, ai.audio.pitch);
	}

	[Fact]
	public void BrakeSectorBrakesAFastAICarLetsASlowOneGoAndLetsOffOnExit()
	{
		AICarScript ai = AICar();
		// The collider sits on a child object tagged AI, so the sector has to reach the car's
		// script from a part of the car.
		GameObject body = new GameObject("body") { tag = "AI" };
		body.transform.parent = ai.transform;
		Collider collider = body.AddComponent<Collider>();
		AIBrakeSector sector = Add<AIBrakeSector>("sector");
		sector.maxBreakTorque = 300;
		sector.minCarSpeed = 60;
		// Above minCarSpeed 60 the sector brakes with its full 300; at 30 it sets inSector false
		// and no brake torque, but isBreaking stays true.
		foreach ((float speed, bool braked) in new[] { (90f, true), (30f, false) })
		{
			ai.currentSpeed = speed;
			sector.gameObject.SendMessage("OnTriggerStay", collider);
			Assert.Equal((braked, true, braked ? 300f : 0, braked ? 300f : 0), (ai.inSector, ai.isBreaking, ai.wheelRL.brakeTorque, ai.wheelRR.brakeTorque));
		}
		sector.gameObject.SendMessage("OnTriggerExit", collider);
		Assert.Equal((false, false, 0f, 0f), (ai.inSector, ai.isBreaking, ai.wheelRL.brakeTorque, ai.wheelRR.brakeTorque));
	}

	[Fact]
	public void CarDetectorKeepsRightAndLeftFromBothBeingSet()
	{
		AICarDetector detector = Add<AICarDetector>();
		detector.thisRight = detector.thisLeft = true;
		detector.Update();
		Assert.Equal((true, false), (detector.thisRight, detector.thisLeft));
	}

	[Fact]
	public void PathDrawsALineFromEachNodeToTheNext()
	{
		AIPath path = PathGroup(new Vector3(0, 0, 10), new Vector3(10, 0, 10)).AddComponent<AIPath>();
		// The first call goes uncaptured; the captured second one still gives exactly two lines,
		// from the group at the origin through both nodes, none back to the start.
		path.OnDrawGizmos();
		Assert.Equal(new[] { "draw line from (0.0, 0.0, 0.0) to (0.0, 0.0, 10.0)", "draw line from (0.0, 0.0, 10.0) to (10.0, 0.0, 10.0)" },
			Output(path.OnDrawGizmos).Split('\n', StringSplitOptions.RemoveEmptyEntries));
	}

	[Fact]
	public void WheelMeshSpinsTurnsAndSitsOnTheGroundOrHangs()
	{
		WheelCollider collider = Add<WheelCollider>("wheel collider");
		collider.radius = 0.4f;
		collider.suspensionDistance = 0.3f;
		collider.rpm = 60;
		collider.steerAngle = 10;
		collider.transform.position = new Vector3(1, 0.6f, 2);
		AIWheelCoillider mesh = Add<AIWheelCoillider>("wheel mesh");
		mesh.myWheelCollider = collider;
		// 60 rpm is one turn a second, so half a second spins the mesh 180 degrees about x, while
		// its y angle copies the 10 degree steer.
		Time.deltaTime = 0.5f;
		mesh.Update();
		Assert.Equal((180f, 10f), (mesh.transform.localEulerAngles.x, mesh.transform.localEulerAngles.y));
		// The ground is 0.6 below the collider, and the mesh sits one radius, 0.4, above it.
		Assert.Equal(0.4f, mesh.transform.position.y, 4);
		collider.transform.position = new Vector3(1, 2, 2);
		mesh.Update();
		// At 2 m the mesh hangs the suspension distance, 0.3, below the collider: 1.7.
		Assert.Equal(1.7f, mesh.transform.position.y, 4);
	}

	[Fact]
	public void PedalsDrawAndSetTheDirectionOfATouchThatBeginsOnThem()
	{
		ControlButton pedals = Pedals();
		Touching(TouchPhase.Began, 475, 10);
		string drawn = Output(pedals.OnGUI);
		Assert.Equal(1, WheelScriptAndroid.vertical_dir);
		Assert.Contains("draw texture up in (x:460.0, y:460.2, width:30.0, height:30.0)", drawn);
		Assert.Contains("draw texture down in (x:310.0, y:450.0, width:30.0, height:30.0)", drawn);
		// Outside both the direction stays; a touch that ends lets go; then the down pedal.
		foreach ((TouchPhase phase, float x, int dir) in new[] { (TouchPhase.Began, 10f, 1), (TouchPhase.Ended, 475f, 0), (TouchPhase.Began, 325f, -1) })
		{
			Touching(phase, x, 15);
			pedals.OnGUI();
			Assert.Equal(dir, WheelScriptAndroid.vertical_dir);
		}
		Input.touches = new Touch[0];
		pedals.OnGUI();
		Assert.Equal(0, WheelScriptAndroid.vertical_dir);
	}

	[Fact]
	public void UIPedalsSetTheDirection()
	{
		ControlScript control = Add<ControlScript>();
		control.Start();
		List<int> dirs = new List<int>();
		foreach (Action uiEvent in new Action[] { control.ForwardBegin, control.ForwardEnd, control.BackwardBegin, control.BackwardEnd })
		{
			uiEvent();
			dirs.Add(WheelScriptAndroid.vertical_dir);
		}
		Assert.Equal(new[] { 1, 0, -1, 0 }, dirs);
	}

	[Fact]
	public void CountdownShowsTheSecondsThenGoThenStartsItsObjects()
	{
		GameObject timer = Inactive("timer");
		CountdownShowScript countdown = Add<CountdownShowScript>("countdown");
		countdown.obj = new[] { timer };
		countdown.number = Add<Text>();
		countdown.countdownTime = 2.5f;
		Time.deltaTime = 1;
		List<string> shown = new List<string>();
		// With one-second frames and 2.5 s to count, the text reads 1 after the first frame, GO
		// for the next two, and is emptied on the frame the timer is switched on.
		for (int frame = 0; frame < 4; frame++)
		{
			countdown.Update();
			shown.Add(countdown.number.text + " " + timer.activeSelf);
		}
		Assert.Equal(new[] { "1 False", "GO False", "GO False", " True" }, shown);
	}

	[Fact]
	public void LapTimerCountsAndDrawsTheTime()
	{
		LapTimer lap = Add<LapTimer>();
		Time.deltaTime = 0.5f;
		lap.Update();
		lap.Update();
		Assert.Contains("draw label \"Time : 1\"", Output(lap.OnGUI));
	}

	[Fact]
	public void RaceTimerStopsAndGivesMinutesSecondsAndHundredths()
	{
		TimerScript ts = Add<TimerScript>();
		// Two frames of 30.75 s make 61.5 s; StopTimer, reached by name through SendMessage,
		// freezes it, so the third frame adds nothing.
		Time.deltaTime = 30.75f;
		ts.Update();
		ts.Update();
		ts.gameObject.SendMessage("StopTimer");
		ts.Update();
		Assert.Equal((61.5f, "01:01:50"), (ts.timer, ts.GetTimeString()));
	}

	/// <summary>
	/// Builds a finish line whose race took raceTime: Start runs before the timer's single frame of
	/// that length.
	/// </summary>
	static FinishLineScript FinishLine(float raceTime)
	{
		FinishLineScript finish = Add<FinishLineScript>("finish line");
		finish.Timer = new GameObject("timer");
		finish.ts = finish.Timer.AddComponent<TimerScript>();
		finish.PlayerTimeText = Add<Text>();
		finish.HighTimeText = Add<Text>();
		finish.FinishPopup = Inactive("popup");
		finish.admob = Inactive("admob");
		finish.HideObject = new[] { new GameObject("pedals") };
		finish.SaveString = "finish line test";
		finish.admobCountdownTime = 0.5f;
		finish.ActiveAdmob = true;
		finish.Start();
		Time.deltaTime = raceTime;
		finish.ts.Update();
		return finish;
	}

	[Fact]
	public void FinishLineStopsThePlayerAndKeepsTheBestTime()
	{
		Collider player = new GameObject("player car") { tag = "Player" }.AddComponent<Collider>();
		FinishLineScript finish = FinishLine(75.25f);
		WheelScriptAndroid.vertical_dir = 1;
		// A collider not tagged Player leaves the pedal direction and the popup as they were.
		finish.OnTriggerEnter(Add<Collider>("AI car"));
		Assert.Equal((1, false), (WheelScriptAndroid.vertical_dir, finish.FinishPopup.activeSelf));
		finish.OnTriggerEnter(player);
		// A timer Update after the finish adds nothing, and the pedal direction has been forced to
		// 0.
		finish.ts.Update();
		Assert.Equal((75.25f, 0), (finish.ts.timer, WheelScriptAndroid.vertical_dir));
		// 75.25 s shows as 01:15:25 and, as the first best time under this key, is saved as 7525
		// hundredths.
		Assert.Equal(("01:15:25", "01:15:25", 7525), (finish.PlayerTimeText.text, finish.HighTimeText.text, PlayerPrefs.GetInt("finish line test", 0)));
		Assert.Equal((true, false), (finish.FinishPopup.activeSelf, finish.HideObject[0].activeSelf));
		Time.deltaTime = 0.75f;
		// The first 0.75 s Update after the finish leaves admob off, though 0.75 exceeds the 0.5
		// wait; the second turns it on.
		finish.Update();
		Assert.False(finish.admob.activeSelf);
		finish.Update();
		Assert.True(finish.admob.activeSelf);

		// PlayerPrefs is static, so this second finish line sees the best time saved above: 80 s
		// is slower, and 01:15:25 and 7525 stay.
		FinishLineScript slower = FinishLine(80);
		slower.OnTriggerEnter(player);
		Assert.Equal(("01:20:00", "01:15:25", 7525), (slower.PlayerTimeText.text, slower.HighTimeText.text, PlayerPrefs.GetInt("finish line test", 0)));
	}

	[Fact]
	public void SteeringWheelTurnsWithTheFingerUpToItsLimitAndTurnsBack()
	{
		// The 90 degree turn is held at the 60 degree limit, so GetAngle and the direction give 1;
		// the pivot's y of 370 is the centre's 110 counted from the top of the 480 screen.
		SteeringWheel wheel = TurnedSteeringWheel(60);
		Assert.Equal((1f, 1f), (wheel.GetAngle(), SteeringWheel.HorizontalDir));
		Assert.Contains("turn what is drawn next by 60.0 degrees around (180.0, 370.0)", Output(wheel.OnGUI));
		Touching(TouchPhase.Ended, 250, 110);
		wheel.Update();
		Input.touches = new Touch[0];
		// Once the finger is gone, a 0.25 s frame brings the wheel from 60 to 10 degrees, 10/60 of
		// the limit; the next frame stops it at 0 rather than passing it.
		Time.deltaTime = 0.25f;
		wheel.Update();
		Assert.Equal(10 / 60f, wheel.GetAngle(), 4);
		wheel.Update();
		Assert.Equal((0f, 0f), (wheel.GetAngle(), SteeringWheel.HorizontalDir));
	}

	[Fact]
	public void UISteeringWheelTurnsOnlyAfterMouseDown()
	{
		GameObject ui = new GameObject("steering wheel");
		ui.transform.position = new Vector3(400, 100, 0);
		SteeringWheelScript wheel = ui.AddComponent<SteeringWheelScript>();
		wheel.wheelImage = ui.AddComponent<RectTransform>();
		EventSystem.current = Add<EventSystem>();
		EventSystem.current.pointerOverGameObject = true;
		SteeringWheelScript.HorizontalDir = 0;
		wheel.Start();
		foreach (bool held in new[] { false, true })
		{
			// Without MouseDown the same drag leaves the wheel still; after it, dragging from
			// (400, 200) to (500, 200) around the wheel at (400, 100) turns it 45 degrees, a z
			// angle of -45, with direction 0.5.
			if (held) wheel.MouseDown();
			Touching(TouchPhase.Began, 400, 200);
			wheel.Update();
			Touching(TouchPhase.Moved, 500, 200);
			wheel.Update();
			Assert.Equal(held ? -45 : 0, wheel.transform.rotation.eulerAngles.z, 3);
			Assert.Equal(held ? 0.5f : 0, SteeringWheelScript.HorizontalDir, 3);
		}
		// An ended touch and one more frame bring angle and direction back to 0.
		Touching(TouchPhase.Ended, 500, 200);
		wheel.Update();
		wheel.Update();
		Assert.Equal((0f, 0f), (wheel.transform.rotation.eulerAngles.z, SteeringWheelScript.HorizontalDir));
	}

	[Fact]
	public void PlayersCarIsPulledByThePedalsAndSteeredByTheWheel()
	{
		ControlButton pedals = Pedals();
		WheelScriptAndroid car = Add<WheelScriptAndroid>("player car");
		car.wheelFL = Wheel(); car.wheelFR = Wheel(); car.wheelRL = Wheel(); car.wheelRR = Wheel();
		(float, float) Pull() { pedals.OnGUI(); car.Update(); return (car.wheelRL.motorTorque, car.wheelRR.motorTorque); }
		Touching(TouchPhase.Began, 475, 15);
		Assert.Equal((50f, 50f), Pull());
		Touching(TouchPhase.Began, 325, 15);
		Assert.Equal((-50f, -50f), Pull());
		Input.touches = new Touch[0];
		Assert.Equal((0f, 0f), Pull());
		// With a 500 degree limit the 90 degree turn still drives both front wheels to the full 15
		// degrees of maxSteer.
		TurnedSteeringWheel(500);
		car.Update();
		Assert.Equal((15f, 15f), (car.wheelFL.steerAngle, car.wheelFR.steerAngle));
	}
}
