/*
 * An empty PropertyAttribute subclass with no members, usable as a field marker.
 */
using UnityEngine;

public class DraggablePoint : PropertyAttribute
{
}
