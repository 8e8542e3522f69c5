namespace TORRILOR
{
	/// <summary> Represents the graphics quality level, the application should set it up based on the hardware info </summary>
	public enum GraphicsQuality
	{ 
		/// <summary> Unknown qualityis the defaults assigned to a new app. Indicates we need to auto-detect it </summary>
		Unknown, 
		/// <summary> Represents the lowest level of graphics quality, used in older HW systems or in QA or DEV boxes. </summary>
		Low, 
		/// <summary> Represents the medium level of graphics quality </summary>
		Medium, 
		/// <summary> Represents the High level of graphics quality, or optimum level recommend for a system. </summary>
		High,
		/// <summary> A quality chosen automatically above High: medium-sized assets, every image at full resolution. </summary>
		Auto1,
		/// <summary> The highest quality: every option honoured. </summary>
		Ultimate,
		/// <summary> The fallback for systems whose rendering fails; below every other quality. </summary>
		CompatibilityMode = -1
	};
}
