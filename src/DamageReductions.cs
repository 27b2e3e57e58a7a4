/*
 * Script that keeps track of the amount of damage that the transformed characters can take 
 * */

using UnityEngine;

/// <summary>
/// Values set in the inspector for damage taken in each transformed state or weather.
/// </summary>
public class DamageReductions : MonoBehaviour
{
    public float WerewolveTransformedReduction;
    public float SkeletonTransformedReduction;
    public float VampireTransformedReduction;
    public float SandStormReduction;
    public float AcidRainReduction;
}
