/*
 * Animates a collectable with a random starting yaw and bounce phase. Whenever the main camera
 * renders it, the collectable bounces on a sine of local y and spins around up. Beyond
 * distanceCull from that camera its renderer is disabled instead. A blob shadow is placed under it
 * by a downward raycast and hidden when the collectable is disabled.
 */
using UnityEngine;

[System.Serializable]
public class CollectableVisuals : MonoBehaviour
{
	public float rotationSpeed = 35;
	public float bounceSpeed = 2;
	public float bounceAmount = 0.3f;
	public LayerMask layerMask;
	public float distanceCull = 20;
	public float shadowOffset = 0.2f;
	
	public Collectable collectable;
	private BlobShadowSprite shadow;
	
	/*****************/
	/* UNITY METHODS */
	/*****************/
	
	private Transform transformC;
	private float timeOffset;

    public void Start()
    {
        transformC = transform;
		// A random phase keeps bounces from moving in step across collectables.
		timeOffset = Random.Range(0, 2*Mathf.PI);
        transformC.localEulerAngles = 
			new Vector3(transformC.localEulerAngles.x, Random.Range(0.0f, 360.0f), transformC.localEulerAngles.z);

		// Collectables carrying SpawnedCollectable get no shadow here.
		if(collectable.GetComponent(typeof(SpawnedCollectable)))
			return;
        SpawnShadow();
    }

    public void SpawnShadow()
    {
        RaycastHit hit = new RaycastHit();

        if (Physics.Raycast(transformC.position, -Vector3.up, out hit, Mathf.Infinity, layerMask))
        {
            GameObject go = new GameObject(transformC.name + " shadow");

            go.transform.position = hit.point + new Vector3(0, shadowOffset, 0);
            Quaternion shadowRotation = go.transform.rotation;
            shadowRotation.eulerAngles = new Vector3(-90.0f, shadowRotation.eulerAngles.y, shadowRotation.eulerAngles.z);
            go.transform.rotation = shadowRotation;

            shadow = (BlobShadowSprite)go.AddComponent(typeof(BlobShadowSprite));
            shadow.id = collectable.originalID;
        }
	}

    public void OnWillRenderObject()
    {
		// Only the main camera animates, so extra cameras don't add more spin.
		if(Camera.current != MainCamera.use) return;
		
        if (Vector3.Distance(transformC.position, Camera.current.transform.position) > distanceCull)
        {
            renderer.enabled = false;
            return;
        }
        else
        {
            //bounce
            float y = Mathf.Sin(Time.time * bounceSpeed + timeOffset) * bounceAmount;
			// Sets local y outright, oscillating by ±bounceAmount around the parent's origin, for
			// example ±0.3.
			transformC.localPosition = new Vector3 (transformC.localPosition.x, y , transformC.localPosition.z);

            //spin
            transformC.Rotate(Vector3.up, Time.deltaTime * rotationSpeed);
        }
    }

    public void Update()
    {
        // Re-enabling each frame lets OnWillRenderObject run again and redo the distance cull.
        renderer.enabled = true;
    }

    public void OnDisable()
    {
        if(shadow)  shadow.sprite.hidden = true;
    }
}
