/*
 * Each frame copies the controller's creature health, truncated to an int, into the staff
 * Animator's health parameter.
 */
using UnityEngine;

public class WMStaffRelayHealth : MonoBehaviour
{

	public EnemyController wmController;
	public Animator wmStaffAnimator;

	string health_animator_key = "health";

	void Update()
    {
		wmStaffAnimator.SetInteger (health_animator_key, (int)wmController.getCreatureData ().Health);
	}
}
