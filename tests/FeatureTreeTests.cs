/*
 * Checks the wrapper tree against the native core. GetSession gives one shared session whose
 * feature collection is cached and whose three sub-collections are distinct and live. FindFeature
 * wraps each simulation that the open part names, with live results, and gives null for any other
 * name.
 */
using Bralatro.Snx.Automation.Features;
using NXOpen;
using Xunit;

namespace Bralatro.Snx.Automation.Tests
{
    public unsafe class FeatureTreeTests
    {
        [Fact]
        public void GetSessionGivesOneSessionWithItsThreeCollections()
        {
            Session session = Session.GetSession();
            Assert.Same(session, Session.GetSession());
            FeatureCollection features = session.Features;
            Assert.NotNull(features);
            Assert.Same(features, session.Features);
            Assert.Distinct(new object[] { features.OpticalProperties, features.Simulations, features.Sensors });
            Assert.True(NativeCore.IsLive(features.OpticalProperties.m_pNativeInstance));
            Assert.True(NativeCore.IsLive(features.Simulations.m_pNativeInstance));
            Assert.True(NativeCore.IsLive(features.Sensors.m_pNativeInstance));
        }

        [Fact]
        public void FindFeatureGivesEachSimulationOfThePartWithItsResults()
        {
            // OpenPart is static and shared with the other tests; HashSet.Add ignores a name
            // already present, so adding a name again is harmless.
            OpenPart.AddSimulation("Headlamp direct");
            OpenPart.AddSimulation("Headlamp inverse");
            SimulationFeatureCollection simulations = Session.GetSession().Features.Simulations;

            SimulationFeature direct = simulations.FindFeature("Headlamp direct");
            SimulationFeature inverse = simulations.FindFeature("Headlamp inverse");

            Assert.NotSame(direct, inverse);
            foreach (SimulationFeature simulation in new[] { direct, inverse })
            {
                Assert.True(NativeCore.IsLive(simulation.m_pNativeFeature));
                // The SimulationFeature constructor builds its results, so they are live as soon
                // as the feature is found.
                Assert.True(NativeCore.IsLive(simulation.Results.m_pNativeInstance));
                Assert.True(NativeCore.IsLive(simulation.Results.LXPResults.m_pNativeInstance));
            }
            // This name was never added, so HasSimulation is false and the native lookup gives
            // null.
            Assert.Null(simulations.FindFeature("Taillamp"));
        }
    }
}
