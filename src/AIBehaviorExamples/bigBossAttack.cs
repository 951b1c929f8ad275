/*
 * Spawns a projectile from the weapon launch point toward the attack target and passes the
 * attack's damage to its ExampleProjectile component; with no target, nothing is spawned.
 */
using UnityEngine;

namespace AIBehaviorExamples {
	public class bigBossAttack : MonoBehaviour {
		public GameObject projectilePrefab;
		public Transform launchPointWeapon;
		public void RangedAttack(AIBehavior.AttackData attackData) {
			// if there is no target to attack, do not attack
			if (attackData.target != null) {
				// Aiming the launch point first gives the spawned projectile the rotation that
				// faces the target.
				launchPointWeapon.LookAt(attackData.target); 
				GameObject proj = Instantiate(projectilePrefab, launchPointWeapon.position, launchPointWeapon.rotation) as GameObject;
			
				ExampleProjectile proj_script = proj.GetComponent<ExampleProjectile>();
				proj_script.damage = attackData.damage; 
			}
		}
	}
}
