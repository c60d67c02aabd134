/*
 * Particle event tags: None, Attack and UI, valued zero to two.
 */
using UnityEngine;

public enum ParticleEvent {

	None, Attack, UI
}
