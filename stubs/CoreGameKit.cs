// Stand-in for Core GameKit: timed waves told to a listener, world variables, the despawn timer
// and the level music.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace DarkTonic.CoreGameKit {
	public class LevelWave {
		public string waveName;
		public int sequencedWaveNumber;
		public float seconds;
	}

	public class LevelSettingsListener : MonoBehaviour {
		public virtual void WaveStarted () { }
		public virtual void WaveEnded () { }
		public virtual void Win () { }
		public virtual void GameOver () { }
	}

	// The first wave starts on the first frame; each ends when its seconds have run, then the next starts or the level is won.
	public class LevelSettings : MonoBehaviour {
		public List<LevelWave> waves = new List<LevelWave>();
		public LevelSettingsListener listener;
		static LevelSettings level;
		static bool gameOver;
		int index = -1;
		float elapsed;
		bool paused;

		void Awake () {
			level = this;
			gameOver = false;
			WorldVariableTracker.variables.Clear();
		}
		void Update () {
			if (gameOver) return;
			if (index < 0) { index = 0; listener.WaveStarted(); return; }
			if (!paused) elapsed += Time.deltaTime;
			if (elapsed >= waves[index].seconds - 0.0001f) EndWave();
		}
		public static bool IsGameOver {
			get { return gameOver; }
			set {
				bool ended = value && !gameOver;
				gameOver = value;
				if (ended) level.listener.GameOver();
			}
		}
		public static bool HasNextWave { get { return level.index < level.waves.Count - 1; } }
		public static LevelWave CurrentWaveInfo { get { return level.waves[level.index]; } }
		public static LevelWave ActiveWaveInfo { get { return CurrentWaveInfo; } }
		public static List<float> WaveLengths { get { return level.waves.Select(w => w.seconds).ToList(); } }
		public static void PauseWave () { level.paused = true; }
		public static void EndWave () {
			if (gameOver || level.index < 0) return;
			level.listener.WaveEnded();
			level.elapsed = 0;
			level.paused = false;
			if (HasNextWave) {
				level.index++;
				level.listener.WaveStarted();
			} else {
				gameOver = true;
				level.listener.Win();
			}
		}
	}

	public class WorldVariable {
		public int CurrentIntValue;
		public float CurrentFloatValue;
		/// <summary>
		/// In this stub both setters store the value as given; Core GameKit's setters first apply
		/// the variable's configured limits.
		/// </summary>
		public void SetIntValueIfAllowed (int value) { CurrentIntValue = value; }
		public void SetFloatValueIfAllowed (float value) { CurrentFloatValue = value; }
	}

	public static class WorldVariableTracker {
		internal static Dictionary<string, WorldVariable> variables = new Dictionary<string, WorldVariable>();
		public static WorldVariable GetWorldVariable (string name) {
			if (!variables.ContainsKey(name)) variables[name] = new WorldVariable();
			return variables[name];
		}
	}

	public class TimedDespawner : MonoBehaviour {
		public float seconds = 3;
		public void StartTimer () { StartCoroutine(Despawn()); }
		System.Collections.IEnumerator Despawn () {
			yield return new WaitForSeconds(seconds);
			gameObject.SetActive(false);
		}
	}

	public static class WaveMusicChanger {
		public static bool isMuted;
		public static void MuteMusic () { isMuted = true; }
		public static void UnmuteMusic () { isMuted = false; }
	}
}
