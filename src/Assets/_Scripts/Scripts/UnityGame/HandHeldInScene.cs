using System.Collections.Generic;
using UnityEngine;

// A hand-held weapon in the scene (the prefab a CharacterHand loads): its physics when released or thrown,
// whether it hit the opponent in flight, its shine, and its original or alternative view.
public class HandHeldInScene : MonoBehaviour
{
	public GameObject originalView;
	public GameObject alternativeView;
	public Color shinyColor = new Color(1f, 0.9f, 0.6f, 1f);

	[HideInInspector]
	public bool detectEnemyCollision;
	[HideInInspector]
	public bool hasCollidedWithEnemy;

	private CreatureController owner;
	private readonly Dictionary<SpriteRenderer, Color> colors = new Dictionary<SpriteRenderer, Color>();

	void Awake()
	{
		owner = GetComponentInParent<CreatureController>();
	}

	public void enablePhysics(bool enable)
	{
		Rigidbody2D body = GetComponent<Rigidbody2D>();
		if (body != null)
		{
			body.simulated = enable;
		}
		foreach (Collider2D collider in GetComponentsInChildren<Collider2D>())
		{
			collider.enabled = enable;
		}
	}

	public void setSpriteShiny()
	{
		foreach (SpriteRenderer spriteRenderer in GetComponentsInChildren<SpriteRenderer>())
		{
			if (!colors.ContainsKey(spriteRenderer))
			{
				colors[spriteRenderer] = spriteRenderer.color;
			}
			spriteRenderer.color = shinyColor;
		}
	}

	public void resetSpriteShiny()
	{
		foreach (var pair in colors)
		{
			if (pair.Key != null)
			{
				pair.Key.color = pair.Value;
			}
		}
		colors.Clear();
	}

	public void showAlternativeView()
	{
		SetView(true);
	}

	public void showOriginalView()
	{
		SetView(false);
	}

	void SetView(bool alternative)
	{
		if (originalView != null)
		{
			originalView.SetActive(!alternative);
		}
		if (alternativeView != null)
		{
			alternativeView.SetActive(alternative);
		}
	}

	void OnCollisionEnter2D(Collision2D collision)
	{
		HitSomething(collision.gameObject);
	}

	void OnTriggerEnter2D(Collider2D other)
	{
		HitSomething(other.gameObject);
	}

	void HitSomething(GameObject other)
	{
		CreatureController creature = other.GetComponentInParent<CreatureController>();
		if (detectEnemyCollision && creature != null && creature != owner)
		{
			hasCollidedWithEnemy = true;
		}
	}
}
