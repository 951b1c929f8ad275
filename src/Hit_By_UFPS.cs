/*
 * Forwards damage from a hit collider to the linked AI, multiplying it by 50 and posting a
 * head-shot notification when this object is tagged "Head".
 */
using UnityEngine;


public class Hit_By_UFPS : MonoBehaviour {

	public AIBehavior.AIBehaviors ai;
	public GameObject headShotDisabledFx;

    public void Damage(float damage) {
        if (gameObject.tag == "Head") {
            NotificationCenter.DefaultCenter.PostNotification(this, "EnemyHeadShot");
            // For example, damage 2 on the head reaches GotHit as 100.
            ai.GotHit(damage * 50);
            if (headShotDisabledFx != null)
            {
                // The effect spawns one unit above this object.
                Vector3 pos = new Vector3(transform.position.x, transform.position.y + 1, transform.position.z);
                vp_Utility.Instantiate(headShotDisabledFx, pos , transform.rotation);
            }
            else
            {
                Debug.Log("Head shot fx koymayi unutmussun!!!");
            }
        }
        else {
            NotificationCenter.DefaultCenter.PostNotification(this, "EnemyNormalShot");
            ai.GotHit(damage);
        }
    }

    /// <summary>
    /// This overload skips the tag check, notifications and multiplier.
    /// </summary>
    public void Damage(vp_DamageInfo damageInfo) {
        ai.GotHit(damageInfo.Damage);
    }
}
