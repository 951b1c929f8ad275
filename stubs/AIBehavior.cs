// Stand-in for AI Behaviors: an enemy's states, health and state changes, and the example projectile.
using System.Collections.Generic;
using UnityEngine;

namespace AIBehavior {
	public class BaseState {
		public string name;
		public float movementSpeed = 1;
	}

	public class AttackData {
		public Transform target;
		public float damage;
	}

	public class AIBehaviors : MonoBehaviour {
		public delegate void StateChanged(BaseState newState, BaseState previousState);
		public StateChanged onStateChanged;
		public List<BaseState> states = new List<BaseState>();
		public float health;
		public BaseState currentState;
		BaseState beforeHit;
		int hitFrame;

		void Start () { ChangeActiveState(states[0]); }
		// A hit plays out on the next frame: dead without health, else back to the state it left.
		void Update () {
			if (currentState == null || currentState.name != "Got Hit" || Time.frameCount <= hitFrame) return;
			ChangeActiveState(health <= 0 ? GetStateByName("Dead") : beforeHit);
		}
		public float GetHealthValue () { return health; }
		public void SetHealthValue (float value) { health = value; }
		public void GotHit (float damage) {
			health -= damage;
			ChangeActiveStateByName("Got Hit");
		}
		public BaseState GetStateByName (string stateName) { return states.Find(s => s.name == stateName); }
		public void ChangeActiveStateByIndex (int index) { ChangeActiveState(states[index]); }
		public void ChangeActiveStateByName (string stateName) { ChangeActiveState(GetStateByName(stateName)); }
		void ChangeActiveState (BaseState state) {
			BaseState previous = currentState;
			if (state.name == "Got Hit") {
				hitFrame = Time.frameCount;
				if (previous == null || previous.name != "Got Hit") beforeHit = previous ?? states[0];
			}
			currentState = state;
			if (onStateChanged != null) onStateChanged(state, previous);
		}
	}
}

namespace AIBehaviorExamples {
	public class ExampleProjectile : MonoBehaviour { public float damage; }
}
