using UnityEngine;

// The conjured orb: spawns the projectile particle of its damage type; on hitting something (the caster's own body
// does not collide while it is cast) it leaves the impact particle and is gone.
public class MagicProjectileScript2D : MonoBehaviour
{
	public GameObject darkProjectile;
	public GameObject fireProjectile;
	public GameObject lightningProjectile;
	public GameObject magicProjectile;
	public GameObject impactParticle;
	public float impactLifeTime = 2f;

	[HideInInspector]
	public GameObject projectileParticle;

	private DamageType damageType = DamageType.Dark;

	public void setDamageType(DamageType type)
	{
		damageType = type;
	}

	public void spawnProjectile()
	{
		GameObject prefab = GetProjectilePrefab();
		projectileParticle = prefab != null ? Instantiate(prefab, transform.position, transform.rotation) : new GameObject("projectileParticle");
		projectileParticle.transform.SetParent(transform, true);
	}

	GameObject GetProjectilePrefab()
	{
		switch (damageType)
		{
			case DamageType.Fire: return fireProjectile;
			case DamageType.Lightning: return lightningProjectile;
			case DamageType.Magic: return magicProjectile;
			default: return darkProjectile;
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		Impact();
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		Impact();
	}

	void Impact()
	{
		if (impactParticle != null)
		{
			Destroy(Instantiate(impactParticle, transform.position, Quaternion.identity), impactLifeTime);
		}
		Destroy(gameObject);
	}
}
