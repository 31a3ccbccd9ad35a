/*
 * Pairs a fish GameObject with the integer slot position it occupies.
 */
using UnityEngine;

public class AquaFish
{
    public int slotPosition;
    public GameObject goAquaFish;
}
