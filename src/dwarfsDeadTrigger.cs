/*
 * Manages a dwarf enemy through its AIBehaviors state machine: on enable it revives a dead dwarf
 * and, in scenes level3 and level5, sets the Seek state's speed to 3. On a Got Hit to Dead
 * transition it starts despawning, disables colliders, spawns effects, plays its scale tween and
 * posts EnemyDead. GameLoseCondition and ImmediateStop notifications both freeze it the same way,
 * and the state-change handler is attached only while the component is enabled.
 */
using UnityEngine;

public class dwarfsDeadTrigger : MonoBehaviour {
	
	string levelName;
	
	public GameObject[] deSpawnFxs;
	public bool sniperLevel;
    void Start(){
		NotificationCenter.DefaultCenter.AddObserver(this, "GameLoseCondition");
		NotificationCenter.DefaultCenter.AddObserver(this, "ImmediateStop");
    }

	void OnEnable () {
		AIBehavior.AIBehaviors ab = GetComponent<AIBehavior.AIBehaviors>();
		ab.onStateChanged += OnStateChanged;
		// Zero or negative health on enable marks an earlier death: the dwarf goes back to state
		// index 0, health refills to 0.5 on sniper levels or 2 otherwise, both colliders are
		// re-enabled and the scale tween plays backward.
		if (ab.GetHealthValue () <= 0.0f){
			ab.ChangeActiveStateByIndex(0);
			if (sniperLevel == true){
				ab.SetHealthValue (0.5f);
			} else {
				ab.SetHealthValue (2.0f);
			}
			if (GetComponent<CapsuleCollider>() != null) {
				GetComponent<CapsuleCollider>().enabled  = true;
			} else {
				Debug.Log("You first need to add CapsuleCollider to this game object");
			}
			if (GetComponentInChildren<SphereCollider>() != null) {
				GetComponentInChildren<SphereCollider>().enabled  = true;
			} else {
				Debug.Log("You first need to add SphereCollider to this game object");
			}
			GetComponent<TweenScale>().PlayReverse();
		}
		// This check runs on every enable, revived or not, so the Seek speed is set again each
		// time the dwarf is enabled in those scenes.
		if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "level3" || UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "level5"){
			ab.GetStateByName("Seek").movementSpeed = 3.0f;
		}
	}
	void OnDisable () {
		AIBehavior.AIBehaviors ab = GetComponent<AIBehavior.AIBehaviors>();
		ab.onStateChanged -= OnStateChanged;
	}
	/// <summary>
	/// Runs on each AIBehaviors state change; other transitions, including reaching Dead from any
	/// state other than Got Hit, are ignored.
	/// </summary>
	void OnStateChanged (AIBehavior.BaseState newState, AIBehavior.BaseState previousState) {
		// first time run, prev will be null
		if (previousState == null || newState == null) {
		    return;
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
			if (GetComponentInChildren<SphereCollider>() != null) {
				GetComponentInChildren<SphereCollider>().enabled  = false;
			} else {
				Debug.Log("You first need to add SphereCollider to this game object");
			}

			// spawn particle effect:
			for (int i = 0; i < deSpawnFxs.Length; i++){
				vp_Utility.Instantiate(deSpawnFxs[i], transform.position, transform.rotation);
			}
			// Plays forward the scale tween that OnEnable reverses when the dwarf is revived.
			GetComponent<TweenScale>().PlayForward();
			NotificationCenter.DefaultCenter.PostNotification(this, "EnemyDead");
		}
	}
	/// <summary>
	/// Freezes the dwarf by returning it to state index 0 and disabling the AI, the NavMeshAgent
	/// and the colliders; a NavMeshAgent must be on this object, since it is used without a null
	/// check.
	/// </summary>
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
