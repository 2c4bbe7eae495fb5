namespace CodeStage.AdvancedFPSCounter
{
	/// <summary>
	/// Possible operation modes of FPS Counter.
	/// </summary>
	public enum OperationMode : byte
	{
		/// <summary>
		/// FPS Counter is disabled totally.
		/// </summary>
		Disabled,
		
		/// <summary>
		/// Values count from zero in declaration order, so adding a member here shifts the stored
		/// byte for Normal.
		/// </summary>
		Background,
		
		/// <summary>
		/// FPS Counter is enabled in any build.
		/// </summary>
		Normal
	}
	
	/// <summary>
	/// Available FPS statuses.
	/// </summary>
	public enum FPSLevel : byte
	{
		/// <summary>
		/// Everything is fine.
		/// </summary>
		Normal,

		/// <summary>
		/// FPS is low.
		/// </summary>
		Warning,

		/// <summary>
		/// FPS is critical.
		/// </summary>
		Critical
	}
}
