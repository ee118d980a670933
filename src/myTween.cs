/*
 * Static easing helpers that map a progress value, meant to run from 0 to 1, onto a path from
 * start to end. Each one scales the delta end minus start by a curve, so value 0 gives start and
 * value 1 gives end; easePulse instead oscillates around start and returns to it.
 */
using UnityEngine;


public static class myTween {
	
	
	//////////////////////////////////////////////
	//				F U N C T I O N S			//
	//////////////////////////////////////////////
	
	
	public static Vector3 easeSpring(Vector3 start, Vector3 end, float value) {
		// Clamped, so progress outside 0..1 holds at the ends; at 0.5 the curve gives about 1.049,
		// a 5% overshoot past end before settling.
		value = Mathf.Clamp01(value);
		value = (Mathf.Sin(value * Mathf.PI * (0.4f + 1.5f * value * value * value)) * Mathf.Pow(1f - value, 2f) + value) * (1f + (1f * (1f - value)));
		return start + (end - start) * value;
	}
	
	public static float easeSpring(float start, float end, float value) {
		value = Mathf.Clamp01(value);
		value = (Mathf.Sin(value * Mathf.PI * (0.4f + 1.5f * value * value * value)) * Mathf.Pow(1f - value, 2)
					+ value) * (1f + (1f * (1f - value)));
		return start + (end - start) * value;
	}
	
	public static Vector3 easeOutQuad(Vector3 start, Vector3 end, float value) {
		end -= start;
		return -end * value * (value - 2) + start;
	}
	
	public static Vector3 easePulse(Vector3 start, float magnitude, float value) {
		// Two full sine periods whose amplitude falls linearly to zero, scaled by start itself;
		// with magnitude 0.2 and value 0.125 the result is start*1.175.
		return (start + magnitude * start * Mathf.Sin(value * 4 * Mathf.PI) * (1f - value));
	}
	
	public static Vector3 easeInBack(Vector3 start, Vector3 end, float value) {
		// This s makes the curve dip below start first, to about -0.1 of the delta near value
		// 0.42, before rising to end.
		var s = 1.70158f;
		end -= start;
		return end * (value) * value * ((s + 1f) * value - s) + start;
	}
	
	public static float easeInBack(float start, float end, float value) {
		var s = 1.70158f;
		end -= start;
		return end * (value) * value * ((s + 1) * value - s) + start;
	}
	
	public static Vector3 easeOutBack(Vector3 start, Vector3 end, float value) {
		var s = 1.70158f;
		end -= start;
		// Shifting value by one mirrors easeInBack, so the overshoot happens past end instead of
		// before start.
		value = (value - 1);
		return end * ((value) * value * ((s + 1) * value + s) + 1) + start;
	}
	
	public static float easeOutBack(float start, float end, float value) {
		var s = 1.70158f;
		end -= start;
		value = (value - 1);
		return end * ((value) * value * ((s + 1) * value + s) + 1) + start;
	}
	
	public static Vector3 easeOutBounce(Vector3 start, Vector3 end, float value) {
		// The bounce segments assume value is already in 0..1.
		end -= start;
		// Four parabolic segments split at 1/2.75, 2/2.75 and 2.5/2.75; value 0.5 falls in the
		// second and gives 0.7656 of the delta.
		if (value < (1 / 2.75f)) {
			return end * (7.5625f * value * value) + start;
		} else if (value < (2 / 2.75f)) {
			value -= (1.5f / 2.75f);
			return end * (7.5625f * (value) * value + .75f) + start;
		} else if (value < (2.5 / 2.75)) {
			value -= (2.25f / 2.75f);
			return end * (7.5625f * (value) * value + .9375f) + start;
		} else {
			value -= (2.625f / 2.75f);
			return end * (7.5625f * (value) * value + .984375f) + start;
		}
	}
	
	public static Vector3 easeInSine(Vector3 start, Vector3 end, float value) {
		end -= start;
		return -end * Mathf.Cos(value * (Mathf.PI / 2)) + end + start;
	}
	
	public static Vector3 easeOutSine(Vector3 start, Vector3 end, float value) {
		end -= start;
		return end * Mathf.Sin(value * (Mathf.PI / 2)) + start;
	}	
}
