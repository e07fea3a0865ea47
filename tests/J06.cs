/*
 * Loads rooms built from room managers and checks where the player appears, the camera angle, the
 * ambient colour and the music. It also checks that an inactive room spawns nobody while stopMusic
 * halts what was playing.
 */
using UnityEngine;
using Xunit;

public class J06 : Scene
{
	[Fact]
	public void RoomSpawnsThePlayerAtTheStoredSpawnPoint()
	{
		AbstractionGameManager manager = Game();
		AudioClip music = new AudioClip();
		manager.spawnPointID = 1;
		StandIn.RegisterScene("room", () =>
		{
			AbstractionRoomManager room = Scenes.BuildRoom("room", 0, new Vector3(1, 0, 1), 0f);
			room.musicToPlay = music;
			room.useAmbientColor = true;
			room.ambientColor = new Color(0.2f, 0.3f, 0.4f);
			Scenes.BuildRoom("other", 1, new Vector3(5, 0, 7), 90f).isActive = false;
		});
		StandIn.LoadScene("room");
		StandIn.Run(0.1f);
		PlayerBehaviour player = manager.playerController;
		Assert.NotNull(player);
		// The player stands at the point and angle given to the BuildRoom call whose second
		// argument matches spawnPointID 1, even though that manager is marked inactive.
		Assert.Equal(new Vector3(5, 0, 7), player.transform.position);
		Assert.Equal(90f, player.cameraBehaviour.camAngleX, 3);
		Assert.Equal(new Color(0.2f, 0.3f, 0.4f), RenderSettings.ambientSkyColor);
		Assert.Same(music, manager.musicPlayer.clip);
		Assert.True(manager.musicPlayer.isPlaying);
	}

	[Fact]
	public void InactiveRoomSpawnsNobodyAndStopMusicStopsIt()
	{
		AbstractionGameManager manager = Game();
		manager.PlayMusic(new AudioClip());
		StandIn.Build(() =>
		{
			AbstractionRoomManager room = Scenes.BuildRoom("room", 0, Vector3.zero, 0f);
			room.isActive = false;
			room.stopMusic = true;
		});
		StandIn.Run(0.1f);
		Assert.Null(Object.FindObjectOfType<PlayerBehaviour>());
		Assert.False(manager.musicPlayer.isPlaying);
	}
}
