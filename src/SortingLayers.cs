/*
 * Shared sorting-layer names; particles and the player both use Foreground.
 */
using UnityEngine;

public class SortingLayers  {
	public static readonly string ParticleLayer = "Foreground";
	public static readonly string Player = "Foreground";
	public static readonly string Enemies = "Enemies";
	public static readonly string Pickups = "Pickups";
}
