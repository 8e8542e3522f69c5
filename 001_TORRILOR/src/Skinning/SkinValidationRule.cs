namespace TORRILOR.Skinning
{
    /// <summary>
    /// Skin validation rules a helpful in testing skins to validate that all assets, part substitution properties, licensons, etc. are defined.
    /// </summary>
	public class SkinValidationRule
	{
        /// <summary>
        /// Name of a skin property that Validate requires to be present.
        /// </summary>
        public string PropertyName { get; set; }
	}
}
