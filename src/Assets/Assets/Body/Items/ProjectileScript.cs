/*
 * On its first 2D collision, shows the impact object and then either hides the projectile object
 * or adds a FadeAllRenderers that fades it out. The hasCollided flag makes later collisions do
 * nothing.
 */
using UnityEngine;

public class ProjectileScript : MonoBehaviour {

    public GameObject impactObject;
	public GameObject projectileObject;
	public bool hideProjectileObjectOnHit;

    private bool hasCollided;

    void OnCollisionEnter2D(Collision2D hit)
    {
        if (hasCollided == false)
        {
            hasCollided = true;

            if (this.impactObject != null)
            {
                this.impactObject.SetActive(true);
            }

            if(hideProjectileObjectOnHit)
            {
				this.projectileObject.SetActive(false);
            }
            else
            {
                FadeAllRenderers fader = this.projectileObject.AddComponent<FadeAllRenderers>();
                fader.fadeOut(0.5f, 3f);
            }

            hasCollided = true;

        }
    }

}
