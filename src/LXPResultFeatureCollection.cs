using System;
using Bralatro.Snx.Automation.Exceptions;
using Bralatro.Snx.Automation.Features;
using Bralatro.Snx.Automation.Types;

namespace Bralatro.Snx.Automation
{
    /// <summary>
    /// Holds the LXP results of one result collection.
    /// </summary>
    public class LXPResultFeatureCollection: IDisposable
    {
        /// <summary>
        /// Back-reference to the result collection this belongs to.
        /// </summary>
        private ResultFeatureCollection m_ResultCollection;

        /// <summary>
        /// Native handle. Dispose(bool) below leaves it untouched.
        /// </summary>
        internal unsafe CLXPResultFeatureCollectionItf* m_pNativeInstance;

        internal unsafe LXPResultFeatureCollection(ResultFeatureCollection resultCollection, CLXPResultFeatureCollectionItf* pNativeInstance)
        {
            m_ResultCollection = resultCollection;
            m_pNativeInstance = pNativeInstance;
        }

        /// <summary>
        /// Protected disposing and finalisation method
        /// </summary>
        /// <param name="disposing"> If true, this method has been called  by user. If false, this method has been called by Finalize</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
        }

        /// <summary>
        /// Destroy this object
        /// </summary>
        public void Dispose()
        {
            // Dispose(bool) is empty, so disposal only suppresses finalization.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
