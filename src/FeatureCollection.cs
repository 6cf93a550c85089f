using System;
using Bralatro.Snx.Automation.Exceptions;
using Bralatro.Snx.Automation.Features;
using Bralatro.Snx.Automation.Types;

namespace Bralatro.Snx.Automation
{
    /// <summary>
    /// Groups a session's optical property, simulation and sensor collections under one object.
    /// </summary>
    public class FeatureCollection : IDisposable
    {
        /// <summary>
        /// Back-reference to the session this collection belongs to.
        /// </summary>
        private Session m_Session;
        private OpticalPropertiesFeatureCollection m_OpticalProperties;
        private SimulationFeatureCollection m_Simulations;
        private SensorFeatureCollection m_Sensors;

        /// <summary>
        /// Native handle for this collection. Dispose(bool) below does not touch it.
        /// </summary>
        internal unsafe CFeatureCollectionItf* m_pNativeInstance;

        /// <summary>
        /// Builds the three sub-collections, each over its own native object from the native
        /// collection, which that sub-collection then owns.
        /// </summary>
        internal unsafe FeatureCollection(Session session, CFeatureCollectionItf* pNativeInstance)
        {
            m_Session = session;
            m_pNativeInstance = pNativeInstance;
            m_OpticalProperties = new OpticalPropertiesFeatureCollection(this, pNativeInstance->GetOpticalProperties());
            m_Simulations = new SimulationFeatureCollection(this, pNativeInstance->GetSimulations());
            m_Sensors = new SensorFeatureCollection(this, pNativeInstance->GetSensors());
        }

        /// <summary>
        /// Get the collection of optical properties defined in Speos NX
        /// </summary>
        /// <returns>OpticalPropertiesFeatureCollection object that represents the collection</returns>
        public OpticalPropertiesFeatureCollection OpticalProperties
        {
            // The sub-collection getters return their stored fields directly. Nothing is built on
            // access, so repeated calls give the same instance.
            get
            {
                return m_OpticalProperties;
            }
        }

        /// <summary>
        /// Get the collection of simulations defined in Speos NX
        /// </summary>
        /// <returns>SimulationFeatureCollection object that represents the collection</returns>
        public SimulationFeatureCollection Simulations
        {
            get
            {
                return m_Simulations;
            }
        }

        /// <summary>
        /// Get the collection of sensors defined in Speos NX
        /// </summary>
        /// <returns>SensorFeatureCollection object that represents the collection</returns>
        public SensorFeatureCollection Sensors
        {
            get
            {
                return m_Sensors;
            }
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
            // Dispose(bool) is empty here, so this call and the finalizer suppression are all that
            // disposal does.
            Dispose(true);
            GC.SuppressFinalize(this);
        }
    }
}
