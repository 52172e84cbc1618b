using UnityEngine;

/// <summary>
/// Trail emitters are created once here and then only switched on and off, so the prefab fields
/// must be assigned before Awake runs.
/// </summary>
[System.Serializable]
public class DonkeyEffects : MonoBehaviour {
	
	Transform transformC;
	
	// GRASS/WATER PARTICLES
	public Color grassSampleColor;
	public float grassSampleTolerance;
	public LayerMask grassLayerMask;
	
	public ParticleEmitter grassDustPrefab; // # Trail
	ParticleEmitter grassDust;
	
	// SKID DRIFT/GRASS EFFECTS
	public ParticleEmitter skidDustPrefab; // # # Skid
	public ParticleEmitter stopDustPrefab;
	
	public ParticleEmitter waterDustPrefab; // # Trail
	ParticleEmitter waterDust;
	
	// SKID DRIFT/WATER EFFECTS
	public ParticleEmitter skidSplashPrefab; // # Skid
	public ParticleEmitter stopSplashPrefab;
		
	public void Awake(){
		
		transformC = transform;
		
		// The trail is parented at the local origin so it follows the donkey. It starts with emit
		// off until MovementParticles picks a surface.
		grassDust = (ParticleEmitter)Instantiate(grassDustPrefab);
		grassDust.transform.parent = transformC;
		grassDust.transform.localPosition = Vector3.zero;
		grassDust.transform.localRotation = Quaternion.identity;
		grassDust.emit = false;
		
		waterDust = (ParticleEmitter)Instantiate(waterDustPrefab);
		waterDust.transform.parent = transformC;
		waterDust.transform.localPosition = Vector3.zero;
		waterDust.transform.localRotation = Quaternion.identity;
		waterDust.emit = false;
		
	}
	
	// Casts a ray from the position of the donkey
	// Checks if:
	// Position is grass
	// Position is water
	// Returns the surface type
	
	public TerrainSurface TestTerrainType(){
		
		RaycastHit terrainSample = new RaycastHit();
		
		// The ray starts one local unit above the donkey and reaches 2 units down. Only colliders
		// in grassLayerMask count, and a miss gives None.
		if (Physics.Raycast( transformC.TransformPoint(Vector3.up), Vector3.down, out terrainSample, 2.0f, grassLayerMask ) )
			return terrainSample.collider.gameObject.GetComponent(typeof(WaterSurface)) ? TerrainSurface.Water : TerrainSurface.Grass;
		else
			return TerrainSurface.None;
	}
	
	// Set either water or grass particles to emit depending on the check
	// The particles are looping emitters that stay in sync with the donkeys rotation and position as they move
	// Emitters are not destroyed, when the emitter is inactive it stops spawning new child particles.
	// Existing particles decay over time.
	
	public void MovementParticles(TerrainSurface type)
	{

		// At most one trail emits at a time, and None turns both off.
		if( type == TerrainSurface.Grass )
		{
			grassDust.emit = true;
			waterDust.emit = false;
		}
		else if( type == TerrainSurface.Water)
		{
			grassDust.emit = false;
			waterDust.emit = true;
		}
		else
		{
			grassDust.emit = false;
			waterDust.emit = false;
		}
	}
	
	public void SkidDust(){
		TerrainSurface terrainType = TestTerrainType();
		// A None surface spawns nothing. Bursts are not parented, so they stay where the skid
		// happened.
		if( terrainType == TerrainSurface.Grass)	Instantiate(skidDustPrefab, transformC.position, transformC.rotation );
		if( terrainType == TerrainSurface.Water)	Instantiate(skidSplashPrefab, transformC.position, transformC.rotation );
	}
	
	public void StopDust(){
		TerrainSurface terrainType = TestTerrainType();
		if( terrainType == TerrainSurface.Grass)	Instantiate(stopDustPrefab, transformC.position, transformC.rotation );
		if( terrainType == TerrainSurface.Water)	Instantiate(stopSplashPrefab, transformC.position, transformC.rotation );
	}
	
	public void Main(){}
}
