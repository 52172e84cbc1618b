using UnityEngine;

[System.Serializable]
public class BlobShadowSprite : MonoBehaviour {
	
	// Begin Initialisation variables --- //
	
	// Size of the shadow
	public float size = 1.0f;
	
	// The ID number of the shadow to draw
	public int id = 0;
	
	// Nothing else needed, Initialisation done when the game starts
	[HideInInspector]
	public Sprite sprite;

	public void Start (){
		// Square sprite: width and height are both size, and id selects which shadow is drawn.
		sprite = ShadowSpriteManager.use.AddSprite(id, gameObject, size, size, Vector2.zero, new Vector2(1.0f, 1.0f), false );
	}
	
	public void Main(){}
}
