// The host's side first: the open part holds two simulations. Then a user's script.
using System;
using Bralatro.Snx.Automation;
using Bralatro.Snx.Automation.Features;
using NXOpen;

// Names the open part's simulations. The native FindFeature allocates a feature only for a name in
// this set and gives null for any other.
OpenPart.AddSimulation("Headlamp direct");
OpenPart.AddSimulation("Headlamp inverse");

// The pointer types and NativeCore.IsLive(void*) need an unsafe context.
unsafe
{
    Session session = Session.GetSession();
    Console.WriteLine($"GetSession() twice gives the same session: {session == Session.GetSession()}; native session live: {NativeCore.IsLive(session.m_pNativeSession)}");
    FeatureCollection features = session.Features;
    Console.WriteLine($"Features: {features}; native live: {NativeCore.IsLive(features.m_pNativeInstance)}");
    Console.WriteLine($"OpticalProperties: {features.OpticalProperties}; native live: {NativeCore.IsLive(features.OpticalProperties.m_pNativeInstance)}");
    Console.WriteLine($"Simulations: {features.Simulations}; native live: {NativeCore.IsLive(features.Simulations.m_pNativeInstance)}");
    Console.WriteLine($"Sensors: {features.Sensors}; native live: {NativeCore.IsLive(features.Sensors.m_pNativeInstance)}");

    SimulationFeature direct = features.Simulations.FindFeature("Headlamp direct");
    SimulationFeature inverse = features.Simulations.FindFeature("Headlamp inverse");
    Console.WriteLine($"FindFeature(\"Headlamp direct\"): {direct}; native live: {NativeCore.IsLive(direct.m_pNativeFeature)}");
    Console.WriteLine($"FindFeature(\"Headlamp inverse\"): {inverse}; native live: {NativeCore.IsLive(inverse.m_pNativeFeature)}");
    // "Taillamp" was never added, so the lookup finds nothing; the ?. and ?? print null instead of
    // throwing.
    Console.WriteLine($"FindFeature(\"Taillamp\"): {features.Simulations.FindFeature("Taillamp")?.ToString() ?? "null"}");

    ResultFeatureCollection results = direct.Results;
    // Kept as a raw pointer so the native LXP collection can still be checked after the results
    // are disposed. GetResults allocates it with the results as owner, so releasing the results
    // frees it too.
    CLXPResultFeatureCollectionItf* pLXP = results.LXPResults.m_pNativeInstance;
    Console.WriteLine($"Results.LXPResults: {results.LXPResults}; native results live: {NativeCore.IsLive(results.m_pNativeInstance)}, native LXP live: {NativeCore.IsLive(pLXP)}");

    results.Dispose();
    // NativeCore.Release throws for a pointer it no longer holds, so this repeated call succeeds
    // only if the wrapper does not release a second time.
    results.Dispose();
    Console.WriteLine($"Results disposed twice: native LXP live: {NativeCore.IsLive(pLXP)}");
    // These pointers are read before their wrappers are disposed, so liveness can be checked
    // afterwards.
    CSessionItf* pSession = session.m_pNativeSession;
    CFeatureCollectionItf* pFeatures = features.m_pNativeInstance;
    foreach (IDisposable wrapper in new IDisposable[] { results.LXPResults, inverse.Results, direct, inverse, features.OpticalProperties, features.Simulations, features.Sensors, features, session })
    {
        wrapper.Dispose();
    }
    Console.WriteLine($"All disposed: native feature collection live: {NativeCore.IsLive(pFeatures)}, native session live: {NativeCore.IsLive(pSession)}");
}
