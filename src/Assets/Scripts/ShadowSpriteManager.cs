/*
 * Keeps sprites from the SpriteManager on the same object, cached by integer id, so asking for an
 * id again reuses its sprite. `use` exposes the first instance, and any duplicate disables itself.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class ShadowSpriteManager : MonoBehaviour
{

	public static ShadowSpriteManager use;

	private Hashtable sprites=new Hashtable();

	private SpriteManager spriteManager;

	public void Awake ()
	{

		if (use) {
			Debug.Log ("Shadow SpriteManager already exists.");
			enabled=false;
			return;
		}

		use=this;

		spriteManager=((SpriteManager)GetComponent (typeof(SpriteManager)));

	}

	public Sprite AddSprite (int id, GameObject followObject, float width, float height, Vector2 lowerLeftUV, Vector2 UVDimensions, bool billboarded)
	{

		// A missing key gives null from the Hashtable. An existing sprite is pointed at the new
		// follow object and shown again, while size, UV and billboard arguments are ignored.
		Sprite s = (Sprite) sprites [id];

		if (s != null) {
			s.client = followObject;
			s.hidden = false;
		} else {
			s = spriteManager.AddSprite (followObject, width, height, lowerLeftUV, UVDimensions, billboarded);
			sprites.Add (id, s);
		}

		return s;

	}

}
