/*
 * Applies incoming damage to the AIBehaviors health and shows the new value on a UI slider; once
 * health is already at or below zero, further damage shows a localized label, posts ImmediateStop
 * and sets game over instead.
 */
using UnityEngine;

public class animalDamageHandler : MonoBehaviour {
	AIBehavior.AIBehaviors ab;
	public UISlider animalHealthSlider;
	public UILabel animalHealthLabel;
	// Use this for initialization
	void Start () {
		ab = GetComponent<AIBehavior.AIBehaviors>();
	}
	
	public virtual void Damage (float damage) {
		
		// Health is checked before the hit, so the hit that empties it only updates the slider and
		// game over comes on the next call.
		if (ab.GetHealthValue() > 0.0f) {
			ab.GotHit(damage);
			
			animalHealthSlider.value = ab.GetHealthValue();
		}
		else {
			animalHealthLabel.text = Localization.Get ("animalHealthLabel");
			NotificationCenter.DefaultCenter.PostNotification(this, "ImmediateStop");
			DarkTonic.CoreGameKit.LevelSettings.IsGameOver = true;
		}
		
	}
}
