/*
 * Exercises the game's mobs, beacons, nav-mesh nodes and destructibles. Each fact rebuilds the
 * level through Level, adds objects in its callback, advances time with Engine.Frame or
 * Engine.Frames, and asserts on health, playing animations, played sounds and destroyed objects.
 * Thing places objects at height 2.5, and MakeMob, Attack, Bomb, Beacons and Node add behaviours
 * on top. The builders share the static player field, which Level fills with the scene's
 * CharacterScript transform before the callback runs. Each fact ends by requiring Engine.errors to
 * be empty.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>Mobs, beacons, the nav-mesh, destructibles and explosives, in level 0.</summary>
public class AiTests
{
	static Transform player;

	/// <summary>Level 0 reached by playing it, with <paramref name="extra"/> built into the level's scene.</summary>
	static void Level(System.Action extra)
	{
		// player is assigned before extra runs, so builders called from extra, such as MakeMob,
		// can aim at this level's character.
		Play.Level(() => { player = ((Component)Object.FindObjectOfType(typeof(CharacterScript))).transform; extra(); });
	}

	/// <summary>
	/// Walls here use layers 8 and 9; Node later drops its object to y 0.
	/// </summary>
	static GameObject Thing(string name, float x, float z, int layer = 0)
	{
		GameObject go = new GameObject(name);
		go.transform.position = new Vector3(x, 2.5f, z);
		go.layer = layer;
		return go;
	}

	static T Add<T>(GameObject go) where T : Component { return (T)go.AddComponent(typeof(T)); }

	static T Get<T>(Component c) where T : Component { return (T)c.GetComponent(typeof(T)); }

	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True(Vector3.Distance(expected, actual) < 0.01f, actual.x + ", " + actual.y + ", " + actual.z);
	}

	static GameObject Box(GameObject go, float size = 1)
	{
		Add<BoxCollider>(go).size = Vector3.one * size;
		return go;
	}

	/// <summary>
	/// Centred on (0, 2.5, z), it spans x -5 to 5, y 0 to 5 and one unit of z.
	/// </summary>
	static void Wall(float z, int layer)
	{
		Add<BoxCollider>(Thing("Wall", 0, z, layer)).size = new Vector3(10, 5, 1);
	}

	static Effectable Health(GameObject go, float health)
	{
		Effectable eff = Add<Effectable>(go);
		eff.maxHealth = eff.health = health;
		return eff;
	}

	/// <summary>A mob aimed at <paramref name="target"/>, its behaviours ranked in the given order.</summary>
	static Mob MakeMob(float x, float z, Transform target, params System.Type[] ranked)
	{
		GameObject go = Thing("Mob", x, z);
		Add<Animation>(go);
		Mob mob = Add<Mob>(go);
		Add<MobPathfinding>(go);
		Health(go, 50);
		Get<LandMovement>(mob).runSpeed = 4;
		// Components are added in the order given, and that order is the ranking stored in
		// activeBehaviors.
		mob.activeBehaviors = ranked.Select(t => (MobBehavior)go.AddComponent(t)).ToArray();
		mob.target = target;
		return mob;
	}

	static AttackMobBehavior Attack(Mob mob, MobAttack how, float range)
	{
		AttackMobBehavior attack = Get<AttackMobBehavior>(mob) ?? Add<AttackMobBehavior>(mob.gameObject);
		attack.attackRange = range;
		attack.cooldownDuration = 0.5f;
		attack.damageDelay = 0;
		attack.animationName = "attack";
		MeleeMobAttack melee = how as MeleeMobAttack;
		// The as-cast gives null for ranged and suicide attacks, so only melee ones get slicing
		// 30; the cooldown test expects health to go 100, 70, 40.
		if (melee) { melee.attackRange = 10; melee.slicingModifier = 30; }
		return attack;
	}

	static Explosive Bomb(GameObject go, AudioClip bang)
	{
		Explosive bomb = Add<Explosive>(go);
		bomb.ExplosionSound = bang;
		return bomb;
	}

	/// <summary>A wall on layer 8 between z 4.5 and 5.5 (x -5..5); beacons B1 (8, 10) and B2 (8, 0) lead round it to the character at the origin.</summary>
	static AiBeacon[] Beacons()
	{
		// B1 is on the mob's side of the wall and B2 on the character's, so the mob test expects
		// B1, B2, then the character.
		Wall(5, 8);
		return new[] { Add<AiBeacon>(Thing("B1", 8, 10)), Add<AiBeacon>(Thing("B2", 8, 0)) };
	}

	[Fact]
	public void MobWalksTheBeaconRouteAndHitsTheCharacter()
	{
		AiBeacon[] beacons = null;
		Mob mob = null;
		AudioClip swing = new AudioClip();
		Level(() =>
		{
			beacons = Beacons();
			mob = MakeMob(0, 10, player, typeof(DeathMobBehavior), typeof(PreAttackMobBehavior), typeof(WalkMobBehavior));
			PreAttackMobBehavior wind = Get<PreAttackMobBehavior>(mob);
			wind.attack = Attack(mob, Add<MeleeMobAttack>(mob.gameObject), 3);
			wind.attack.AttackSound = swing;
			wind.animationName = "windup";
			wind.rotationSpeed = 720;
			wind.prepTime = 0.3f;
			wind.MinAttackRange = 1.5f;
			wind.MaxAttackRange = 3;
			Get<WalkMobBehavior>(mob).animationName = "walk";
			Get<WalkMobBehavior>(mob).rotationSpeed = 360;
		});
		CharacterEffectable health = Get<CharacterEffectable>(player);
		MobPathfinding path = Get<MobPathfinding>(mob);
		List<Transform> waypoints = new List<Transform>();
		// Stops once the character's health is 80 or less, or after 900 frames, in which case the
		// assertion below fails.
		for (int i = 0; i < 900 && health.health > 80; i++)
		{
			Engine.Frame();
			waypoints.Add(path.currentWaypoint);
		}
		Assert.True(health.health <= 80);
		// Nulls are dropped and Distinct keeps each waypoint's first appearance in order, so this
		// checks the order of first visits.
		Assert.Equal(new[] { beacons[0].transform, beacons[1].transform, player }, waypoints.Where(w => w != null).Distinct());
		Assert.Equal(new[] { swing }, mob.audio.oneShots);
		Assert.Equal("attack", mob.model.playing);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void FirstClaimingBehaviourWinsAndDeathDespawnsOnce()
	{
		Mob dying = null, fleeing = null, exploding = null;
		MobSound cry = new MobSound { sound = new AudioClip() };
		AudioClip bang = new AudioClip();
		Level(() =>
		{
			Beacons();
			// Death outranks Attack on a mob 1.5 from the character, within melee range 2.
			dying = MakeMob(0, -1.5f, player, typeof(DeathMobBehavior), typeof(AttackMobBehavior));
			Attack(dying, Add<MeleeMobAttack>(dying.gameObject), 2);
			DeathMobBehavior death = Get<DeathMobBehavior>(dying);
			death.mobDeathSound = cry;
			death.animationName = "die";
			death.despawnTime = 2;
			Get<Effectable>(dying).health = 0;
			fleeing = MakeMob(3, 0, player, typeof(FleeMobBehavior), typeof(WalkMobBehavior));
			FleeMobBehavior flee = Get<FleeMobBehavior>(fleeing);
			flee.fleeDistance = 10;
			flee.animationName = "flee";
			flee.rotationSpeed = 360;
			Get<WalkMobBehavior>(fleeing).animationName = "walk";
			exploding = MakeMob(-20, 20, player, typeof(ExplodeDeathMobBehavior));
			Bomb(exploding.gameObject, bang);
			Get<Effectable>(exploding).health = 0;
		});
		Engine.Frames(60);
		// CanAttack holds, yet health stays 100: the first-ranked Death behaviour is expected to
		// win.
		Assert.True(Get<AttackMobBehavior>(dying).CanAttack());
		Assert.Equal(100, Get<CharacterEffectable>(player).health);
		Assert.Equal(new[] { cry.sound }, dying.audio.oneShots);
		Assert.Equal("die", dying.model.playing);
		// The exploding mob also has health 0, yet no bang is expected within these first 60
		// frames.
		Assert.Empty(AudioSource.clipsAtPoint);
		// The fleeing mob starts 3 from the character and must play flee while within 10.
		for (int i = 0; i < 300 && Vector3.Distance(fleeing.transform.position, player.position) <= 10; i++)
		{
			Assert.Equal("flee", fleeing.model.playing);
			Engine.Frame();
		}
		// One frame after it passes 10 units, the next-ranked Walk behaviour is expected to take
		// over.
		Engine.Frame();
		Assert.Equal("walk", fleeing.model.playing);
		Engine.Frames(180);
		// Destroyed objects convert to false, so both dead mobs must be gone, and the single bang
		// shows the exploder went off once.
		Assert.False(dying);
		Assert.False(exploding);
		Assert.Equal(new[] { bang }, AudioSource.clipsAtPoint);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void AttackWaitsForCooldownAndNeedsRangeAndAim()
	{
		Effectable[] dummies = new Effectable[3];
		Level(() =>
		{
			// Mobs face +z at z -10: dummy 0 is 1.5 ahead (within 2), dummy 1 is 5 ahead and dummy
			// 2 is 1.5 behind.
			float[] ahead = { 1.5f, 5, -1.5f };
			for (int i = 0; i < 3; i++)
			{
				dummies[i] = Health(Thing("Dummy", 10 + 5 * i, ahead[i] - 10), 100);
				Mob mob = MakeMob(10 + 5 * i, -10, dummies[i].transform, typeof(AttackMobBehavior));
				Attack(mob, Add<MeleeMobAttack>(mob.gameObject), 2);
			}
		});
		// No hit by frame 20, the first by 50, none more by 100, the second by 140; rounding
		// absorbs float error in health.
		Engine.Frames(20);
		Assert.Equal(new float[] { 100, 100, 100 }, dummies.Select(d => d.health));
		Engine.Frames(30);
		Assert.Equal(new double[] { 70, 100, 100 }, dummies.Select(d => System.Math.Round(d.health)));
		Engine.Frames(50);
		Assert.Equal(70, System.Math.Round(dummies[0].health));
		Engine.Frames(40);
		Assert.Equal(40, System.Math.Round(dummies[0].health));
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void RangedMobFiresMissilesAndSuicideMobBlowsUp()
	{
		Mob shooter = null, bomber = null;
		AudioClip bang = new AudioClip(), pop = new AudioClip();
		Level(() =>
		{
			GameObject missile = Engine.Prefab("Missile");
			Add<Rigidbody>(missile);
			Add<SphereCollider>(missile).isTrigger = true;
			Health(missile, 1);
			Bomb(missile, bang).explodeRadius = 2;
			Add<DroneMissile>(missile);
			shooter = MakeMob(0, -8, player, typeof(AttackMobBehavior));
			Attack(shooter, Add<RangedMobAttack>(shooter.gameObject), 10).attackDuration = 9;
			Get<RangedMobAttack>(shooter).DroneMissile = missile.transform;
			// A targetless bystander mob with a collider stands at (0, -5), between shooter and
			// character.
			Add<SphereCollider>(MakeMob(0, -5, null).gameObject);
			Transform dummy = Health(Thing("Dummy", 20, 1), 100).transform;
			bomber = MakeMob(20, 0, dummy, typeof(AttackMobBehavior));
			Attack(bomber, Add<SuicideMobAttack>(bomber.gameObject), 2);
			Bomb(bomber.gameObject, pop);
		});
		Engine.Frames(30);
		DroneMissile fired = (DroneMissile)Object.FindObjectOfType(typeof(DroneMissile));
		// Height is ignored: Exclude drops y and 2.5 is put back, so only x and z are compared
		// with the bystander's spot (0, -5).
		Near(new Vector3(0, 2.5f, -5), Vector3.Exclude(Vector3.up, fired.transform.position) + Vector3.up * 2.5f);
		Near(Vector3.forward, fired.transform.forward);
		Assert.False(bomber);
		Assert.Equal(new[] { pop }, AudioSource.clipsAtPoint);
		Engine.Frames(60);
		Assert.False(fired);
		Assert.Equal(new[] { pop, bang }, AudioSource.clipsAtPoint);
		// A fresh copy far from everything, with health set to 0, must explode and vanish within
		// one frame.
		GameObject shotDown = ((Component)Object.Instantiate(Get<RangedMobAttack>(shooter).DroneMissile, new Vector3(0, 20, 20), Quaternion.identity)).gameObject;
		Get<Effectable>(shotDown.transform).health = 0;
		Engine.Frame();
		Assert.False(shotDown);
		Assert.Equal(new[] { pop, bang, bang }, AudioSource.clipsAtPoint);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BeaconsLinkInSightAndTrackTheCharacter()
	{
		AiBeacon[] b = null;
		Level(() =>
		{
			// B3 at (0, 20) is cut off by a second wall on layer 9 at z 15; the 2-unit crate lies
			// between B1 and B2.
			b = Beacons().Append(Add<AiBeacon>(Thing("B3", 0, 20))).ToArray();
			Wall(15, 9);
			Box(Thing("Crate", 8, 5), 2);
		});
		AiController ai = (AiController)Object.FindObjectOfType(typeof(AiController));
		Assert.Equal(b, ai.beacons);
		// B1's list holds itself and B2 despite the crate between them; B3 links only to itself.
		Assert.Equal(new[] { b[0], b[1] }, b[0].adjacencies);
		Assert.Equal(new[] { b[2] }, b[2].adjacencies);
		Tracker far = b[0].FindTracker(player), near = b[1].FindTracker(player);
		Assert.True(near.los);
		// near goes straight from B2 (8, 0), 8 units; far is blocked by the first wall and goes
		// via B2, 10 plus 8.
		Assert.Equal(8, near.dist, 2);
		Assert.False(far.los);
		Assert.Equal(18, far.dist, 2);
		Assert.Same(player, b[1].GetIdealPath(player));
		Assert.Same(b[1].transform, b[0].GetIdealPath(player));
		Assert.Same(b[2].transform, b[2].GetIdealPath(player));
		// B2 is nearer (about 16.1 against 17.9), yet the plain lookup is expected to give B1;
		// only the closest lookup gives B2.
		Assert.Same(b[0], ai.FindBeaconInSight(new Vector3(24, 2.5f, 2)));
		Assert.Same(b[1], ai.FindClosestBeaconInSight(new Vector3(24, 2.5f, 2)));
		ai.UntrackObject(player);
		Assert.Null(b[0].GetIdealPath(player));
		Assert.Empty(Engine.errors);
	}

	/// <summary>A 4 by 4 square node at (x, 0, z), its corners clockwise from (-2, -2) as seen from above.</summary>
	static AiNode Node(float x, float z)
	{
		AiNode node = Add<AiNode>(Thing("Node", x, z));
		node.transform.position = new Vector3(x, 0, z);
		node.points = new AiPolyPoint[4];
		node.nodes = new AiNode[4];
		for (int i = 0; i < 4; i++)
		{
			GameObject point = new GameObject("Point");
			point.transform.parent = node.transform;
			// Corners: 0 (-2, -2), 1 (-2, 2), 2 (2, 2), 3 (2, -2); parent is set first so these
			// are local offsets.
			point.transform.localPosition = new Vector3(i < 2 ? -2 : 2, 0, i % 3 == 0 ? -2 : 2);
			node.points[i] = Add<AiPolyPoint>(point);
		}
		return node;
	}

	[Fact]
	public void AgentFindsAndWalksAPathAcrossNodes()
	{
		AiNode[] n = null;
		AiAgent agent = null;
		AiMovement walker = null;
		AiObstacle[] rocks = null;
		Level(() =>
		{
			n = new[] { Node(0, 0), Node(4, 0), Node(4, 4), Node(0, 4), Node(20, 20) };
			// nodes[i] is the neighbour across the edge from corner i to i + 1: index 0 is -x, 1
			// is +z, 2 is +x, 3 is -z; n4 stays unlinked.
			n[0].nodes[2] = n[1]; n[1].nodes[0] = n[0];
			n[1].nodes[1] = n[2]; n[2].nodes[3] = n[1];
			n[2].nodes[0] = n[3]; n[3].nodes[2] = n[2];
			agent = Add<AiAgent>(Thing("Agent", 1, 0));
			walker = Add<AiMovement>(Thing("Walker", 20, -20));
			Add<Rigidbody>(walker.gameObject);
			walker.legsLength = 3;
			rocks = new[] { Add<AiObstacle>(Box(Thing("Rock", 30, -20))), Add<AiObstacle>(Box(Thing("Rock", 31, -20))) };
			rocks[0].avoidanceSize = 1.5f;
			Box(Thing("Stone", 30, -19));
		});
		Assert.Same(n[0], Get<AiEntity>(player).npos.node);
		AiEntity ent = Get<AiEntity>(agent);
		ent.npos = AiController.GetNodePosFromVec(agent.transform.position);
		Near(new Vector2(1, 0), ent.npos.pos);
		Assert.Null(AiController.GetNodePosFromVec(new Vector3(-5, 0, 5)).node);
		Assert.Same(n[3], AiController.FindClosestNode(new Vector3(-5, 0, 5)));
		agent.CalculatePath(n[2]);
		Assert.Equal(new[] { n[2], n[1], n[0] }, agent.path.Cast<AiNode>());
		agent.UpdateAi();
		Vector2 dir = agent.GetTraversalDir();
		Assert.True(dir.x > 0.75f);
		// Moving 2.5 toward +x from (1, 0) crosses x 2 into n1; moving south then leaves n1
		// through its unlinked -z edge.
		Assert.True(ent.npos.Move(dir * 2.5f));
		Assert.Same(n[1], ent.npos.node);
		Assert.False(ent.npos.Move(new Vector2(0, -5)));
		agent.UpdateAi();
		Assert.Equal(1, agent.targetInd);
		// n0 and n3 are unlinked, so the path goes round through n1 and n2; a start equal to the
		// goal gives one node.
		Assert.Equal(new[] { n[3], n[2], n[1], n[0] }, AiController.FindPath(n[0], n[3]).Cast<AiNode>());
		Assert.Null(AiController.FindPath(n[0], n[4]));
		Assert.Equal(new[] { n[1] }, AiController.FindPath(n[1], n[1]).Cast<AiNode>());
		walker.MoveInDirection(new Vector3(1, 5, 0));
		// From (20, 2.5, -20) it should move 0.2 along x, reach height 3, equal to legsLength, and
		// turn kinematic.
		Near(new Vector3(20.2f, 3, -20), walker.transform.position);
		Assert.True(walker.rigidbody.isKinematic);
		// Rock 0 avoids along -x, away from rock 1 one unit to +x; the Stone at z -19 has a
		// collider but no AiObstacle.
		Near(new Vector3(-1, 0, 0), rocks[0].CalculateAvoidance());
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void OilCanBlastBreaksCrateTerrainAndPipes()
	{
		OilCanEffectable can = null;
		Effectable crate = null, terrain = null, pipes = null;
		AudioClip bang = new AudioClip();
		Level(() =>
		{
			GameObject go = Box(Thing("Oil can", 20, -20));
			can = Add<OilCanEffectable>(go);
			can.maxHealth = can.health = 10;
			Add<OilCan>(go).timeBeforeExplode = 0.5f;
			Bomb(go, bang);
			CrateEffectable box = Add<CrateEffectable>(Box(Thing("Crate", 23, -20)));
			box.effect = Add<CrateExplodeEffect>(Engine.Prefab("Bits")).transform;
			crate = box;
			GameObject rubble = Box(Engine.Prefab("Rubble"));
			GameObject piece = Box(new GameObject("Piece"));
			piece.transform.parent = rubble.transform;
			piece.transform.localPosition = new Vector3(0, 0, 1.5f);
			foreach (GameObject part in new[] { rubble, piece }) Add<Rigidbody>(part);
			DestructableTerrain rock = Add<DestructableTerrain>(Box(Thing("Rock", 20, -17)));
			rock.transform.parent = Thing("Cliff", 5, -5).transform;
			rock.corpse = Add<DestroyedTerrain>(rubble);
			terrain = Get<Effectable>(rock);
			go = Box(Thing("Pipes", 17, -20));
			pipes = Health(go, 1);
			Pipes pipe = Add<Pipes>(go);
			pipe.timeBeforeExplode = 0.5f;
			pipe.particles = Add<ParticleSystem>(go);
			pipe.particles.enableEmission = false;
			pipe.deadPipes = Engine.Prefab("Dead pipes").transform;
			Bomb(go, bang);
		});
		can.DoEffect(new WeaponEffect { slicing = 20 });
		Engine.Frames(2);
		Assert.True(Get<ParticleSystem>(can.fireObj).enableEmission);
		Engine.Frames(30);
		// Within 32 frames the can, crate and rock are gone; the pipes only catch fire, and the
		// single bang is the can's.
		Assert.False(can || crate || terrain);
		Assert.NotNull(Object.FindObjectOfType(typeof(CrateExplodeEffect)));
		Assert.True(Get<ParticleSystem>(pipes).enableEmission);
		Assert.Equal(new[] { bang }, AudioSource.clipsAtPoint);
		DestroyedTerrain corpse = (DestroyedTerrain)Object.FindObjectOfType(typeof(DestroyedTerrain));
		Assert.InRange(Vector3.Distance(new Vector3(20, 2.5f, -17), corpse.transform.position), 0, 1);
		// Index 1 is expected to be the Piece child after the root's own Rigidbody; the root
		// carries exactly one Debris.
		Rigidbody chunk = (Rigidbody)corpse.GetComponentsInChildren(typeof(Rigidbody))[1];
		Assert.NotEqual(Vector3.zero, chunk.velocity);
		Assert.NotNull(Get<Debris>(chunk));
		Assert.Single(corpse.GetComponents(typeof(Debris)));
		Engine.Frames(30);
		Assert.False(pipes);
		Assert.Equal(new[] { bang, bang }, AudioSource.clipsAtPoint);
		Assert.Contains(Object.FindObjectsOfType(typeof(Transform)), t => t.name == "Dead pipes(Clone)");
		Engine.Frames(120);
		// After 120 more frames the 1-unit chunk rests with its centre at 0.5, still simulated;
		// 300 later it is a kinematic trigger sunk below 0.4, and after 400 more the corpse is
		// gone.
		Assert.Equal(0.5f, chunk.transform.position.y, 3);
		Assert.Equal(Vector3.zero, chunk.velocity);
		Assert.False(chunk.isKinematic);
		Engine.Frames(300);
		Assert.True(chunk.isKinematic && chunk.collider.isTrigger);
		Assert.True(chunk.transform.position.y < 0.4f);
		Engine.Frames(400);
		Assert.False(corpse);
		Assert.Empty(Engine.errors);
	}

	[Fact]
	public void BombBlastFallsOffWithDistanceAndPassesFireAndAllegiance()
	{
		Effectable near = null, ally = null, fuse = null;
		AudioClip bang = new AudioClip();
		Level(() =>
		{
			near = Health(Thing("Near", 20, 3), 100);
			ally = Health(Thing("Ally", 20, -3), 100);
			foreach (Effectable e in new[] { near, ally })
			{
				Add<SphereCollider>(e.gameObject);
				Add<Rigidbody>(e.gameObject).useGravity = false;
			}
			ally.allegiancies.allied = new[] { new Allegiance { name = "drones" } };
			GameObject go = Thing("Bomb", 20, 0);
			fuse = Health(go, 1);
			Explosive bomb = Bomb(go, bang);
			bomb.fire = 2;
			bomb.allegiancies.allied = new[] { new Allegiance { name = "drones" } };
			bomb.spawn = Engine.Prefab("Flash").transform;
			bomb.spawnPos = Vector3.up;
			BBbomb bb = Add<BBbomb>(go);
			bb.timeBeforeExplode = 0.5f;
			bb.ignited = false;
		});
		Engine.Frames(60);
		Assert.True(fuse);
		fuse.DoEffect(new WeaponEffect { slicing = 1 });
		while (fuse) Engine.Frame();
		// Both targets stand 3 from the bomb: the near one loses a little health, the ally none,
		// yet both catch fire 2.
		Assert.Equal(100 - 125f / 30 - 0.0625f, near.health, 3);
		Assert.Equal(100, ally.health);
		Assert.Equal(0, new AllegiancyList().GetAffiliation(ally.allegiancies));
		Assert.Equal(new float[] { 2, 2 }, new[] { near.fire, ally.fire });
		Assert.Equal(new[] { bang }, AudioSource.clipsAtPoint);
		Transform flash = ((Component)Object.FindObjectsOfType(typeof(Transform)).First(t => t.name == "Flash(Clone)")).transform;
		Near(new Vector3(20, 3.5f, 0), flash.position);
		Engine.Frame();
		// Gravity is off, so velocities are the blast push alone: +z away from the bomb for near,
		// a tenth as much toward -z for the ally.
		Near(new Vector3(0, 0, 2.5f), near.rigidbody.velocity);
		Near(new Vector3(0, 0, -0.25f), ally.rigidbody.velocity);
		Assert.Empty(Engine.errors);
	}
}
