// Stand-in for the maker's shared assembly MileVia.Shared.GeneralUtilities: only the members that
// the library, its example and its tests call.
using System.Reflection;
using System.Runtime.CompilerServices;

namespace MileVia.Shared.GeneralUtilities
{
    public class ReflectionUtilities
    {
        /// <summary>
        /// The calling assembly's name and version, e.g. "MileVia.iLinkPro.BaseDCC 1.0.0.0".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string getAboutInfo()
        {
            AssemblyName name = Assembly.GetCallingAssembly().GetName();
            return name.Name + " " + name.Version;
        }
    }
}
