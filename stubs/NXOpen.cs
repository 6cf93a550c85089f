// Stand-in for the host's NXOpen API, which the CAD host supplies at run time. FeatureBase.cs
// names NXOpen and NXOpen.Utilities; the native core's simulation lookup reads the open part.
using System.Collections.Generic;

namespace NXOpen
{
    /// <summary>
    /// The part open in the host. The host's side adds the names of its simulations.
    /// </summary>
    public static class OpenPart
    {
        private static readonly HashSet<string> s_Simulations = new HashSet<string>();

        public static void AddSimulation(string name)
        {
            lock (s_Simulations)
            {
                s_Simulations.Add(name);
            }
        }

        internal static bool HasSimulation(string name)
        {
            lock (s_Simulations)
            {
                return s_Simulations.Contains(name);
            }
        }
    }
}

namespace NXOpen.Utilities
{
    /// <summary>
    /// Only makes the namespace that FeatureBase.cs names exist; nothing uses it.
    /// </summary>
    public static class Placeholder
    {
    }
}
