/*
 * Drives the camera and audio managers through scripted input on a running game. Each test starts
 * a game with Game.NewGame or Game.Fresh and sends mouse, wheel, key and click commands through
 * Game.Run. It then reads back camera sizes and positions, and the clips and volumes of audio
 * sources. The static properties look up the camera manager, ship camera rig, audio manager and
 * current background track again on every access, so they follow the scene of the latest new game.
 * Several tests finish by requiring the shared EngineLoop.exceptionCount to be zero.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

public class CameraSoundTests
{
	/// <summary>
	/// Looked up through Camera.main on each access, so the main camera of the current game is
	/// used.
	/// </summary>
	static ManagerCamera Cameras { get { return Camera.main.GetComponent<ManagerCamera>(); } }
	static Transform Rig { get { return Game.Find("Ship cameras").transform; } }
	static ManagerAudio Audio { get { return Game.Find("Manager").GetComponent<ManagerAudio>(); } }
	/// <summary>
	/// Chained off the audio manager's currently playing background object, so after a track change
	/// it returns the new track's source.
	/// </summary>
	static AudioSource Track { get { return Audio.currentlyPlayingBackgroundTrackGameObject.GetComponent<AudioSource>(); } }

	[Fact]
	public void WheelZoomsDragPansWithParallaxAndTheCameraButtonCentres()
	{
		Game.NewGame();
		Game.Run("mouse 50 60", "scroll 0.1");
		// One wheel step leaves the main camera at size 16. The enemy camera is expected to match
		// the main size, and the background camera to sit one unit above it.
		Assert.Equal(16f, Camera.main.orthographicSize);
		Assert.Equal(16f, Cameras.camEnemy.orthographicSize);
		Assert.Equal(17f, Cameras.camBackground.orthographicSize);

		Vector3 rig = Rig.position, back = Cameras.camBackground.transform.position;
		// Middle-button drag from tile 50,60 to 46,57, which is 4 tiles left and 3 down.
		Game.Run("hold Mouse2", "mouse 46 57", "release Mouse2");
		Vector3 moved = Rig.position - rig, backMoved = Cameras.camBackgroundStar.transform.position - back;
		Assert.True(moved.x > 1f && moved.z > 1f && moved.y == 0f);   // the map follows the mouse
		// Parallax: the background star camera travels a fifth of the rig's move on each
		// horizontal axis, so a rig move of 4 on x gives 0.8. Compared to three decimal places.
		Assert.Equal(0.2f * moved.x, backMoved.x, 3);
		Assert.Equal(0.2f * moved.z, backMoved.z, 3);
		Assert.Equal(0f, backMoved.y, 3);

		Game.Run("click \"Header image camera\"");
		Vector3 center = Game.Find("TileMap").GetComponent<Structures>().structure[0].shipCenter;
		// The camera button puts the rig over the ship centre stored in structure[0] on x and z,
		// at a fixed height of 1000.
		Assert.Equal(new Vector3(center.x, 1000f, center.z), Rig.position);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void ZoomOptionsLimitsAndTheMapEdgeHoldTheCameras()
	{
		Game.NewGame();
		// Opens the pause menu, turns on zoom toward the cursor and inverted zoom in the controls
		// options, resumes, and places the pointer at tile 80,80 so the zoom has an off-centre
		// target.
		Game.Run("key Escape", "click mainMenuOptionsControls", "click mainMenuZoomCursorToggle", "click mainMenuZoomInvertToggle",
			"click mainMenuResume", "mouse 80 80");
		// Both values are taken before the zoom, because the zoom moves the rig and with it the
		// cursor's world point.
		Vector3 cursor = Camera.main.ScreenToWorldPoint(Input.mousePosition), rig = Rig.position;
		Game.Run("scroll -0.1");   // inverted: the wheel down zooms in, toward the cursor
		Assert.Equal(16f, Camera.main.orthographicSize);
		// Zooming toward the cursor shifts the rig by the share of the size it lost: going from 17
		// to 16 covers 1/17 of the gap, so a gap of 34 on x moves the rig by 2.
		Assert.Equal(rig.x + (cursor.x - rig.x) / 17f, Rig.position.x, 3);
		for (int i = 0; i < 10; i++) Game.Run("scroll -0.1");
		// Ten more steps in would reach 6, so 10 is the lower limit the size is held at.
		Assert.Equal(10f, Camera.main.orthographicSize);
		for (int i = 0; i < 40; i++) Game.Run("scroll 0.1");
		// Forty steps out from 10 would reach 50, so the size stops at 40; here it is read on the
		// dead-AI camera.
		Assert.Equal(40f, Cameras.camDeadAI.orthographicSize);
		// At the widest zoom the audio listener is expected at local z -30.
		Assert.Equal(-30f, Game.Find("AudioListenerGameObject").transform.localPosition.z);

		for (int i = 0; i < 4; i++) Game.Run("mouse 100 60", "hold Mouse2", "mouse 10 60", "release Mouse2");
		// Four drags of 90 tiles each would carry the rig far past x 117; the map edge holds it
		// there.
		Assert.Equal(117f, Rig.position.x);
	}

	[Fact]
	public void SoundsPlayPooledAtTheirVolumesAndPausingMutesThem()
	{
		// Game.Fresh leaves the game at the main menu, where the theme track is looping.
		Game.Fresh();
		Assert.Equal("theme0", Track.clip.name);
		Assert.True(Track.isPlaying && Track.loop);
		Game.Run("click mainMenuNew");
		// The newest one-shot source is taken as the click just played; menu clicks play at 1.3
		// times the menu volume.
		AudioSource click = Audio.oneShotSounds[Audio.oneShotSounds.Count - 1].GetComponent<AudioSource>();
		Assert.Equal(Audio.volumeMenu * 1.3f, click.volume, 3);

		// Names the first crew slot, creates the game and waits long enough for the in-game music
		// to replace the theme.
		Game.Run("wait 1", "type mainMenuCrewSetup1 Alice", "click mainMenuCreateNewGame", "wait 5");
		Assert.StartsWith("music", Track.clip.name);
		Assert.Equal(Audio.volumeMusic, Track.volume);
		// The first looping player source carries the engine sound, at 0.6 times the effects
		// volume.
		AudioSource engine = Audio.loopingAudioSourcesPlayer[0].GetComponent<AudioSource>();
		Assert.Equal("effect60", engine.clip.name);
		Assert.Equal(Audio.volumeEffects * 0.6f, engine.volume, 3);   // a small engine

		// a crew member sent out through the airlock flies on its jetpack
		AI crew = Game.Find("Crew").GetComponentInChildren<AI>();
		Transform ship = Game.Find("TileMap").transform;
		// Clicks the first crew member's tile (z plus 1 to match the tile rows) to select it,
		// makes it manual with T, then right-clicks 58,90 beyond the ship to send it outside.
		Game.Run("mouse " + (int)(crew.transform.position.x - ship.position.x) + " " + (int)(crew.transform.position.z - ship.position.z + 1), "down", "up",
			"key T", "mouse 58 90", "down right", "up right");
		// Waits up to 30 s for inSpace, then one more second so the jetpack loop is running before
		// it is read.
		for (int i = 0; i < 30 && !crew.inSpace; i++) Game.Run("wait 1");
		Game.Run("wait 1");
		AudioSource jetpack = crew.jetpackSound.GetComponent<AudioSource>();
		Assert.True(jetpack.isPlaying && jetpack.loop && Audio.loopingAudioSourcesCrew.Contains(crew.jetpackSound));
		// The jetpack volume is only bounded between 0.7 and 0.9 of the effects volume, not
		// checked as an exact value.
		Assert.InRange(jetpack.volume, Audio.volumeEffects * 0.7f, Audio.volumeEffects * 0.9f);
		float jetVolume = jetpack.volume;

		Game.Run("key Space");   // pause (its click sound plays on)
		// Read right after the pause key, so this is the pause click's own source.
		AudioSource pauseClick = Audio.oneShotSounds[Audio.oneShotSounds.Count - 1].GetComponent<AudioSource>();
		// While the game is paused, both the engine loop and the jetpack loop drop to zero.
		Assert.Equal(0f, engine.volume);
		Assert.Equal(0f, jetpack.volume);
		Game.Run("key Space");
		// Unpausing restores each loop to the level it had before the pause.
		Assert.Equal(Audio.volumeEffects * 0.6f, engine.volume, 3);
		Assert.Equal(jetVolume, jetpack.volume, 3);
		// The pause click is a one-shot, so it kept its 1.3 times effects volume through the mute.
		Assert.Equal(Audio.volumeEffects * 1.3f, pauseClick.volume, 3);
		Assert.Equal(0, EngineLoop.exceptionCount);
	}

	[Fact]
	public void AlarmsFollowTheAlertAndTracksNeverRepeat()
	{
		Game.NewGame();
		// Battle stations raises the alert; half a second lets the alarm loop start.
		Game.Run("click \"Battle stations\"", "wait 0.5");
		AudioSource alarm = Audio.alarmLoop.GetComponent<AudioSource>();
		Assert.True(alarm.isPlaying && alarm.clip.name == "effect15");
		Game.Run("click Evacuate", "wait 0.5");   // black outranks red
		Assert.True(alarm.isPlaying && alarm.clip.name == "effect17");
		// Battle stations during an evacuation leaves the evacuation alarm playing.
		Game.Run("click \"Battle stations\"", "wait 0.5");
		Assert.Equal("effect17", alarm.clip.name);
		Game.Run("click Evacuate", "wait 0.5");
		// A second Evacuate click ends the alert, and the alarm stops.
		Assert.False(alarm.isPlaying);

		List<string> tracks = new List<string> { Track.clip.name };
		for (int i = 0; i < 6; i++)
		{
			Track.Stop();   // the track comes to its end
			// Nine seconds give the manager time to start another track. Each track is compared
			// only with the one before it, so a track can come back after a different one has
			// played.
			Game.Run("wait 9");
			tracks.Add(Track.clip.name);
			Assert.NotEqual(tracks[i], tracks[i + 1]);
		}
	}
}
