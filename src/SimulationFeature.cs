using System;
using Bralatro.Snx.Automation.Features;

namespace Bralatro.Snx.Automation
{
    /// <summary>
    /// This class represents a simulation feature
    /// </summary>
    public class SimulationFeature : FeatureBase
    {
        /// <summary>
        /// Results of this simulation, over the native feature's results, which they own.
        /// </summary>
        private ResultFeatureCollection m_Results;

        internal unsafe SimulationFeature(CFeatureItf* pNativeFeature) : base(pNativeFeature)
        {
            m_Results = new ResultFeatureCollection(this, pNativeFeature->GetResults());
        }

        /// <summary>
        /// Get the collection of results of this simulation
        /// </summary>
        /// <returns>ResultFeatureCollection object that represents the collection</returns>
        public ResultFeatureCollection Results
        {
            get
            {
                return m_Results;
            }
        }
    }
}
