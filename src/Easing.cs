/*
 * Easing maths for tweens: given a start, an end, elapsed time t and duration d, it returns the
 * eased value on a linear, quadratic ease-in or quadratic ease-out curve. The changeValue,
 * changeVector2 and changeVector3 entry points turn the end into a change c = to - from and pass
 * it, one component at a time, to the formulas at the bottom, which take (t, b = start, c, d).
 */
using System.Linq;
using UnityEngine;

public static class Easing
{
	/*
		t = time
		b = start
		c = change in value
		d = duration
	*/
	public static float changeValue(float from, float to, float t, float d, EaseType type)
	{
		float c = to - from;
	    switch(type)
	    {
	    	case EaseType.Linear:
				return Linear(t, from, c, d);
			case EaseType.EaseInQuad:
			   return EaseInQuad(t, from, c, d);
			case EaseType.EaseOutQuad:
			   return EaseOutQuad(t, from, c, d);
			// Any other EaseType yields 0 rather than from, and the vector versions do the same
			// for each component.
			default:
				return 0f;
	    }
	}

	public static Vector2 changeVector2(Vector2 from, Vector2 to, float t, float d, EaseType type)
	{
		float cX = to.x - from.x;
		float cY = to.y - from.y;
		float resultX, resultY;
		
	    switch(type)
	    {
	    	case EaseType.Linear:
				resultX = Linear(t, from.x, cX, d);
				resultY = Linear(t, from.y, cY, d);
	    	break;
	    	case EaseType.EaseInQuad:
				resultX = EaseInQuad(t, from.x, cX, d);
				resultY = EaseInQuad(t, from.y, cY, d);
			break;
			case EaseType.EaseOutQuad:
				resultX = EaseOutQuad(t, from.x, cX, d);
				resultY = EaseOutQuad(t, from.y, cY, d);
			break;
			default:
		   		resultX = 0f;
		   		resultY = 0f;
		   	break;
	    }

		return new Vector2(resultX, resultY);
	}

	public static Vector3 changeVector3(Vector3 from, Vector3 to, float t, float d, EaseType type)
	{
		float cX = to.x - from.x;
		float cY = to.y - from.y;
		float cZ = to.z - from.z;
		
		float resultX, resultY, resultZ;
		
	    switch(type)
	    {
	    	case EaseType.Linear:
				resultX = Linear(t, from.x, cX, d);
				resultY = Linear(t, from.y, cY, d);
				resultZ = Linear(t, from.z, cZ, d);
	    	break;
	    	case EaseType.EaseInQuad:
				resultX = EaseInQuad(t, from.x, cX, d);
				resultY = EaseInQuad(t, from.y, cY, d);
				resultZ = EaseInQuad(t, from.z, cZ, d);
			break;
			case EaseType.EaseOutQuad:
				resultX = EaseOutQuad(t, from.x, cX, d);
				resultY = EaseOutQuad(t, from.y, cY, d);
				resultZ = EaseOutQuad(t, from.z, cZ, d);
			break;
			default:
		   		resultX = 0f;
		   		resultY = 0f;
		   		resultZ = 0f;
		   	break;
	    }

		return new Vector3(resultX, resultY, resultZ);
	}
	
	public static float Linear(float t,float b , float c, float d) 
	{
		// Example: from 2 to 10 (c = 8), t = 1, d = 2 gives 8*1/2 + 2 = 6. d must be non-zero, and
		// t is not clamped, so t > d overshoots past the end value.
		return c * t / d + b;
	}

	public static float EaseInQuad(float t, float b, float c, float d) 
	{
		// t is first divided by d so it becomes the fraction elapsed. With the same numbers,
		// 8*0.5*0.5 + 2 = 4, which is slower than linear at the start.
		return c * (t /= d) * t + b;
	}

	public static float EaseOutQuad(float t, float b, float c, float d) 
	{
		// With the same numbers, -8*0.5*(0.5-2) + 2 = 8, so three quarters of the change is done
		// halfway through.
		return -c * (t /= d) * (t - 2) + b;
	}
	
}
