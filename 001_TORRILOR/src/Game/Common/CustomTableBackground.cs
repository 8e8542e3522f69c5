using System;

namespace TORRILOR.Game.Common
{
	/// <summary>
	/// Represents a custom table background design.
	/// </summary>
	[Serializable]
	public class CustomTableBackground : TableBackground
	{
	}

	/// <summary>
	/// Represents the add custom table background since it doesnt have a valid id yet, its a special one.
	/// </summary>
	[Serializable]
	public class AddCustomTableBackground : CustomTableBackground
	{
	}
}
