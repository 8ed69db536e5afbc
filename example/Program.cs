// The start: plays the Unity engine's part for one race scene made of the game's scripts.
// There is no physics: objects move only as this example sets them.
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

List<GameObject> scene = new List<GameObject>();
// Every object joins scene, and the frame loop sends its messages in scene order, so objects made
// earlier get each message first.
GameObject Make(string name, string tag = "Untagged") { GameObject go = new GameObject(name) { tag = tag }; scene.Add(go); return go; }
// Each wheel is an object of its own, a child of the car's transform, with a 0.4 m radius.
WheelCollider Wheel(GameObject car)
{
	GameObject wheel = Make(car.name + " wheel");
	wheel.transform.parent = car.transform;
	WheelCollider collider = wheel.AddComponent<WheelCollider>();
	collider.radius = 0.4f;
	return collider;
}
Screen.width = 800;
Screen.height = 480;
// Each frame stands for 0.1 s, so the loop's 200 frames cover 20 s.
Time.deltaTime = 0.1f;

// A square path of 60 m sides; its group is the first waypoint.
GameObject path = Make("Path");
foreach (Vector3 position in new[] { new Vector3(0, 0, 60), new Vector3(60, 0, 60), new Vector3(60, 0, 0) })
{
	GameObject node = Make("Waypoint");
	node.transform.position = position;
	node.transform.parent = path.transform;
}
// The loop never sends OnDrawGizmos, so the path is drawn once, here.
path.AddComponent<AIPath>().OnDrawGizmos();

GameObject aiCar = Make("AI car", "AI");
aiCar.transform.position = new Vector3(0, 0, -10);
Collider aiCollider = aiCar.AddComponent<Collider>();
aiCar.AddComponent<Rigidbody>();
aiCar.AddComponent<AudioSource>();
AICarScript ai = aiCar.AddComponent<AICarScript>();
ai.pathGroup = path.transform;
ai.wheelFL = Wheel(aiCar); ai.wheelFR = Wheel(aiCar); ai.wheelRL = Wheel(aiCar); ai.wheelRR = Wheel(aiCar);
ai.breakingMesh = aiCar.AddComponent<Renderer>();
ai.idleBreakLight = new Material();
ai.activeBreakLight = new Material();
ai.gearRatio = new[] { 40, 80, 120, 160 };
ai.topSpeed = 100;
ai.isControll = true;
// This wheel mesh sits outside the car and follows the AI car's front left wheel collider.
Make("AI wheel mesh").AddComponent<AIWheelCoillider>().myWheelCollider = ai.wheelFL;

GameObject sector = Make("Brake sector");
sector.transform.position = new Vector3(30, 0, 60);
AIBrakeSector brakeSector = sector.AddComponent<AIBrakeSector>();
brakeSector.maxBreakTorque = 200;
brakeSector.minCarSpeed = 70;

GameObject player = Make("Player's car", "Player");
Collider playerCollider = player.AddComponent<Collider>();
WheelScriptAndroid car = player.AddComponent<WheelScriptAndroid>();
car.wheelFL = Wheel(player); car.wheelFR = Wheel(player); car.wheelRL = Wheel(player); car.wheelRR = Wheel(player);

GameObject controls = Make("Controls");
ControlButton pedals = controls.AddComponent<ControlButton>();
pedals.up = new Texture { name = "up pedal", width = 128, height = 128 };
pedals.down = new Texture { name = "down pedal", width = 128, height = 128 };
controls.AddComponent<SteeringWheel>().wheelTexture = new Texture2D { name = "steering wheel" };

GameObject timer = Make("Timer");
// While off, the timer gets no Awake, Start or Update from the loop, until the countdown switches
// it on.
timer.SetActive(false);
CountdownShowScript countdown = Make("Countdown").AddComponent<CountdownShowScript>();
countdown.countdownTime = 5.5f;
countdown.number = Make("Countdown text").AddComponent<Text>();
countdown.obj = new[] { timer };

GameObject finishLine = Make("Finish line");
FinishLineScript finish = finishLine.AddComponent<FinishLineScript>();
finish.Timer = timer;
finish.ts = timer.AddComponent<TimerScript>();
finish.PlayerTimeText = Make("Player time").AddComponent<Text>();
finish.HighTimeText = Make("Best time").AddComponent<Text>();
finish.FinishPopup = Make("Finish popup");
finish.FinishPopup.SetActive(false);
finish.HideObject = new[] { controls };
finish.SaveString = "BestTime";
finish.admobCountdownTime = 2;
finish.ActiveAdmob = true;
finish.admob = Make("Admob");
finish.admob.SetActive(false);

// The player's touches: the up pedal held from frame 55; the wheel grabbed at frame 70, turned right, let go at 85.
Touch[] Touches(int frame)
{
	List<Touch> touches = new List<Touch>();
	// The pedal touch is Began only on frame 55 and Stationary after it; the wheel touch is Began
	// at 70, Moved through 84 and Ended at 85, then gone.
	if (frame >= 55)
		touches.Add(new Touch { fingerId = 0, position = new Vector2(490, 10), phase = frame == 55 ? TouchPhase.Began : TouchPhase.Stationary });
	if (frame >= 70 && frame <= 85)
		touches.Add(new Touch { fingerId = 1, position = frame == 70 ? new Vector2(180, 180) : new Vector2(240, 150), phase = frame == 70 ? TouchPhase.Began : frame < 85 ? TouchPhase.Moved : TouchPhase.Ended });
	return touches.ToArray();
}

// Holds the objects already sent Awake and Start; an object joins on the first frame it is active,
// so each starts once, and the timer only once it is switched on.
HashSet<GameObject> started = new HashSet<GameObject>();
bool wasInSector = false, admobShown = false;
for (int frame = 1; frame <= 200; frame++)
{
	float now = frame * Time.deltaTime;
	Input.touches = Touches(frame);
	// Awake goes to all the newly started objects before Start goes to any of them.
	List<GameObject> starting = scene.FindAll(go => go.activeSelf && started.Add(go));
	starting.ForEach(go => go.SendMessage("Awake"));
	starting.ForEach(go => go.SendMessage("Start"));
	// Per frame, every active object gets FixedUpdate, then every one gets Update, then OnGUI; an
	// object switched off mid-frame misses what is left.
	foreach (string message in new[] { "FixedUpdate", "Update", "OnGUI" })
		foreach (GameObject go in scene)
			if (go.activeSelf) go.SendMessage(message);

	// The AI car's wheels spin up under torque and slow under the brakes; it drives at their speed toward its waypoint.
	ai.wheelRL.rpm = ai.wheelFL.rpm = Math.Max(0, ai.wheelRL.rpm + (ai.wheelRL.motorTorque - ai.wheelRL.brakeTorque) * 2 * Time.deltaTime);
	// The car heads straight for its current waypoint; km/h / 3.6 × 0.1 s is the step, so 36 km/h
	// moves it 1 m, and the factor capped at 1 stops it on the waypoint, not past it.
	Vector3 toWaypoint = (ai.path[ai.currentPathObj] as Transform).position - aiCar.transform.position;
	aiCar.transform.position += toWaypoint * Math.Min(1, ai.currentSpeed / 3.6f * Time.deltaTime / toWaypoint.magnitude);
	// Within 15 m of the sector's centre counts as inside; OnTriggerStay goes each frame inside,
	// OnTriggerExit once, on the first frame out.
	bool inSector = (aiCar.transform.position - sector.transform.position).magnitude < 15;
	if (inSector) sector.SendMessage("OnTriggerStay", aiCollider);
	else if (wasInSector) sector.SendMessage("OnTriggerExit", aiCollider);

	// The player's car is pulled by its rear wheels' torque to the finish line, 200 m on.
	float z = player.transform.position.z;
	// The car moves motorTorque × 0.4 × 0.1 m a frame: 2 m at the full 50, so 200 m takes 100
	// frames of drive.
	player.transform.position += new Vector3(0, 0, car.wheelRL.motorTorque * 0.4f * Time.deltaTime);
	// Only the frame whose step crosses z = 200 sends OnTriggerEnter, so the finish line hears of
	// the player once.
	if (z < 200 && player.transform.position.z >= 200)
		finishLine.SendMessage("OnTriggerEnter", playerCollider);
	// Compared with last frame's state, so this prints only on the frame the object turns on.
	if (finish.admob.activeSelf && !admobShown)
		Console.WriteLine($"== {now:F1} s: the admob object is switched on");
	admobShown = finish.admob.activeSelf;
	// Status every 10 frames, one second, and on any frame the AI car enters or leaves the sector.
	if (frame % 10 == 0 || inSector != wasInSector)
		Console.WriteLine($"== {now:F1} s | countdown \"{countdown.number.text}\" | AI car: waypoint {ai.currentPathObj}, {ai.currentSpeed} km/h, braking {ai.isBreaking}, rear brakes {ai.wheelRL.brakeTorque} | player's car: torque {car.wheelRL.motorTorque}, steer {car.wheelFL.steerAngle:F1}");
	wasInSector = inSector;
}
Console.WriteLine($"== Player's time {finish.PlayerTimeText.text}, best time {finish.HighTimeText.text}");
