using System;
using Bralatro.Snx.Automation.Exceptions;
using Bralatro.Snx.Automation.Features;
using Bralatro.Snx.Automation.Types;

namespace Bralatro.Snx.Automation
{
    public partial class SimulationFeatureCollection : IDisposable
    {
        /// <summary>
        /// Back-reference to the owning feature collection.
        /// </summary>
        private FeatureCollection m_FeatureCollection;

        /// <summary>
        /// Native handle, freed by DestroyNative or FinalizeNative depending on how disposal was
        /// reached.
        /// </summary>
        internal unsafe CSimulationFeatureCollectionItf* m_pNativeInstance;

        internal unsafe SimulationFeatureCollection(FeatureCollection featureCollection, CSimulationFeatureCollectionItf* pNativeInstance)
        {
            m_FeatureCollection = featureCollection;
            m_pNativeInstance = pNativeInstance;
        }

        /// <summary>
        /// Find the simulation of the given name in the open part
        /// </summary>
        /// <param name="name">Name of the simulation</param>
        /// <returns>SimulationFeature object, or null where the part has no simulation of that name</returns>
        public unsafe SimulationFeature FindFeature(string name)
        {
            CFeatureItf* pNativeFeature = m_pNativeInstance->FindFeature(name);
            return pNativeFeature == null ? null : new SimulationFeature(pNativeFeature);
        }

        /// <summary>
        /// Protected disposing and finalisation method
        /// </summary>
        /// <param name="disposing"> If true, this method has been called  by user. If false, this method has been called by Finalize</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Explicit disposal destroys the native object; the finalizer path calls
            // FinalizeNative.
            if (disposing)
            {
                DestroyNative();
            }
            else
            {
                FinalizeNative();
            }
        }

        /// <summary>
        /// Destroy this object
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            // Keeps the finalizer from releasing the handle again after DestroyNative.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer, reached when this object is dropped without Dispose
        /// </summary>
        ~SimulationFeatureCollection()
        {
            Dispose(false);
        }

        /// <summary>
        /// Release the native collection through the native core, once
        /// </summary>
        private unsafe void DestroyNative()
        {
            NativeCore.Release(m_pNativeInstance);
            m_pNativeInstance = null;
        }

        /// <summary>
        /// Finalizer path: releases the native collection as DestroyNative does
        /// </summary>
        private void FinalizeNative()
        {
            DestroyNative();
        }

    }
}
