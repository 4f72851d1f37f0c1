/*
 * Static 2D vector helpers: placing a point at an angle about another point, a unit vector from a
 * radian angle, and an angle in degrees that runs to 360.
 */
using UnityEngine;

[System.Serializable]
public class Helper
{

    public Helper()
	{
	}
	
	public static Vector2 RotateAroundPoint(Vector2 point, Vector2 refPoint, float angle)
	{
		Vector2 diff = (point - refPoint).normalized;
		float currAngle = Mathf.Atan2(diff.x, diff.y);
		float realAngle = (((currAngle * Mathf.Rad2Deg) + angle) - 90) * Mathf.Deg2Rad;
		return refPoint + (AngleVector(realAngle) * Vector2.Distance(point, refPoint));
	}
	
	public static Vector2 AngleVector(float angle)
	{
		return new Vector2(Mathf.Cos(angle), Mathf.Sin(angle));
	}
	
	public static float AngleBetween(Vector2 fromVector2, Vector2 toVector2)
	{
		float angle = Vector2.Angle(fromVector2, toVector2);
		// When the cross product's z is positive, 90 becomes 270, so results span 0 to 360.
		if (!(Vector3.Cross(fromVector2, toVector2).z <= 0))
		{
			angle = 360 - angle;
		}
		return angle;
	}
}
