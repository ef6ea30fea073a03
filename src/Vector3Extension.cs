/*
 * Extension methods that give the unit direction between two points and reduce it to integer signs
 * or to direction labels.
 */
using UnityEngine;

public enum RelativeDirections
{
    Up, Down,
    Left, Rigth
}

public static class Vector3Extensions
{
    public static Vector3 Direction(this Vector3 a, Vector3 b)
    {
        return (b - a).normalized;
    }

    public static Vector3Int RelativeDirectionInt(this Vector3 a, Vector3 b)
    {
        Vector3Int direction = Vector3Int.RoundToInt(a.Direction(b));

        // A zero axis becomes 1: from (0,0,0) to (0,2,0), the direction (0,1,0) returns (1,1,0).
        direction.x = direction.x == 0 ? 1 : direction.x;
        direction.y = direction.y == 0 ? 1 : direction.y;

        return direction;
    }

    public static Duple<RelativeDirections> RelativeDirection(this Vector3 a, Vector3 b)
    {
        // A zero x counts as Left, and a zero y counts as Down.
        RelativeDirections xDirection = a.Direction(b).x > 0 ? RelativeDirections.Rigth : RelativeDirections.Left;
        RelativeDirections yDirection =  a.Direction(b).y > 0 ? RelativeDirections.Up : RelativeDirections.Down;

        return new Duple<RelativeDirections>(xDirection, yDirection);
    }
}
