using System.Collections.Generic;

namespace TORRILOR.Skinning.Theme
{
    /// <summary>
    /// Names of the assemblies a theme needs loaded.
    /// </summary>
    public class RequiredAssemblyCollection : List<string>
    {
    }
}
