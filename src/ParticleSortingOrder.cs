using UnityEngine;

[RequireComponent(typeof(ParticleSystem))]

public class ParticleSortingOrder : MonoBehaviour {
	/// <summary>
	/// Particles take the sorting layer and order of the sprite they sit under, so they draw with it;
	/// the sprite is on a parent, as one object holds only one renderer.
	/// </summary>
	void Start() {
		SpriteRenderer sprite = GetComponentInParent<SpriteRenderer>();
		
		particleSystem.renderer.sortingLayerID = sprite.sortingLayerID;
		particleSystem.renderer.sortingOrder = sprite.sortingOrder;
	}
}
