/*
 * A contract for taking damage and for a flag named isHittable.
 */
using UnityEngine;


public interface IHealth
{
    void ReceiveDamage(float value);

    bool isHittable { get; set; }
}
