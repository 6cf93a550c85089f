using System;
using Bralatro.Snx.Automation.Exceptions;
using Bralatro.Snx.Automation.Features;
using Bralatro.Snx.Automation.Data;

namespace Bralatro.Snx.Automation
{
    /// <summary>
    /// This class represents a volume optical properties data Coating type
    /// </summary>
    public partial class VolumeOpticalProperties: IDisposable
    {
        /// <summary>
        /// Stays null until the constructor stores the native pointer.
        /// </summary>
        internal unsafe CVolumeOpticalPropertiesItf* m_pNativeData = null;

        /// <summary>
        /// Wraps the given pointer unchecked, so null is kept as is. This object owns the native
        /// data from here on.
        /// </summary>
        internal unsafe VolumeOpticalProperties(CVolumeOpticalPropertiesItf* pNativeData)
        {
            m_pNativeData = pNativeData;
        }

        /// <summary>
        /// Protected disposing and finalisation method
        /// </summary>
        /// <param name="disposing"> If true, this method has been called  by user. If false, this method has been called by Finalize</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Explicit disposal destroys the native data; the finalizer path calls FinalizeNative.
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
            // Keeps the finalizer from releasing the data again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer, reached when this object is dropped without Dispose
        /// </summary>
        ~VolumeOpticalProperties()
        {
            Dispose(false);
        }

        /// <summary>
        /// Release the native data through the native core, once
        /// </summary>
        private unsafe void DestroyNative()
        {
            NativeCore.Release(m_pNativeData);
            m_pNativeData = null;
        }

        /// <summary>
        /// Finalizer path: releases the native data as DestroyNative does
        /// </summary>
        private void FinalizeNative()
        {
            DestroyNative();
        }
    }
}
