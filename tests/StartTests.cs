/*
 * Starts the game from its boot scene and checks the fresh save state, the starting weapon and the
 * menu music. Tests run one at a time because they share static engine and input state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class StartTests
{
	[Fact]
	public void BootSceneResetsStateAndPlaysMenuMusic()
	{
		GameController control = Scenes.Start();
		Engine.Frames(2);
		Assert.Equal(20, control.state.credits);
		Assert.Equal(new[] { 0, 1, 3 }, control.state.weapons[0].parts.Select(p => p.type));
		// These y offsets are the part positions that weapon assembly reproduces on the hand.
		Assert.Equal(new[] { 0f, 2.15f, 4.41f }, control.state.weapons[0].parts.Select(p => p.pos.y));
		Assert.Same(control.state.weapons[0], control.workshop.weaponConfig);
		AudioSource music = (AudioSource)Camera.main.GetComponent(typeof(AudioSource));
		Assert.True(music.isPlaying);
		Assert.Same(control.menuMusic, music.clip);
		Assert.Empty(Engine.errors);
	}
}
