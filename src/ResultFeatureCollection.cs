using System;
using Bralatro.Snx.Automation.Exceptions;
using Bralatro.Snx.Automation.Features;
using Bralatro.Snx.Automation.Types;

namespace Bralatro.Snx.Automation
{
    public partial class ResultFeatureCollection : IDisposable
    {
        /// <summary>
        /// The simulation these results belong to.
        /// </summary>
        private SimulationFeature m_OwningSimulation;

        /// <summary>
        /// LXP results held by this collection, exposed through LXPResults.
        /// </summary>
        private LXPResultFeatureCollection m_LXPResults;

        internal unsafe CResultFeatureCollectionItf* m_pNativeInstance;

        /// <summary>
        /// Builds the LXP results over the native results' LXP collection, which the native
        /// results own.
        /// </summary>
        internal unsafe ResultFeatureCollection(SimulationFeature owningSimulation, CResultFeatureCollectionItf* pNativeInstance)
        {
            m_OwningSimulation = owningSimulation;
            m_pNativeInstance = pNativeInstance;
            m_LXPResults = new LXPResultFeatureCollection(this, pNativeInstance->GetLXPResults());
        }

        /// <summary>
        /// Get the collection of LXP results defined in Speos NX
        /// </summary>
        /// <returns>LXPResultFeatureCollection object that represents the collection</returns>
        public LXPResultFeatureCollection LXPResults
        {
            // Returns the stored LXP collection as is. Nothing is created on access.
            get
            {
                return m_LXPResults;
            }
        }

        /// <summary>
        /// Protected disposing and finalisation method
        /// </summary>
        /// <param name="disposing"> If true, this method has been called  by user. If false, this method has been called by Finalize</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Explicit disposal destroys the native collection; the finalizer path calls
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
            // Keeps the finalizer from releasing the native collection a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer, reached when this object is dropped without Dispose
        /// </summary>
        ~ResultFeatureCollection()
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
