/*
 * Covers the building blocks levels are made from: value terminals and doodads, triggers and
 * actions, levers driving doors, camera triggers and follower cameras, damage effects, small
 * utility components and editor gizmos. Each test wires these by hand and steps the simulated
 * engine through frames, checking outputs against worked numbers. The helpers create components
 * (Make on a fresh GameObject), link a terminal through a FloatValue or BooleanValue, and compare
 * positions or directions within a tolerance. Tests start from Engine.Reset, Scenes.Start or
 * Play.Level, build inside Engine.Build, and finish by asserting no engine errors.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Level logic: parts wired as a level's inspector would, stepped frame by frame.</summary>
public class LevelLogicTests
{
	/// <summary>
	/// AddComponent returns an untyped Component; this casts it to the requested type.
	/// </summary>
	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }
	static T Make<T>(string name = "part") where T : Component { return Add<T>(new GameObject(name)); }
	/// <summary>
	/// Doodads read and write terminals only through these value links, so F and B are how every
	/// connection below is made.
	/// </summary>
	static FloatValue F(FloatValueTerminal t) { return new FloatValue { terminal = t }; }
	static BooleanValue B(BooleanValueTerminal t) { return new BooleanValue { terminal = t }; }
	/// <summary>
	/// Euclidean distance under d, 0.01 by default. Also used for unit direction vectors, and for
	/// Vector2 results through the implicit conversion to Vector3 with z = 0.
	/// </summary>
	static bool Near(Vector3 a, Vector3 b, float d = 0.01f) { return Vector3.Distance(a, b) < d; }

	[Fact]
	public void SignalNetworkSlidesPlaysAndFadesMusic()
	{
		GameController control = Scenes.Start();
		FloatValueTerminal time = null;
		BooleanValueTerminal open = null;
		SlideObjectDoodad slide = null;
		Animation anim = null;
		AudioClip song = new AudioClip();
		Engine.Build(() =>
		{
			// A timer running from the start with a 2-second cycle writes to the time terminal.
			// That terminal drives the slide between A at the origin and B at y = 4, and a range
			// check whose boolean starts both the animation and the music fade.
			time = Make<FloatValueTerminal>();
			open = Make<BooleanValueTerminal>();
			TimerDoodad timer = Make<TimerDoodad>();
			timer.runningInput.defaultValue = true;
			timer.timerForOneCycle = 2;
			timer.output = F(time);
			slide = Make<SlideObjectDoodad>();
			Transform a = new GameObject("A").transform, b = new GameObject("B").transform;
			b.position = new Vector3(0, 4, 0);
			slide.positions = new[] { a, b };
			slide.input = F(time);
			InputInRangeDoodad range = Make<InputInRangeDoodad>();
			range.input = F(time);
			range.output = B(open);
			AnimationDoodad play = Make<AnimationDoodad>();
			anim = play.anim = Add<Animation>(play.gameObject);
			play.animationName = "open";
			play.input = B(open);
			FadeMusicDoodad fade = Make<FadeMusicDoodad>();
			fade.input = B(open);
			fade.clip = song;
		});
		// y ≈ 2 is halfway from A (0) to B (4). At that point the range check hasn't opened, so no
		// animation is playing.
		Engine.Frames(60);
		Assert.Equal(2f, slide.transform.position.y, 1);
		Assert.Null(anim.playing);
		// 54 more frames bring the time into the range check's range. The terminal opens and the
		// animation plays "open"; one frame later the fade has put the song on the controller's
		// music source.
		Engine.Frames(54);
		Assert.True(open.val);
		Assert.Equal("open", anim.playing);
		Engine.Frame();
		Assert.Same(song, control.music.source.clip);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BooleanValueWritesOnEdgesUnlessContinuous()
	{
		Engine.Reset();
		BooleanValueTerminal input = null, edge = null, held = null, pulse = null;
		Engine.Build(() =>
		{
			// One input feeds three outputs. The diode's default link writes only when the input
			// changes. The latch writes true every frame but never writes false. The short pulse
			// writes both true and false every frame.
			input = Make<BooleanValueTerminal>();
			edge = Make<BooleanValueTerminal>();
			held = Make<BooleanValueTerminal>();
			pulse = Make<BooleanValueTerminal>();
			DiodeDoodad diode = Make<DiodeDoodad>();
			diode.input = B(input);
			diode.output = B(edge);
			DiodeDoodad latch = Make<DiodeDoodad>();
			latch.input = B(input);
			latch.output = new BooleanValue { terminal = held, fireOnTrueContinous = true, fireOnFalse = false };
			ShortPulseDoodad shortPulse = Make<ShortPulseDoodad>();
			shortPulse.input = B(input);
			shortPulse.output = new BooleanValue { terminal = pulse, fireOnTrueContinous = true, fireOnFalseContinous = true };
		});
		input.val = true;
		Engine.Frame();
		Assert.True(edge.val && held.val && pulse.val);
		// Clearing the outputs by hand shows which ones rewrite. With the input still true, the
		// diode has no change to report and the pulse has ended, so only the latch sets its
		// terminal again.
		edge.val = held.val = pulse.val = false;
		Engine.Frame();
		Assert.False(edge.val || pulse.val);
		Assert.True(held.val);
		// Presetting edge and pulse to true, then dropping the input: the diode writes the falling
		// edge and the pulse writes its continuous false. The latch, which never fires on false,
		// stays true.
		edge.val = pulse.val = true;
		input.val = false;
		Engine.Frame();
		Assert.False(edge.val || pulse.val);
		Assert.True(held.val);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DoodadsComputeTheirOutputs()
	{
		Engine.Reset();
		FloatValueTerminal three = null, sum = null, rate = null, product = null, scaled = null, mapped = null, clock = null;
		BooleanValueTerminal no = null, inverted = null, latched = null, inRange = null;
		Engine.Build(() =>
		{
			three = Make<FloatValueTerminal>();
			three.val = 3;
			sum = Make<FloatValueTerminal>(); rate = Make<FloatValueTerminal>(); product = Make<FloatValueTerminal>();
			scaled = Make<FloatValueTerminal>(); mapped = Make<FloatValueTerminal>(); clock = Make<FloatValueTerminal>();
			no = Make<BooleanValueTerminal>(); inverted = Make<BooleanValueTerminal>();
			latched = Make<BooleanValueTerminal>(); inRange = Make<BooleanValueTerminal>();
			// Each doodad type is built twice, plain and timeScaled, each writing to its own
			// terminal. Both range checks read the timer's clock; only the plain one outputs when
			// true and nothing otherwise.
			foreach (bool timed in new[] { false, true })
			{
				AdderDoodad adder = Make<AdderDoodad>();
				adder.inputA.defaultValue = 2;
				adder.inputB = F(three);
				adder.output = F(timed ? rate : sum);
				adder.timeScaled = timed;
				MultiplyDoodad multiply = Make<MultiplyDoodad>();
				multiply.inputA.defaultValue = 2;
				multiply.inputB = F(three);
				multiply.output = F(timed ? scaled : product);
				multiply.timeScaled = timed;
				InputInRangeDoodad range = Make<InputInRangeDoodad>();
				range.input = F(clock);
				range.output = B(timed ? inRange : latched);
				range.minValue = 0.5f;
				range.onlyOutputWhenTrue = !timed;
			}
			BoolToFloatDoodad toFloat = Make<BoolToFloatDoodad>();
			toFloat.input.defaultValue = true;
			toFloat.output = F(mapped);
			InvertDoodad invert = Make<InvertDoodad>();
			invert.input = B(no);
			invert.output = B(inverted);
			TimerDoodad timer = Make<TimerDoodad>();
			timer.runningInput.defaultValue = true;
			timer.timerForOneCycle = 0.5f;
			timer.outputMult = 2;
			timer.output = F(clock);
		});
		// 8 frames of 1/40 s make 0.2 s. The adder gives 2 + 3 = 5, or 5 × 1/40 when time-scaled;
		// the multiplier gives 2 × 3 = 6, or 6/40. The timer gives 0.2 / 0.5 × 2 = 0.8, and the
		// inverter turns the unset false into true.
		Engine.Frames(8, 1f / 40);
		Assert.Equal(5, sum.val);
		Assert.Equal(5f / 40, rate.val, 4);
		Assert.Equal(6, product.val);
		Assert.Equal(6f / 40, scaled.val, 4);
		Assert.Equal(0, mapped.val);
		Assert.True(inverted.val);
		Assert.Equal(0.8f, clock.val, 3);
		// A clock of 0.8 is above minValue 0.5, so both range outputs are true.
		Assert.True(latched.val && inRange.val);
		// 16 more frames reach 0.6 s, which wraps the 0.5 s cycle: (0.6 − 0.5) / 0.5 × 2 = 0.4.
		// That is below 0.5, so the when-true-only check leaves its terminal true while the other
		// writes false.
		Engine.Frames(16, 1f / 40);
		Assert.Equal(0.4f, clock.val, 3);
		Assert.True(latched.val);
		Assert.False(inRange.val);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CharacterLeavingTriggerFiresThatSidesActions()
	{
		GameController control = Play.Level();
		Transform player = ((CharacterScript)Object.FindObjectOfType(typeof(CharacterScript))).transform;
		BoolOutput ahead = null, behind = null;
		BooleanValueTerminal signal = null;
		Engine.Build(() =>
		{
			// A 3-unit trigger box centred on the player. Leaving it forwards latches Ahead and
			// sets the signal. Leaving it backwards latches Behind and ends the level, which shows
			// as Notice focus.
			Trigger trigger = Make<Trigger>("Trigger");
			trigger.transform.position = player.position;
			Add<BoxCollider>(trigger.gameObject).size = new Vector3(3, 3, 3);
			trigger.collider.isTrigger = true;
			ahead = Make<BoolOutput>("Ahead");
			behind = Make<BoolOutput>("Behind");
			signal = Make<BooleanValueTerminal>();
			trigger.triggerors = new[] { player };
			trigger.forwardExitActions = new Action[] { Add<BoolLatchAction>(ahead.gameObject) };
			trigger.backwardExitActions = new Action[] { Add<BoolLatchAction>(behind.gameObject), Make<EndLevelAction>() };
			trigger.forwardExitOutput = B(signal);
		});
		// Vertical input walks the player out one side, then the other. Each loop stops at 600 or
		// 900 frames, so a character that never leaves fails the assertions instead of hanging.
		Input.SetAxis("Vertical", 1);
		for (int i = 0; i < 600 && !ahead.output; i++) Engine.Frame();
		Assert.True(ahead.output && signal.val);
		Assert.False(behind.output);
		Assert.Equal(GameFocus.Game, control.focus);
		Input.SetAxis("Vertical", -1);
		for (int i = 0; i < 900 && !behind.output; i++) Engine.Frame();
		Assert.True(behind.output);
		Assert.Equal(GameFocus.Notice, control.focus);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ActionRearmsAfterItsResetTime()
	{
		Engine.Reset();
		CameraControl cam = null;
		CameraAction once = null, again = null, always = null;
		Engine.Build(() =>
		{
			cam = Make<CameraControl>("Camera");
			Add<Camera>(cam.gameObject);
			once = Make<CameraAction>();
			again = Make<CameraAction>();
			always = Make<CameraAction>();
			again.resetTime = 1;
			always.resetTime = 0;
			once.cam = again.cam = always.cam = cam;
		});
		// Nudges an action up one unit and fires it. Returns true when the camera control's target
		// has moved to the action, meaning the action actually ran.
		System.Func<CameraAction, bool> moves = a => { a.transform.position += Vector3.up; a.DoAction(); return Near(cam.targetPos, a.transform.position); };
		// All three run the first time. After 30 frames only the resetTime 0 action runs again.
		// After 40 more frames the 1-second action has rearmed as well, but the one left at its
		// default reset still hasn't.
		Assert.True(moves(once) && moves(again) && moves(always));
		Engine.Frames(30);
		Assert.False(moves(once) || moves(again));
		Assert.True(moves(always));
		Engine.Frames(40);
		Assert.False(moves(once));
		Assert.True(moves(again));
		Assert.Empty(Engine.errors);
	}

	/// <summary>
	/// Builds a lever with audio, a ScalarOutput and a float output terminal, plus a door driven by
	/// the ScalarOutput. The door panel starts at (0, 0, 5), slides up to 4 along x and turns up to
	/// 90° about y. One 0.02 s frame runs before the outputs are returned.
	/// </summary>
	static LeverEffectable Lever(out ScalarOutput scalar, out FloatValueTerminal signal, out Transform door)
	{
		Scenes.Start();
		LeverEffectable lever = null;
		// The build lambda captures plain locals because C# lambdas can't capture out parameters;
		// these locals are copied to the outs after the frame.
		ScalarOutput s = null;
		FloatValueTerminal t = null;
		Transform d = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject("Lever");
			Add<AudioSource>(go);
			s = Add<ScalarOutput>(go);
			lever = Add<LeverEffectable>(go);
			lever.maxSpin = 90;
			lever.rachetFrequency = 5;
			lever.rachetSound = new AudioClip();
			lever.output = F(t = Make<FloatValueTerminal>());
			Door gate = Make<Door>("Door");
			gate.doorObject = d = new GameObject("Panel").transform;
			d.position = new Vector3(0, 0, 5);
			gate.direction = Vector3.right;
			gate.maxDistance = 4;
			gate.rotation = Quaternion.Euler(0, 90, 0);
			gate.inputObject = s;
		});
		Engine.Frame(0.02f);
		scalar = s;
		signal = t;
		door = d;
		return lever;
	}

	[Fact]
	public void LeverHitOpensDoorAndSpringsBack()
	{
		ScalarOutput scalar;
		FloatValueTerminal signal;
		Transform door;
		LeverEffectable lever = Lever(out scalar, out signal, out door);
		// A 1200 force along x spins the lever. After 18 frames of 0.02 s the scalar lies between
		// 0.8 and 0.95. The terminal, the door slide (4 × open along x) and the door angle (90 ×
		// open degrees) all follow it, and the ratchet clip has been played 10–18 times.
		lever.DoEffect(new WeaponEffect { force = new Vector3(1200, 0, 0) });
		Engine.Frames(18, 0.02f);
		float open = scalar.output;
		Assert.InRange(open, 0.8f, 0.95f);
		Assert.Equal(open, signal.val);
		Assert.True(Near(door.position, new Vector3(4 * open, 0, 5)));
		Assert.Equal(90 * open, Quaternion.Angle(Quaternion.identity, door.rotation), 1);
		Assert.InRange(lever.audio.oneShots.Count, 10, 18);
		Assert.Same(lever.rachetSound, lever.audio.oneShots[0]);
		// 300 more frames of 0.02 s (6 s) let the lever spring back below 0.1.
		Engine.Frames(300, 0.02f);
		Assert.True(scalar.output < 0.1f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LeverStopsAtItsLimitAndBouncesAtTheBand()
	{
		ScalarOutput scalar;
		FloatValueTerminal signal;
		Transform door;
		LeverEffectable lever = Lever(out scalar, out signal, out door);
		// A −1200 force leaves the output under 0.2.
		lever.DoEffect(new WeaponEffect { force = new Vector3(-1200, 0, 0) });
		Engine.Frames(18, 0.02f);
		Assert.True(scalar.output < 0.2f);
		// A 24000 force pins the spin at the 90° maxSpin with its speed zeroed, so the output is 1
		// and the door is fully slid to x = 4.
		lever.DoEffect(new WeaponEffect { force = new Vector3(24000, 0, 0) });
		Engine.Frame(0.02f);
		Assert.Equal(90, Mathf.Abs(lever.spin));
		Assert.Equal(0, lever.spinSpeed);
		Assert.Equal(1, signal.val);
		Assert.True(Near(door.position, new Vector3(4, 0, 5)));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void CameraTriggerSwitchesViewsAndControlBlends()
	{
		Engine.Reset();
		Rigidbody body = null;
		cameraTrigger trigger = null;
		Camera cam = null;
		CameraControl control = null;
		Engine.Build(() =>
		{
			// A gravity-free body moving 5 units/s along z crosses the trigger box at the origin.
			// The trigger switches its camera between two views: view i sits at (10i, 5, −5) with
			// field of view 20 + 20i.
			body = Make<Rigidbody>("Body");
			body.useGravity = false;
			body.velocity = new Vector3(0, 0, 5);
			Add<SphereCollider>(body.gameObject);
			trigger = Make<cameraTrigger>("Trigger");
			Add<BoxCollider>(trigger.gameObject).isTrigger = true;
			trigger.triggeror = body.transform;
			trigger.cam = cam = Make<Camera>("Camera");
			trigger.camPositions = new Transform[2];
			for (int i = 0; i < 2; i++)
			{
				CameraPositon view = Make<CameraPositon>("View");
				view.fieldOfView = 20 + 20 * i;
				view.transform.position = new Vector3(10 * i, 5, -5);
				view.transform.forward = new Vector3(i, -1, 1);
				trigger.camPositions[i] = view.transform;
			}
			control = Make<CameraControl>("Cutscene");
			Add<Camera>(control.gameObject);
		});
		// After 45 frames the body has left the box forwards and the camera has taken view 1's
		// pose and field of view of 40.
		Engine.Frames(45);
		Assert.Equal(1, trigger.currentCam);
		Assert.True(Near(cam.transform.position, trigger.camPositions[1].position) && Near(cam.transform.forward, trigger.camPositions[1].forward));
		Assert.Equal(40, cam.fieldOfView, 2);
		// Reversing the body sends it back through the box, and the camera returns to view 0.
		body.velocity = -body.velocity;
		Engine.Frames(90);
		Assert.Equal(0, trigger.currentCam);
		Assert.True(Near(cam.transform.position, trigger.camPositions[0].position));
		// MoveCamera blends toward (0, 0, 10), facing right, with field of view 90. At 16 frames
		// it is about halfway (z ≈ 5, 45° from right); by 32 frames it has stopped animating at
		// the end pose.
		control.MoveCamera(new Vector3(0, 0, 10), Vector3.right, 90, 2);
		Engine.Frames(16);
		Assert.True(Near(control.transform.position, new Vector3(0, 0, 5), 0.2f));
		Assert.Equal(45, Vector3.Angle(control.transform.forward, Vector3.right), 0);
		Engine.Frames(16);
		Assert.False(control.isAnimating);
		Assert.True(Near(control.transform.position, new Vector3(0, 0, 10)) && Near(control.transform.forward, Vector3.right));
		Assert.Equal(90, ((Camera)control.GetComponent(typeof(Camera))).fieldOfView);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FollowerCamerasFollowAMovingBody()
	{
		Engine.Reset();
		Rigidbody body = null;
		FollowerCamera follower = null;
		FollowerCamera1 walled = null;
		FollowerCameraOld old = null;
		Engine.Build(() =>
		{
			body = Make<Rigidbody>("Body");
			body.useGravity = false;
			body.velocity = new Vector3(10, 0, 0);
			// Two thin wide walls on layer 8 at z = −5 and −3 lie between the body's path and a
			// camera behind it.
			foreach (float z in new[] { -5f, -3f })
			{
				GameObject wall = new GameObject("Wall");
				wall.layer = 8;
				wall.transform.position = new Vector3(0, 0, z);
				Add<BoxCollider>(wall).size = new Vector3(1000, 10, 0.2f);
			}
			follower = Make<FollowerCamera>("Cam");
			walled = Make<FollowerCamera1>("Cam1");
			old = Make<FollowerCameraOld>("CamOld");
			follower.followee = walled.followee = old.followee = body;
			walled.posVelocityDistance = 0;
		});
		// After 300 frames the plain follower sits about (−9.44, 10.32, 0) from the body and looks
		// at it. The wall-aware one stays above and in front of z = −3. The old one has moved
		// along +x and faces mostly +x.
		Engine.Frames(300);
		Vector3 at = body.position;
		Assert.True(Near(follower.transform.position - at, new Vector3(-9.44f, 10.32f, 0), 0.1f));
		Assert.True(Near(follower.transform.forward, (at - follower.transform.position).normalized));
		Vector3 pulled = walled.transform.position - at;
		Assert.True(pulled.y > 4 && pulled.z > -3 && pulled.x > -10.5f);
		Assert.True(old.transform.position.x > 5 && old.transform.forward.x > 0.5f);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ShockAndFireEffectsShowWhileTheyLast()
	{
		Scenes.Start();
		Effectable target = null;
		Engine.Build(() =>
		{
			target = Make<Effectable>("Target");
			target.maxHealth = target.health = 100;
		});
		Engine.Frame();
		// One unit each of shock and fire. The next frame shows a Shock(Clone) child and an
		// emitting particle system; both are gone after 190 frames, and health has dropped from
		// 100 to 91.
		target.DoEffect(new WeaponEffect { shock = 1, fire = 1 });
		Engine.Frame();
		Transform shock = target.transform.FindChild("Shock(Clone)");
		ParticleSystem fire = (ParticleSystem)target.GetComponentInChildren(typeof(ParticleSystem));
		Assert.True(shock && fire.enableEmission);
		Engine.Frames(190);
		Assert.False(shock || fire.enableEmission);
		Assert.Equal(91, target.health, 0);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DustwaveAndSparksScaleFromAmplitudeAndForce()
	{
		Engine.Reset();
		// The prefabs are set up before instancing, so each Instantiate starts from that setup: a
		// dust wave with a 0.5 despawn time, and sparks with one collision sound.
		GameObject dust = Engine.Prefab("Dust"), sparks = Engine.Prefab("Sparks");
		Add<ParticleSystem>(dust);
		Add<DustwaveEffect>(dust).despawnTime = 0.5f;
		Add<ParticleSystem>(sparks);
		Add<AudioSource>(sparks);
		Add<SparksEffect>(sparks).collisionSounds = new[] { new AudioClip() };
		DustwaveEffect wave = (DustwaveEffect)Object.Instantiate(dust.GetComponent(typeof(DustwaveEffect)));
		wave.amplitide = 150;
		SparksEffect loud = (SparksEffect)Object.Instantiate(sparks.GetComponent(typeof(SparksEffect)));
		loud.force = 1000;
		SparksEffect quiet = (SparksEffect)Object.Instantiate(sparks.GetComponent(typeof(SparksEffect)));
		Engine.Frame();
		ParticleSystem waveParticles = (ParticleSystem)wave.GetComponent(typeof(ParticleSystem)), loudParticles = (ParticleSystem)loud.GetComponent(typeof(ParticleSystem));
		Assert.True(waveParticles.isPlaying);
		// An amplitude of 150 gives a start speed of 75. A force of 1000 gives sparks a speed of
		// 6, 30 particles, pitch 0.3, volume 0.2 and one sound played; the instance left at its
		// default force emits and plays nothing.
		Assert.Equal(75, waveParticles.startSpeed);
		Assert.Equal(6, loudParticles.startSpeed, 3);
		Assert.Equal(30, loudParticles.emitted);
		Assert.Equal(0.3f, loud.audio.pitch, 3);
		Assert.Equal(0.2f, loud.audio.volume, 3);
		Assert.Single(loud.audio.oneShots);
		Assert.Equal(0, ((ParticleSystem)quiet.GetComponent(typeof(ParticleSystem))).emitted);
		Assert.Empty(quiet.audio.oneShots);
		// After 40 frames the dust wave has despawned and the sparks are still there.
		Engine.Frames(40);
		Assert.False(wave);
		Assert.True(loud);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void SmallPartsDoTheirJobs()
	{
		Scenes.Start();
		// A fixed random seed makes the lamp's flicker count repeatable.
		UnityEngine.Random.seed = 1;
		Light lamp = null;
		RotationCorrection crate = null, upsideDown = null;
		Rigidbody blade = null;
		Effectable victim = null;
		LevelBarrier barrier = null;
		LevelLandmarks marks = null;
		GameObject exit = null;
		Engine.Build(() =>
		{
			lamp = Add<Light>(Make<LightFlicker>("Lamp").gameObject);
			crate = Make<RotationCorrection>("Crate");
			upsideDown = Make<RotationCorrection>("Upside-down crate");
			upsideDown.transform.rotation = Quaternion.Euler(180, 0, 0);
			blade = Make<Rigidbody>("Blade");
			blade.useGravity = false;
			blade.velocity = new Vector3(0, 5, 0);
			Add<SwordDynamics>(blade.gameObject);
			DamageOnCollide spikes = Make<DamageOnCollide>("Spikes");
			spikes.damage = 10;
			Add<BoxCollider>(spikes.gameObject).isTrigger = true;
			spikes.transform.position = new Vector3(20, 0, 0);
			victim = Make<Effectable>("Victim");
			victim.maxHealth = victim.health = 100;
			victim.transform.position = spikes.transform.position;
			Add<Rigidbody>(victim.gameObject).useGravity = false;
			Add<SphereCollider>(victim.gameObject);
			barrier = Make<LevelBarrier>();
			barrier.barrierNormal = new Vector3(0, 0, 3);
			marks = Make<LevelLandmarks>();
			marks.landmarks = new[] { new LevelLandmark { name = "exit", obj = exit = new GameObject("Exit") } };
		});
		// Two frames right the upright crate and hold the one flipped 180° fully upside down.
		Engine.Frames(2);
		Assert.True(Near(Vector3.up, crate.transform.up) && Near(Vector3.down, upsideDown.transform.up));
		// The crate is tilted 60°, then frames run to 1 s of game time. Its tilt drops to 5–20°,
		// the lamp toggles 2–15 times, the rising blade turns away from forward without yawing,
		// and the victim on the spikes loses about 10 health.
		crate.transform.rotation = Quaternion.Euler(0, 0, 60);
		int flickers = 0;
		for (bool was = lamp.enabled; Time.time < 1; was = lamp.enabled)
		{
			Engine.Frame();
			if (lamp.enabled != was) flickers++;
		}
		Assert.InRange(flickers, 2, 15);
		Assert.InRange(Vector3.Angle(crate.transform.up, Vector3.up), 5, 20);
		Assert.True(Vector3.Angle(blade.transform.forward, Vector3.forward) > 10 && Mathf.Abs(blade.transform.forward.x) < 0.01f);
		Assert.Equal(99999, blade.maxAngularVelocity);
		Assert.InRange(victim.health, 90, 91);
		// The barrier normal is normalised from (0, 0, 3) to forward, and landmark lookup returns
		// the object by name or null.
		Assert.True(Near(Vector3.forward, barrier.barrierNormal));
		Assert.Same(exit, marks.GetLandmark("exit"));
		Assert.Null(marks.GetLandmark("start"));
		// Rotating (3, 1) by 90° about (1, 1) lands at (1, 3). The angle from (1, 0) to (0, 1)
		// comes out as 270.
		Assert.True(Near(Helper.RotateAroundPoint(new Vector2(3, 1), new Vector2(1, 1), 90), new Vector2(1, 3)));
		Assert.Equal(270, Helper.AngleBetween(new Vector2(1, 0), new Vector2(0, 1)), 3);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void EditorViewDrawsIconsAndWiring()
	{
		Engine.Reset();
		AdderDoodad adder = null;
		FloatValueTerminal input = null;
		AiNode node = null, next = null;
		Trigger trigger = null;
		Action action = null;
		LevelBarrier barrier = null;
		Engine.Build(() =>
		{
			input = Make<FloatValueTerminal>();
			input.transform.position = new Vector3(0, 0, 5);
			adder = Make<AdderDoodad>();
			adder.inputA = F(input);
			adder.output = F(Make<FloatValueTerminal>());
			trigger = Make<Trigger>();
			trigger.transform.localScale = new Vector3(2, 2, 2);
			trigger.forwardExitOutput = B(Make<BooleanValueTerminal>());
			action = Make<Action>();
			action.transform.position = new Vector3(4, 0, 0);
			trigger.forwardExitActions = new[] { action };
			barrier = Make<LevelBarrier>();
			barrier.barrierNormal = new Vector3(0, 0, 3);
			Make<Camera>().transform.position = new Vector3(0, 0, -10);
			next = Make<AiNode>();
			next.transform.position = new Vector3(0, 0, -10);
			node = Make<AiNode>();
			node.points = new AiPolyPoint[3];
			for (int i = 0; i < 3; i++)
			{
				node.points[i] = Make<AiPolyPoint>();
				node.points[i].transform.position = new Vector3(i, 0, i * i);
			}
			node.nodes = new[] { next, null, null };
			Make<AiBeacon>();
		});
		// One gizmo pass with nothing selected draws an icon for each part, compared here by
		// sorted icon name: the three value terminals, the adder, the trigger, the action, both AI
		// nodes and the polygon icons.
		Engine.DrawGizmos();
		Assert.Equal(new[] { "action.tif", "ainode.tif", "ainode.tif", "aipolypoint.tif", "aipolypoint.tif", "aipolypoint.tif", "aipolypoint.tif", "doodad.tif", "trigger.tif", "value.tif", "value.tif", "value.tif" },
			Gizmos.icons.Select(i => i.Value).OrderBy(n => n));
		// The adder's input link runs from the adder to its input terminal with a full red
		// channel. The node's first polygon point links to the neighbouring node.
		Assert.Contains(Gizmos.lines, l => Near(l.from, adder.transform.position) && Near(l.to, input.transform.position) && l.color.r == 1);
		Assert.Contains(Gizmos.lines, l => Near(l.from, node.points[0].transform.position) && Near(l.to, next.transform.position));
		// Selecting the trigger adds one line, from (0, 0, 1) to its exit action.
		Assert.Equal(2 + 9 + 6, Gizmos.lines.Count);
		Engine.DrawGizmos(trigger.gameObject);
		Assert.Equal(2 + 9 + 6 + 1, Gizmos.lines.Count);
		Assert.Contains(Gizmos.lines, l => Near(l.from, Vector3.forward) && Near(l.to, action.transform.position));
		// Selecting the barrier draws a line from the origin to (0, 0, 5).
		Engine.DrawGizmos(barrier.gameObject);
		Assert.Contains(Gizmos.lines, l => Near(l.from, Vector3.zero) && Near(l.to, new Vector3(0, 0, 5)));
		Assert.Empty(Engine.errors);
	}
}
