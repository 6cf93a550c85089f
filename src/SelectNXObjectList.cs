using System;
using Bralatro.Snx.Automation.Exceptions;
using Bralatro.Snx.Automation.Features;
using Bralatro.Snx.Automation.Types;

namespace Bralatro.Snx.Automation
{
    public partial class SelectNXObjectList: IDisposable
    {
        internal unsafe CSelectNXObjectListItf* m_pNativeType;

        /// <summary>
        /// Wraps the given native list pointer without checking it, so a null pointer is stored as
        /// is. This object then owns its release.
        /// </summary>
        internal unsafe SelectNXObjectList(CSelectNXObjectListItf* pNativeType)
        {
            m_pNativeType = pNativeType;
        }

        /// <summary>
        /// Protected disposing and finalisation method
        /// </summary>
        /// <param name="disposing"> If true, this method has been called  by user. If false, this method has been called by Finalize</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // Explicit disposal destroys the native list; the finalizer path calls FinalizeNative.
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
            // Keeps the finalizer from releasing the list again.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer, reached when this object is dropped without Dispose
        /// </summary>
        ~SelectNXObjectList()
        {
            Dispose(false);
        }

        /// <summary>
        /// Release the native list through the native core, once
        /// </summary>
        private unsafe void DestroyNative()
        {
            NativeCore.Release(m_pNativeType);
            m_pNativeType = null;
        }

        /// <summary>
        /// Finalizer path: releases the native list as DestroyNative does
        /// </summary>
        private void FinalizeNative()
        {
            DestroyNative();
        }
    }
}
