using System;
using Bralatro.Snx.Automation.Exceptions;
using Bralatro.Snx.Automation.Features;
using Bralatro.Snx.Automation.Types;

namespace Bralatro.Snx.Automation
{
    /// <summary>
    /// This class represents a SpeosNX session
    /// </summary>
    public partial class Session: IDisposable
    {
        /// <summary>
        /// The one shared instance. It is created on the first GetSession call and kept for the
        /// rest of the process.
        /// </summary>
        private static Session m_session;
        private FeatureCollection m_FeatureCollection;

        /// <summary>
        /// Native session handle. It is released by DestroyNative on explicit disposal, or by
        /// FinalizeNative on the finalizer path.
        /// </summary>
        internal unsafe CSessionItf* m_pNativeSession;

        /// <summary>
        /// Takes the native session from the native core and builds its feature collection
        /// </summary>
        private unsafe Session()
        {
            m_pNativeSession = NativeCore.CreateSession();
            m_FeatureCollection = new FeatureCollection(this, m_pNativeSession->GetFeatures());
        }

        /// <summary>
        ///  This function get a instance of SpeosNX session
        /// </summary>
        /// <returns> A Session instance</returns>
        public static Session GetSession()
        {
            // Lazy creation: the first call builds the session and every later call returns that
            // same object.
            if (m_session == null)
            {
                m_session = new Session();
            }
            return m_session;
        }

        /// <summary>
        /// Get collection interface of  all features of SpeosNX
        /// </summary>
        /// <returns>A FeatureCollection object that represents the collection interface od all features of SpeosNX</returns>
        public FeatureCollection Features
        {
            // Returns the stored collection as is. Access never creates it, so every call yields
            // the same object.
            get
            {
                return m_FeatureCollection;
            }
        }

        /// <summary>
        /// Protected disposing and finalisation method
        /// </summary>
        /// <param name="disposing"> If true, this method has been called  by user. If false, this method has been called by Finalize</param>
        [System.Runtime.ExceptionServices.HandleProcessCorruptedStateExceptions]
        protected virtual void Dispose(bool disposing)
        {
            // The true branch runs only from Dispose(). The false branch is the finalizer path,
            // which uses FinalizeNative instead.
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
            // Native cleanup has already run, so the finalizer is suppressed to keep it from
            // releasing the handle a second time.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Finalizer, reached when this object is dropped without Dispose
        /// </summary>
        ~Session()
        {
            Dispose(false);
        }

        /// <summary>
        /// Release the native session through the native core, once
        /// </summary>
        private unsafe void DestroyNative()
        {
            NativeCore.Release(m_pNativeSession);
            m_pNativeSession = null;
        }

        /// <summary>
        /// Finalizer path: releases the native session as DestroyNative does
        /// </summary>
        private void FinalizeNative()
        {
            DestroyNative();
        }
    }
}
