namespace CodeStage.AdvancedFPSCounter.Labels
{
	/// <summary>
	/// Available anchors for FPS labels.
	/// </summary>
	public enum LabelAnchor : byte
	{
		/// <summary>
		/// Upper-left part of the screen.
		/// </summary>
		UpperLeft,
		
		/// <summary>
		/// Upper-right part of the screen.
		/// </summary>
		UpperRight,

		/// <summary>
		/// Lower-left part of the screen.
		/// </summary>
		LowerLeft,

		/// <summary>
		/// Lower-right part of the screen.
		/// </summary>
		LowerRight,
		
		/// <summary>
		/// Upper-center part of the screen.
		/// </summary>
		UpperCenter,
		
		/// <summary>
		/// Lower-center part of the screen.
		/// </summary>
		LowerCenter
	}
}
