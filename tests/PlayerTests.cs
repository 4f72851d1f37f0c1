/*
 * Each test starts the game into level 0 through Play.Level, then drives a simulated engine frame
 * by frame with scripted mouse and axis input and checks the weapon, the player and the damage
 * system. Frame counts stand for elapsed time, and the expected charges and timings read as 60
 * frames to a second. Helpers build the pieces the tests share: the held weapon, floating target
 * boxes, a sparks prefab and a one-frame click. Most tests end by asserting that the engine logged
 * no errors along the way.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>In the example level: the weapon, the player's control, abilities, hits, damage, the player's health.</summary>
public class PlayerTests
{
	static CharacterWeapon Holder(GameController control) { return (CharacterWeapon)control.mainCharacter.GetComponent(typeof(CharacterWeapon)); }

	/// <summary>
	/// Compares by distance rather than component by component, so within is a radius around
	/// expected; the message prints both vectors because Vector3 equality would hide which axis is
	/// off.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual, float within = 0.01f) { Assert.True((expected - actual).magnitude < within, $"{expected.x},{expected.y},{expected.z} != {actual.x},{actual.y},{actual.z}"); }

	/// <summary>A floating box with a body and an Effectable, built as a level's scene holds it.</summary>
	static Effectable Target(Vector3 pos, float mass, float health)
	{
		// Read after Build returns, so the construction callback is expected to have run by then.
		Effectable e = null;
		Engine.Build(() =>
		{
			GameObject go = new GameObject("Target");
			go.transform.position = pos;
			Rigidbody body = (Rigidbody)go.AddComponent(typeof(Rigidbody));
			// Without gravity the box stays where it is placed, so tests can aim swings and blasts
			// at a fixed point.
			body.useGravity = false;
			body.mass = mass;
			go.AddComponent(typeof(BoxCollider));
			go.AddComponent(typeof(Renderer));
			e = (Effectable)go.AddComponent(typeof(Effectable));
			// Starting at full health lets tests read damage as maxHealth minus health.
			e.maxHealth = e.health = health;
		});
		return e;
	}

	/// <summary>Gives the weapon's parts a sparks effect and rebuilds the weapon, as leaving the workshop does.</summary>
	static void AddSparks(GameController control)
	{
		GameObject sparks = Engine.Prefab("Sparks");
		sparks.AddComponent(typeof(ParticleSystem));
		sparks.AddComponent(typeof(AudioSource));
		sparks.AddComponent(typeof(SparksEffect));
		// Changes the shared part prefabs; the weapon already in the hand was built before this,
		// so it has to be rebuilt.
		foreach (WeaponPartInfo info in control.parts.parts) info.prefab.collisionEffect = sparks.transform;
		Holder(control).SwapWeapon(control.state.weapons[0]);
	}

	[Fact]
	public void SwapWeaponAssemblesTheConfigOnTheHand()
	{
		GameController control = Play.Level();
		CharacterWeapon holder = Holder(control);
		WeaponSegment old = holder.weapon;
		WeaponConfig config = control.state.weapons[0];
		// Edits the stored config in place, so the swap below must pick the change up from the
		// same object.
		config.parts[2].rotation = 90;
		config.parts[2].abilityButton = 1;
		holder.SwapWeapon(config);
		Engine.Frame();
		WeaponSegment weapon = holder.weapon;
		Assert.False(old);
		// The previous weapon and its parts are expected to be destroyed, which makes Unity
		// objects test false.
		Assert.False(old.parts[2]);
		Assert.Equal(new[] { "Handle(Clone)", "Blade(Clone)", "Tesla Charger(Clone)" }, weapon.parts.Select(p => p.name));
		Assert.Same(weapon.parts[0], weapon.rootPart);
		Assert.All(weapon.parts, p => Assert.Same(weapon, p.weapon));
		Vector3 root = weapon.rootPart.transform.position;
		Near(holder.hand.position, root);
		Near(root + new Vector3(0, 2.15f, 0), weapon.parts[1].transform.position);
		Near(root + new Vector3(0, 4.41f, 0), weapon.parts[2].transform.position);
		// A config rotation of 90 is expected to read as 270, since eulerAngles reports angles in
		// the 0 to 360 range.
		Assert.Equal(270, weapon.parts[2].transform.eulerAngles.z, 1);
		// The root part reports -1, the blade keeps 0, and the charger takes the 1 set above.
		Assert.Equal(new[] { -1, 0, 1 }, weapon.parts.Select(p => p.abilityButton));
		ConfigurableJoint[] joints = weapon.rootPart.GetComponents(typeof(ConfigurableJoint)).Cast<ConfigurableJoint>().ToArray();
		// Every other part hangs from joints on the root, in part order, and those joints lock
		// rotation about z.
		Assert.Equal(new[] { weapon.parts[1].rigidbody, weapon.parts[2].rigidbody }, joints.Select(j => j.connectedBody));
		Assert.All(joints, j => Assert.Equal(ConfigurableJointMotion.Locked, j.angularZMotion));
		Assert.Same(weapon.rootPart.rigidbody, ((ConfigurableJoint)holder.hand.GetComponent(typeof(ConfigurableJoint))).connectedBody);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void MouseAndAxesMoveHandLegsAndWeaponAndButtonsFire()
	{
		GameController control = Play.Level();
		CharacterWeapon holder = Holder(control);
		Transform player = control.mainCharacter.transform;
		LandMovement legs = (LandMovement)player.GetComponent(typeof(LandMovement));
		legs.legsStart = Vector3.up;
		Input.SetAxis("Mouse X", 1);
		Input.SetAxis("Horizontal", 1);
		Engine.Frames(120);
		// After two seconds the hand is expected to sit 1.35 units to the right of the body.
		Near(player.position + new Vector3(1.35f, 0, 0), holder.hand.position);
		Near(Vector3.right, legs.legsSpeed);
		Assert.True(legs.isStanding);
		Assert.Equal(1.5f, player.position.y, 3);
		Assert.InRange(player.position.x, 1.5f, 2.5f);
		WeaponSegment weapon = holder.weapon;
		Near(holder.hand.position, weapon.rootPart.transform.position, 0.1f);
		// A dot product above 0.7 keeps the weapon within about 45 degrees of pointing right,
		// since cos 45° ≈ 0.707.
		Assert.True(Vector3.Dot(weapon.rootPart.transform.up, Vector3.right) > 0.7f);
		Animation legModel = (Animation)player.FindChild("LegsModel").GetComponent(typeof(Animation));
		Assert.Equal("run", legModel.playing);
		Assert.True(legModel["run"].speed > 0);
		Assert.Equal("slowSpin", ((Animation)player.FindChild("BodyModel").GetComponent(typeof(Animation))).playing);
		// Lets the charge build up before the charger fires.
		Engine.Frames(400);
		float charge = weapon.charge;
		Input.PressMouse(0);
		Engine.Frame();
		// Reads as 80 spent on the ability, less the 10/60 regained during the same frame.
		Assert.Equal(charge - 80 + 10 / 60f, weapon.charge, 2);
		Assert.All(weapon.parts, p => Assert.NotNull(p.GetComponent(typeof(TeslaChargerBuff))));
		Assert.Empty(Engine.errors);
	}

	static void Click(int button)
	{
		// The release only takes effect on the next frame, so the button counts as held for
		// exactly one frame.
		Input.PressMouse(button);
		Engine.Frame();
		Input.ReleaseMouse(button);
	}

	[Fact]
	public void BoosterAndBombingBaySpendChargeThrustHeatAndBomb()
	{
		GameController control = Play.Level();
		CharacterWeapon holder = Holder(control);
		List<WeaponPartConfig> parts = control.state.weapons[0].parts;
		parts[1].type = 2;
		parts[1].abilityButton = 1;
		parts[2].type = 4;
		parts[2].abilityButton = 2;
		holder.SwapWeapon(control.state.weapons[0]);
		// Placed next to the booster's exhaust, so the thrust should set it on fire.
		Effectable behind = Target(new Vector3(-1.5f, 4.65f, 0), 1, 100);
		WeaponSegment weapon = holder.weapon;
		BoosterWeaponPart booster = (BoosterWeaponPart)weapon.parts[1];
		// Enough frames for the charge to reach its cap of 100.
		Engine.Frames(610);
		Assert.Equal(100, weapon.charge);
		Click(1);
		Engine.Frames(5);
		// 100 less the booster's 60 gives 40, and the five frames that follow add back less than
		// 2.
		Assert.InRange(weapon.charge, 40, 42);
		Assert.True(booster.particals.isPlaying);
		Assert.InRange(weapon.rootPart.rigidbody.angularVelocity.z, -7, -1);
		Assert.True(behind.fire > 3);
		Assert.True(((ParticleSystem)behind.GetComponentInChildren(typeof(ParticleSystem))).enableEmission);
		Click(2);
		// With about 41 charge, short of the 60 a bay drop costs further on, the click leaves the
		// charge unchanged.
		Assert.InRange(weapon.charge, 40, 42);
		Engine.Frames(120);
		float charge = weapon.charge;
		Click(2);
		Assert.Equal(charge - 60 + 10 / 60f, weapon.charge, 2);
		Engine.Frames(80);
		int bombs = Object.FindObjectsOfType(typeof(BBbomb)).Length;
		Assert.Equal(5, bombs);
		// No bomb has gone off yet; each bomb later plays one clip at its position as it
		// disappears.
		Assert.Empty(AudioSource.clipsAtPoint);
		Engine.Frames(120);
		Assert.Empty(Object.FindObjectsOfType(typeof(BBbomb)));
		Assert.Equal(bombs, AudioSource.clipsAtPoint.Count);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void ChargedSwingHitsShocksAndSparks()
	{
		GameController control = Play.Level();
		CharacterWeapon holder = Holder(control);
		AddSparks(control);
		// Set up and to the right of the wielder, inside the blade's arc when the mouse swings
		// right.
		Effectable target = Target(new Vector3(3.6f, 6.3f, 0), 10, 100);
		Effectable wielder = (Effectable)control.mainCharacter.GetComponent(typeof(Effectable));
		WeaponSegment weapon = holder.weapon;
		Engine.Frames(490);
		Click(0);
		Assert.All(weapon.parts, p => Assert.NotNull(p.GetComponent(typeof(TeslaChargerBuff))));
		Input.SetAxis("Mouse X", 1);
		// Bounded at 120 frames, so a swing that misses fails the assertions below instead of
		// looping forever.
		for (int i = 0; i < 120 && target.health == 100; i++) Engine.Frame();
		Assert.InRange(target.health, 70, 80);
		// The charger's buff is used up by the hit.
		Assert.All(weapon.parts, p => Assert.Null(p.GetComponent(typeof(TeslaChargerBuff))));
		SparksEffect sparks = (SparksEffect)Object.FindObjectOfType(typeof(SparksEffect));
		Assert.InRange(sparks.force, 100, 300);
		// The sparks emit 3% of the impact force, rounded down.
		Assert.Equal((int)(sparks.force * 0.03f), ((ParticleSystem)sparks.GetComponent(typeof(ParticleSystem))).emitted);
		Engine.Frames(20);
		Assert.True(target.rigidbody.velocity.x > 0);
		// The shock must not hurt the player holding the weapon.
		Assert.Equal(100, wielder.health);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void LevelBarrierBouncesTheSwing()
	{
		GameController control = Play.Level();
		Engine.Build(() =>
		{
			GameObject wall = new GameObject("Wall");
			// With size 1 on x, the box centred at 3.5 covers 3.0 to 4.0, so the blade tip should
			// stop short of about 3.
			wall.transform.position = new Vector3(3.5f, 5, 0);
			((BoxCollider)wall.AddComponent(typeof(BoxCollider))).size = new Vector3(1, 10, 10);
			((LevelBarrier)wall.AddComponent(typeof(LevelBarrier))).barrierNormal = new Vector3(-2, 0, 0);
		});
		WeaponSegment weapon = Holder(control).weapon;
		Input.SetAxis("Mouse X", 1);
		float reach = 0, back = 0;
		for (int i = 0; i < 120; i++)
		{
			Engine.Frame();
			reach = Mathf.Max(reach, weapon.parts[2].transform.position.x);
			// A positive z angular velocity means the barrier sent the swing back the other way.
			back = Mathf.Max(back, weapon.rootPart.rigidbody.angularVelocity.z);
		}
		Assert.InRange(reach, 2.5f, 3.2f);
		Assert.True(back > 0);
		Assert.Empty(Engine.errors);
	}

	/// <summary>The damage numbers GameGUI drew in the last repaint.</summary>
	static string[] Numbers(GameController control) { return GUI.drawn.Where(d => d.style == control.gui.damageStyle).Select(d => d.text).ToArray(); }

	[Fact]
	public void DoEffectDamagesShocksOnceBurnsAndShowsNumbers()
	{
		GameController control = Play.Level();
		Effectable target = Target(new Vector3(10, 1, 10), 1, 20);
		Effectable near = Target(new Vector3(13, 1, 10), 1, 100);
		// Half of the target's allegiance matches the hit's allegiances.
		target.allegiancies.allied = new[] { new Allegiance { name = "mobs", percentage = 0.5f }, new Allegiance { name = "beasts", percentage = 0.5f } };
		WeaponEffect hit = new WeaponEffect { force = new Vector3(-500, 0, 0), slicing = 2, shock = 10, fire = 1 };
		hit.allegiancies.allied = new[] { new Allegiance { name = "mobs" }, new Allegiance { name = "beasts" } };
		Vector3 screen = Camera.main.WorldToScreenPoint(target.transform.position);
		// The return value is the damage dealt, 3.015625 in total, which is also what comes off
		// health.
		Assert.Equal(0.515625f + 2.5f, target.DoEffect(hit), 4);
		Engine.Frame();
		Assert.True(((Renderer)target.GetComponent(typeof(Renderer))).material.color.r > 2);
		Assert.NotNull(target.transform.FindChild("Shock(Clone)"));
		ParticleSystem flames = (ParticleSystem)target.GetComponentInChildren(typeof(ParticleSystem));
		Assert.True(flames.enableEmission);
		GUI.Drawn number = Assert.Single(GUI.drawn, d => d.style == control.gui.damageStyle);
		Assert.Equal("3", number.text);
		// The number is drawn at 50 to the left of and 15 above the target's screen point; GUI y
		// grows downward, so the screen y is flipped against Screen.height.
		Near(new Vector3(screen.x - 50, Screen.height - screen.y - 15, 0), new Vector3(number.rect.x, number.rect.y, 0));
		Engine.Frames(12);
		Assert.Equal(90, near.health, 3);
		Engine.Frames(70);
		// The neighbour three units away takes the shock's 10 once and nothing more in later
		// frames.
		Assert.Equal(90, near.health, 3);
		// Burning has taken a further 4.8 to 4.9 by now and its flames have stopped.
		Assert.InRange(target.health, 20 - 3.015625f - 4.9f, 20 - 3.015625f - 4.8f);
		Assert.False(flames.enableEmission);
		Engine.Frames(60);
		Assert.Empty(Numbers(control));
		// Once a number's display time runs out, it leaves the list as well as the screen.
		Assert.Equal(0, control.gui.damageDisplays.length);
		near.penetration = 1;
		Engine.Frames(30);
		// Set to 1, penetration decays to 0.75 within half a second.
		Assert.Equal(0.75f, near.penetration, 3);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void DamageNumbersShowPastAThresholdAndMergeWithinHalfASecond()
	{
		GameController control = Play.Level();
		Effectable target = Target(new Vector3(10, 1, 10), 1, 100);
		target.DoEffect(new WeaponEffect { slicing = 6 });
		Engine.Frames(24);
		target.DoEffect(new WeaponEffect { slicing = 7 });
		Engine.Frame();
		// 6 and 7, dealt 24 frames apart, merge into a single number of 13.
		Assert.Equal(new[] { "13" }, Numbers(control));
		Engine.Frames(36);
		target.DoEffect(new WeaponEffect { slicing = 3 });
		Engine.Frame();
		// The third hit lands 37 frames after the second, too late to merge, and 3 on its own is
		// not shown.
		Assert.Equal(new[] { "13" }, Numbers(control));
		target.DoEffect(new WeaponEffect { slicing = 2.5f });
		Engine.Frame();
		// 2.5 more joins that 3 into 5.5, which passes the threshold and shows as 5.
		Assert.Equal(new[] { "13", "5" }, Numbers(control));
	}

	[Fact]
	public void FallingBodyTakesCollisionDamageAndFiresItsDeathOutput()
	{
		Play.Level();
		BooleanValueTerminal dead = null;
		Effectable crate = null;
		Engine.Build(() =>
		{
			dead = (BooleanValueTerminal)new GameObject("Dead").AddComponent(typeof(BooleanValueTerminal));
			GameObject go = new GameObject("Crate");
			go.transform.position = new Vector3(10, 3, 10);
			((Rigidbody)go.AddComponent(typeof(Rigidbody))).mass = 10;
			go.AddComponent(typeof(BoxCollider));
			crate = (Effectable)go.AddComponent(typeof(Effectable));
			crate.maxHealth = crate.health = 4;
			crate.deathOutput.terminal = dead;
		});
		Engine.Frames(60);
		// Falling from a height of 3 with mass 10, the crate's own landing takes it from 4 to
		// between -1 and -2.5.
		Assert.InRange(crate.health, -2.5f, -1);
		Assert.True(dead.val);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void PlayerHurtsRegeneratesReportsBandsAndDies()
	{
		GameController control = Play.Level();
		GameObject player = control.mainCharacter;
		CharacterEffectable health = (CharacterEffectable)player.GetComponent(typeof(CharacterEffectable));
		CharacterScript script = (CharacterScript)player.GetComponent(typeof(CharacterScript));
		AudioSource voice = (AudioSource)player.GetComponent(typeof(AudioSource));
		Rigidbody hand = Holder(control).hand;
		health.hurtSound = new AudioClip();
		script.PlayerDeathSound = new AudioClip();
		health.DoEffect(new WeaponEffect { slicing = 40 });
		Assert.Equal(new[] { health.hurtSound }, voice.oneShots);
		Engine.Frames(60);
		// A second after the hit, health has regenerated to 65.
		Assert.Equal(65, health.health, 1);
		// Exactly one report for entering the 50–75% band, even though many frames pass inside it.
		Assert.Single(Lumos.events, e => e.Key == "Player is between 50% and 75% health");
		health.DoEffect(new WeaponEffect { slicing = 100 });
		Engine.Frames(2);
		Assert.Equal(new[] { health.hurtSound, health.hurtSound }, voice.oneShots);
		// The death sound plays at a point in the world instead of on the voice, because the
		// player object is destroyed.
		Assert.Equal(new[] { script.PlayerDeathSound }, AudioSource.clipsAtPoint);
		Assert.False(player);
		// The hand goes down with the player.
		Assert.False(hand);
		Assert.Equal(GameFocus.Notice, control.focus);
		Assert.False(control.playerAlive);
		Assert.Contains(Lumos.events, e => e.Key == "Player died");
		Assert.Empty(Engine.errors);
	}
}
