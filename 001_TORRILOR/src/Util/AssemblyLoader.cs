using System;
using System.IO;
using System.Reflection;

namespace TORRILOR.Util
{
    public static class AssemblyLoader
    {
        /// <summary>
        /// Loads a .NET assembly as a C# module or Skin plugin.  
        /// </summary>
        /// <param name="path">Path to .NET assembly, if only a name is given the location will default to our standard module folders, or the AssemblyDirectory.</param>
        /// <param name="throwExceptions">Should this method throw exceptions if it failes to load the requested assembly?</param>
        /// <param name="useStandardPublicKeyToken">Internal only.</param>
        /// <returns>True if the module/skin was loaded successfully</returns>
        public static bool Load(string path, bool throwExceptions, bool useStandardPublicKeyToken)
        {
            DebugUtil.AssertNotNullOrEmpty(path);
            string assemblyName = string.Empty;

            try
            {
                // A name without a ".dll" or ".exe" extension gains ".dll"; otherwise it is used as
                // given.
                string extension = Path.GetExtension(path);
                if (!string.Equals(extension, ".dll", StringComparison.OrdinalIgnoreCase) && !string.Equals(extension, ".exe", StringComparison.OrdinalIgnoreCase))
                {
                    path += ".dll";
                }

                // Taken before rooting so the assembly identity is only the file name, never its
                // folder.
                assemblyName = Path.GetFileNameWithoutExtension(path);

                if (!Path.IsPathRooted(path))
                {
                    path = Path.Combine(FileFolderUtil.AssemblyDirectory, path);
                }

                AssemblyName yourAssembly;

                if (useStandardPublicKeyToken)
                {
                    // Pins the identity to a fixed public key token, so the load fails unless the
                    // file is signed with that key.
                    yourAssembly = new AssemblyName(string.Format("{0},PublicKeyToken=656d2e1911c20c52", assemblyName));
                }
                else
                {
                    yourAssembly = new AssemblyName(string.Format("{0}", assemblyName));
                }

                // The simple name and token define identity while CodeBase tells the loader where
                // to find the file.
                yourAssembly.CodeBase = "file://" + path;

                Log.Info("Loading extension dll, " + yourAssembly.ToString(), null);

                Assembly assembly = AppDomain.CurrentDomain.Load(yourAssembly);
                // Looks up "<name>.ClassLibraryInitialization" case-insensitively; an assembly
                // without that type loads without initialization.
                Type classLibraryInitialization = assembly.GetType(assemblyName + ".ClassLibraryInitialization", false, true);
                if (classLibraryInitialization != null)
                {
                    // The target argument is the Type itself, which works for a static Initialize
                    // with no parameters.
                    classLibraryInitialization.InvokeMember("Initialize", BindingFlags.InvokeMethod, null, classLibraryInitialization, new object[] { });
                }

                Log.Info("Skin loaded: " + assemblyName, null);
                return true;
            }
            catch (Exception ex)
            {
                Log.Error(ex, "Error loading skin " + assemblyName, null);

                if (throwExceptions)
                {
                    throw;
                }

                return false;
            }
        }
    }
}
