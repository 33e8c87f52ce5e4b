/*
 * On start, shows the character's lineage in upper case and picks the sprite whose name is the
 * lineage in lower case.
 */
using UnityEngine;

public class LineageDataPresenter : MonoBehaviour {

	public UILabel label;
	public UISprite sprite;
	// Use this for initialization
	void Start () {
		label.text = Character.Instance.Lineage.ToString().ToUpper();
		sprite.spriteName = Character.Instance.Lineage.ToString().ToLowerInvariant();	
	}
	
}
