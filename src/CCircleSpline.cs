/*
 * Turns knot lists into polylines along circular arcs and appends the sampled points to a
 * caller-supplied list. Two knots give a full circle with the segment between them as its
 * diameter. Three knots give the arc from the first knot through the second to the third. Longer
 * lists are walked in triples that share their end knots. Each builder divides the arc length by
 * dLen to get a segment count, so points sit roughly dLen apart along the curve. DrawCircle clears
 * the result first, but the two builders only append.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class CCircleSpline {
	
	public static void DrawCircle(
		List<Vector2> points, //knots
		float dLen,
		bool clockwise,
		List<Vector2> result
	)
	{
		result.Clear();
		if(points.Count < 2)
		{
			return;
		}
		
		if(points.Count == 2)
		{
			DrawCircleWith2Point(points[0], points[1], dLen, clockwise, result);
		}
		else if(points.Count == 3)
		{
			DrawCircleWith3Point(points[0], points[1], points[2], dLen, result);
		}
		else
		{
			// Triples overlap on their end knots. Five knots give arcs 0-1-2 and 2-3-4, so knot 2
			// ends one arc and starts the next. Four knots give arc 0-1-2, and knot 3 is then
			// appended as a bare point.
			int end = 0;
			for(end=0; end+2<points.Count; end+=2)
			{
				DrawCircleWith3Point(points[end], points[end+1], points[end+2], dLen, result);
			}
			if(end+1<points.Count)
			{
				result.Add(points[end+1]);
			}
		}
	}
	
	public static void DrawCircleWith2Point(
		Vector2 p0, //knots
		Vector2 p1,
		float dLen,
		bool clockwise,
		List<Vector2> result
	)
	{
		Vector2 midPos = (p0 + p1) / 2;
		Vector2 vec = p0 - midPos;
		float radius = (p0 - midPos).magnitude;
		float len = radius * Mathf.PI * 2;
		// Example: knots (0,0) and (20,0) give radius 10 and a circumference of about 62.8, so
		// dLen 20 yields 3 segments of about 2.09 radians each.
		int segCnt = (int)(len / dLen);
		float deltaAngle = (Mathf.PI * 2) / segCnt;
		
		Vector2 result2;
		if(clockwise)
		{
			for(float angle=0; angle<Mathf.PI*2; angle+=deltaAngle)
			{
				result2.x = vec.x * Mathf.Cos(-angle) - vec.y * Mathf.Sin(-angle);
				result2.y = vec.x * Mathf.Sin(-angle) + vec.y * Mathf.Cos(-angle);
				result2 += midPos;
				result.Add(result2);
			}
		}
		else
		{
			for(float angle=0; angle<Mathf.PI*2; angle+=deltaAngle)
			{
				result2.x = vec.x * Mathf.Cos(angle) - vec.y * Mathf.Sin(angle);
				result2.y = vec.x * Mathf.Sin(angle) + vec.y * Mathf.Cos(angle);
				result2 += midPos;
				result.Add(result2);
			}
		}
		result.Add(p0);
	}
	
	public static void DrawCircleWith3Point(
		Vector2 p0, //knots
		Vector2 p1,
		Vector2 p2,
		float dLen,
		List<Vector2> result
	)
	{
		// The centre is where both perpendicular bisectors meet, (p0-p1)·X = c and (p2-p1)·X = f,
		// solved below by Cramer's rule.
		float a = p0.x - p1.x;
        float b = p0.y - p1.y;
        float c = (p0.x * p0.x - p1.x * p1.x + p0.y * p0.y - p1.y * p1.y) * 0.5f;
        float d = p2.x - p1.x;
        float e = p2.y - p1.y;
        float f = (p2.x * p2.x - p1.x * p1.x + p2.y * p2.y - p1.y * p1.y) * 0.5f;
		float denominator = (a * e - d * b);
		
        // Collinear or coincident knots make the determinant zero, and then nothing is appended.
        if (denominator == 0)
        {
            return;
        }
        
        float mainX = (c * e - f * b) / denominator;
        float mainY = (a * f - d * c) / denominator;
		
		
		Vector2 mainPos = new Vector2(mainX, mainY);
		float dis = (p0 - mainPos).magnitude;
		Vector3 p0r = (Vector3)(p0 - mainPos);
		Vector3 p1r = (Vector3)(p1 - mainPos);
		Vector3 p2r = (Vector3)(p2 - mainPos);
		
		float angle = Mathf.Acos(Mathf.Clamp(Vector3.Dot(p0r, p2r)/(p0r.magnitude*p2r.magnitude), -1f, 1f));
		
		Vector3 cross1 = Vector3.Cross(p0r, p1r);
		Vector3 cross2 = Vector3.Cross(p1r, p2r);
		Vector3 cross3 = Vector3.Cross(p0r, p2r);
		// If p0→p1 and p1→p2 turn in different directions around the centre, or p1→p2 and p0→p2
		// do, p1 lies on the far side, so the arc takes the reflex angle.
		if(Mathf.Sign(cross1.z) != Mathf.Sign(cross2.z) || 
			Mathf.Sign(cross2.z) != Mathf.Sign(cross3.z))
		{
			angle = Mathf.PI * 2 - angle;
		}
		
		
		float total_len = dis * angle;
		int segCnt = (int)(total_len / dLen);
		float deltaAngle = angle / segCnt;
		
		
		Vector2 result2;
		bool clockwise = false;
		// A positive cross z means counterclockwise with x right and y up. A half circle follows
		// the p0→p1 turn, a minor arc follows the p0→p2 turn, and a major arc reverses it.
		if(Mathf.Abs(angle - Mathf.PI) < 0.0001f)
		{
			if(cross1.z > 0)
			{
				clockwise = false;
			}
			else
			{
				clockwise = true;
			}
		}
		else if(angle < Mathf.PI)
		{
			if(cross3.z > 0)
			{
				clockwise = false;
			}
			else
			{
				clockwise = true;
			}
		}
		else
		{
			if(cross3.z > 0)
			{
				clockwise = true;
			}
			else
			{
				clockwise = false;
			}
		}
		
		if(clockwise)
		{
			for(float theta=0; theta<angle; theta+=deltaAngle)
			{
				result2.x = p0r.x * Mathf.Cos(-theta) - p0r.y * Mathf.Sin(-theta);
				result2.y = p0r.x * Mathf.Sin(-theta) + p0r.y * Mathf.Cos(-theta);
				result2 += mainPos;
				result.Add(result2);
			}
		}
		else
		{
			for(float theta=0; theta<angle; theta+=deltaAngle)
			{
				result2.x = p0r.x * Mathf.Cos(theta) - p0r.y * Mathf.Sin(theta);
				result2.y = p0r.x * Mathf.Sin(theta) + p0r.y * Mathf.Cos(theta);
				result2 += mainPos;
				result.Add(result2);
			}
		}
		
		result.Add(p2);
	}
}
