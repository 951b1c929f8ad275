/*
 * Manages the boss through its AIBehaviors state machine: when enabled with no health left it
 * revives the boss, it reacts to specific state transitions with tweens, camera shake and death
 * effects, and it shuts the AI down on game-level notifications. The state-change handler is
 * attached only while the component is enabled, but the notification observers are registered once
 * in Start. Death counts only as a Got Hit to Dead transition, after which BigBossDead is posted.
 */
using UnityEngine;

public class biggBossDeadTrigger : MonoBehaviour {
	
	/// <summary>
	/// Effect prefabs spawned at the boss's position on death; an empty array spawns none.
	/// </summary>
	public GameObject[] deSpawnFxs;
	public bool sniperLevel;
    void Start(){
		// Each observed notification name matches a method of this class that does the work.
		NotificationCenter.DefaultCenter.AddObserver(this, "GameLoseCondition");
		NotificationCenter.DefaultCenter.AddObserver(this, "ImmediateStop");
    }
	void OnEnable () {
		AIBehavior.AIBehaviors ab = GetComponent<AIBehavior.AIBehaviors>();
		ab.onStateChanged += OnStateChanged;
		// Health at or below zero on enable means the boss died earlier: this block returns it to
		// state index 0, refills health to 0.5 on sniper levels or 20 otherwise, re-enables its
		// collider and plays the scale tween backward.
		if (ab.GetHealthValue () <= 0.0f){
			ab.ChangeActiveStateByIndex(0);
			if (sniperLevel == true){
				ab.SetHealthValue (0.5f);
			} else {
				ab.SetHealthValue (20.0f);
			}
			

			if (GetComponent<CapsuleCollider>() != null) {
				GetComponent<CapsuleCollider>().enabled  = true;
			} else {
				Debug.Log("You first need to add CapsuleCollider to this game object");
			}
			GetComponent<TweenScale>().PlayReverse();
		}
		
	}
	void OnDisable () {
		AIBehavior.AIBehaviors ab = GetComponent<AIBehavior.AIBehaviors>();
		ab.onStateChanged -= OnStateChanged;
	}
	void OnStateChanged (AIBehavior.BaseState newState, AIBehavior.BaseState previousState) {
		// first time run, prev will be null
		if (previousState == null || newState == null) {
		    return;
		}
		// Going from Idle2 to Idle3 lifts the boss one unit above where it stands, for example
		// from y 0 to y 1, and shakes the camera.
		if (previousState.name == "Idle2" && newState.name == "Idle3") {
			
			if (GetComponent<TweenPosition>() != null)
			{
				GetComponent<TweenPosition>().from = transform.position;
				GetComponent<TweenPosition>().to = new Vector3(transform.position.x, transform.position.y+1.0f, transform.position.z);
				GetComponent<TweenPosition>().Play();
			}

			NotificationCenter.DefaultCenter.PostNotification(this, "shakeCamera3");
		}
		if (previousState.name == "Idle3" && newState.name == "Seek") {
			if (GetComponent<TweenPosition>() != null) GetComponent<TweenPosition>().enabled = false;
		}
		if (previousState.name == "Got Hit" && newState.name == "Dead") {
			
			if (GetComponent<DarkTonic.CoreGameKit.TimedDespawner>() != null)
			{
				GetComponent<DarkTonic.CoreGameKit.TimedDespawner>().StartTimer();
			} else {
				Debug.Log("You first need to add Timed Despawner Script to this game object");
			}
			
			
			if (GetComponent<CapsuleCollider>() != null) {
				GetComponent<CapsuleCollider>().enabled  = false;
			} else {
				Debug.Log("You first need to add CapsuleCollider to this game object");
			}
			
			for (int i = 0; i < deSpawnFxs.Length; i++){
				vp_Utility.Instantiate(deSpawnFxs[i], transform.position, transform.rotation);
			}
			
			GetComponent<TweenScale>().PlayForward();
			NotificationCenter.DefaultCenter.PostNotification(this, "BigBossDead");
		}
	}
	void GameLoseCondition(){
		AIBehavior.AIBehaviors ab = GetComponent<AIBehavior.AIBehaviors>();
		ab.ChangeActiveStateByIndex(0);
		ab.enabled = false;
		gameObject.GetComponent<NavMeshAgent>().enabled = false;
		if (GetComponent<CapsuleCollider>() != null) {
			GetComponent<CapsuleCollider>().enabled  = false;
		} else {
			Debug.Log("You first need to add CapsuleCollider to this game object");
		}

		if (GetComponentInChildren<SphereCollider>() != null) {
			GetComponentInChildren<SphereCollider>().enabled  = false;
		} else {
			Debug.Log("You first need to add SphereCollider to this game object");
		}
		
	}

	/// <summary>
	/// Does the same shutdown as GameLoseCondition, reached through the ImmediateStop notification,
	/// such as the one posted by animalDamageHandler.
	/// </summary>
	void ImmediateStop(){
		AIBehavior.AIBehaviors ab = GetComponent<AIBehavior.AIBehaviors>();
		ab.ChangeActiveStateByIndex(0);
		ab.enabled = false;
		gameObject.GetComponent<NavMeshAgent>().enabled = false;
		if (GetComponent<CapsuleCollider>() != null) {
			GetComponent<CapsuleCollider>().enabled  = false;
		} else {
			Debug.Log("You first need to add CapsuleCollider to this game object");
		}

		if (GetComponentInChildren<SphereCollider>() != null) {
			GetComponentInChildren<SphereCollider>().enabled  = false;
		} else {
			Debug.Log("You first need to add SphereCollider to this game object");
		}
		
		

	}
}
