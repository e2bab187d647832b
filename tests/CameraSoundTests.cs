using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class CameraSoundTests
{
	static void L(string s) { File.AppendAllText("/tmp/cs/log.txt", s + "\n"); }
	static string Src(GameObject g) { if (g == null) return "null"; AudioSource s = g.GetComponent<AudioSource>(); return (s.clip == null ? "-" : s.clip.name) + "@" + s.volume + (s.isPlaying ? "P" : "") + (s.loop ? "L" : "") + (g.activeSelf ? "" : "(inactive)") + " " + g.transform.position; }
	static void Dump(string t)
	{
		ManagerAudio a = Game.Find("Manager").GetComponent<ManagerAudio>();
		L(t + " paused " + ManagerOptions.paused + " ts " + Time.timeScale + " master " + AudioListener.volume + " track " + Src(a.currentlyPlayingBackgroundTrackGameObject));
		L("  player: " + string.Join(", ", a.loopingAudioSourcesPlayer.Select(Src)));
		L("  enemy: " + string.Join(", ", a.loopingAudioSourcesEnemy.Select(Src)));
		L("  crew: " + string.Join(", ", a.loopingAudioSourcesCrew.Select(Src)));
		L("  asteroid: " + a.loopingAudioSourcesAsteroid.Count + " star " + a.loopingAudioSourcesStar.Count + " mining " + Src(a.miningLaserSound) + " alarm " + Src(a.alarmLoop) + " " + a.alarmType);
		L("  oneshots: " + string.Join(", ", a.oneShotSounds.Select(Src)));
		L("  exc " + EngineLoop.exceptionCount);
	}

	[Fact]
	public void Explore()
	{
		Game.NewGame();
		Structures st = Game.Find("TileMap").GetComponent<Structures>();
		Camera cam = Camera.main;
		Transform anchor = Game.Find("Main Camera Anchor").transform;
		var sw = System.Diagnostics.Stopwatch.StartNew();
		Game.Run("click \"Header image fastforward\"");
		L("ts " + Time.timeScale);
		for (int i = 0; i < 100 && st.structure[0].warpCounter < 400f; i++) Game.Run("wait 10");
		L("took " + sw.ElapsedMilliseconds);
		L("warp " + st.structure[0].warpCounter + "/" + 400f + " evade " + st.structure[0].shipEvade);
		Game.Run("click WarpButton");
		L("cam " + cam.transform.position + " anchor " + anchor.position);
		Game.Run("wait 0.1");
		L("cam " + cam.transform.position + " anchor " + anchor.position);
		Game.Run("wait 2");
		L("cam " + cam.transform.position + " anchor " + anchor.position + " exc " + EngineLoop.exceptionCount);
		Dump("warped");
		for (int i = 0; i < 0; i++) { Game.Run("wait 30"); L("asteroids " + Game.Find("Manager").GetComponent<ManagerEncounters>().enemyShipActive + " " + (Game.Find("AsteroidParticles") == null ? 0 : Game.Find("AsteroidParticles").transform.childCount)); Dump("t" + i); }
	}
}
