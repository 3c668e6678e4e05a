using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]
[RequireComponent(typeof(SpriteRenderer))]

public class ParticleSortingOrder : MonoBehaviour {
	/// <summary>
	/// Particles take the sprite's sorting layer and order, so they draw with it.
	/// </summary>
	void Start() {
		SpriteRenderer sprite = GetComponent<SpriteRenderer>();
		
		particleSystem.renderer.sortingLayerID = sprite.sortingLayerID;
		particleSystem.renderer.sortingOrder = sprite.sortingOrder;
	}
}
