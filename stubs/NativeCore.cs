// Stand-in for the native core that the host loads: a native heap of real unmanaged allocations,
// and the native objects behind the wrappers' pointers.
using System;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Bralatro.Snx.Automation.Features
{
    /// <summary>
    /// Records every native object it hands out. Releasing one frees it and the objects it owns;
    /// releasing a pointer it does not hold throws. Finalizers release on their own thread, so all
    /// of it is locked.
    /// </summary>
    public static unsafe class NativeCore
    {
        private static readonly Dictionary<nint, List<nint>> s_Live = new Dictionary<nint, List<nint>>();

        /// <summary>
        /// Allocates a native object; when an owner is given, releasing the owner frees it too.
        /// </summary>
        public static T* Alloc<T>(void* pOwner = null) where T : unmanaged
        {
            void* p = NativeMemory.AllocZeroed((nuint)sizeof(T));
            lock (s_Live)
            {
                s_Live.Add((nint)p, new List<nint>());
                if (pOwner != null)
                {
                    s_Live[(nint)pOwner].Add((nint)p);
                }
            }
            return (T*)p;
        }

        /// <summary>
        /// Frees a native object and those it owns. Null is ignored, as free(NULL) is.
        /// </summary>
        public static void Release(void* p)
        {
            if (p == null)
            {
                return;
            }
            lock (s_Live)
            {
                if (!s_Live.Remove((nint)p, out List<nint> owned))
                {
                    throw new InvalidOperationException($"0x{(nint)p:x} is not a live native object");
                }
                foreach (nint child in owned)
                {
                    Release((void*)child);
                }
            }
            NativeMemory.Free(p);
        }

        public static bool IsLive(void* p)
        {
            lock (s_Live)
            {
                return s_Live.ContainsKey((nint)p);
            }
        }

        /// <summary>
        /// The session that the host hands the wrappers; it owns its feature collection.
        /// </summary>
        public static CSessionItf* CreateSession()
        {
            CSessionItf* p = Alloc<CSessionItf>();
            p->m_pFeatures = Alloc<CFeatureCollectionItf>(p);
            return p;
        }
    }

    public unsafe struct CSessionItf
    {
        internal CFeatureCollectionItf* m_pFeatures;

        public CFeatureCollectionItf* GetFeatures() => m_pFeatures;
    }

    /// <summary>
    /// Hands out a new native sub-collection on each call; the caller owns and releases it.
    /// </summary>
    public unsafe struct CFeatureCollectionItf
    {
        public COpticalPropertiesFeatureCollectionItf* GetOpticalProperties() => NativeCore.Alloc<COpticalPropertiesFeatureCollectionItf>();

        public CSimulationFeatureCollectionItf* GetSimulations() => NativeCore.Alloc<CSimulationFeatureCollectionItf>();

        public CSensorFeatureCollectionItf* GetSensors() => NativeCore.Alloc<CSensorFeatureCollectionItf>();
    }

    public struct COpticalPropertiesFeatureCollectionItf
    {
    }

    public unsafe struct CSimulationFeatureCollectionItf
    {
        /// <summary>
        /// A new native feature for the open part's simulation of that name, or null where it has none.
        /// </summary>
        public CFeatureItf* FindFeature(string name) => NXOpen.OpenPart.HasSimulation(name) ? NativeCore.Alloc<CFeatureItf>() : null;
    }

    public struct CSensorFeatureCollectionItf
    {
    }

    public unsafe struct CFeatureItf
    {
        /// <summary>
        /// New native results, owned by the caller, which own their LXP collection.
        /// </summary>
        public CResultFeatureCollectionItf* GetResults()
        {
            CResultFeatureCollectionItf* p = NativeCore.Alloc<CResultFeatureCollectionItf>();
            p->m_pLXPResults = NativeCore.Alloc<CLXPResultFeatureCollectionItf>(p);
            return p;
        }
    }

    public unsafe struct CResultFeatureCollectionItf
    {
        internal CLXPResultFeatureCollectionItf* m_pLXPResults;

        public CLXPResultFeatureCollectionItf* GetLXPResults() => m_pLXPResults;
    }

    public struct CLXPResultFeatureCollectionItf
    {
    }

    public struct CFeatureBuilderItf
    {
    }
}

namespace Bralatro.Snx.Automation.Types
{
    public struct CSelectNXObjectListItf
    {
    }
}

namespace Bralatro.Snx.Automation.Data
{
    public struct CSurfaceOpticalPropertiesItf
    {
    }

    public struct CVolumeOpticalPropertiesItf
    {
    }
}
