/*
 * Checks the game manager's music player and its pool of flesh-hit effects in one scene from
 * Game(). PlayMusic swaps the clip and keeps playing, StopMusic halts it, and PlayEffect with kind
 * 0 moves and starts pooled effects in turn.
 */
using UnityEngine;
using Xunit;

public class J09 : Scene
{
	[Fact]
	public void MusicSwitchesAndStopsAndHitsPlayTheFleshEffect()
	{
		AbstractionGameManager manager = Game();
		AudioClip first = new AudioClip(), second = new AudioClip();
		manager.PlayMusic(first);
		Assert.Same(first, manager.musicPlayer.clip);
		Assert.True(manager.musicPlayer.isPlaying);
		manager.PlayMusic(second);
		Assert.Same(second, manager.musicPlayer.clip);
		manager.StopMusic();
		Assert.False(manager.musicPlayer.isPlaying);

		AbstractionReusableEffect[] pool = manager.effectsPool.hitFleshEffect;
		manager.PlayEffect(new Vector3(1, 2, 3), Quaternion.Euler(0, 90, 0), 0);
		Assert.Equal(new Vector3(1, 2, 3), pool[0].transform.position);
		Assert.True(pool[0].particleSystem.isPlaying);
		Assert.False(pool[1].particleSystem.isPlaying);
		manager.PlayEffect(new Vector3(4, 0, 0), Quaternion.identity, 0);
		// The second call used pool[1] and this third call lands on pool[0] again, so this pool
		// wraps after two effects.
		manager.PlayEffect(new Vector3(5, 0, 0), Quaternion.identity, 0);
		Assert.True(pool[1].particleSystem.isPlaying);
		Assert.Equal(new Vector3(5, 0, 0), pool[0].transform.position);
	}
}
