using UnityEngine;

public static class FramerateTarget
{
	
	/// <summary>
	/// Always true, and the setter does nothing.
	/// </summary>
	public static bool GetIsHighFps ()
	{
		return true;
	}
	
	public static void SetIsHighFps (bool isHigh)
	{
	}
	
	/// <summary>
	/// Always false here.
	/// </summary>
	public static bool GetHighFpsAvailable ()
	{
		return false;
	}

	///<summary>
	///Call this in every scene entry point
	///</summary>
	public static void ApplyTarget()
	{
	}
}
