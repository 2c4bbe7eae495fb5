/*
 * Static settings shared across scripts; NUM_MODELS sizes ModelController's texture array.
 */
using UnityEngine;

public static class Params {

	public static int NUM_MODELS = 8;
	
	public static float[] AIRCRAFT_SPEED_LV = new float[]{15, 20, 25, 30};
	
	public static void increase(int value)
	{
	}

}
