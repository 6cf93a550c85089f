/*
 * Checks that every wrapper owning a native handle frees it: on Dispose, with a second Dispose
 * tolerated, and by finalization when the wrapper is dropped undisposed. MakeWrappers pairs each
 * wrapper with the native handles that its release must free. One test disposes the wrappers in
 * turn; the other keeps only the handle values and forces a collection.
 */
using System;
using System.Runtime.CompilerServices;
using Bralatro.Snx.Automation.Data;
using Bralatro.Snx.Automation.Features;
using Bralatro.Snx.Automation.Types;
using Xunit;

namespace Bralatro.Snx.Automation.Tests
{
    public unsafe class DisposalTests
    {
        /// <summary>
        /// Each wrapper that owns a handle, with the native objects that its release must free.
        /// </summary>
        private static (IDisposable Wrapper, nint[] Freed)[] MakeWrappers()
        {
            // Built through the non-public parameterless constructor rather than GetSession, so
            // disposing it leaves the shared session that other tests use untouched.
            var session = (Session)Activator.CreateInstance(typeof(Session), nonPublic: true);
            var features = NativeCore.Alloc<CFeatureCollectionItf>();
            // GetResults reads no field, so a default struct is enough. It returns results that
            // own their LXP collection, which is why that entry lists both handles.
            var results = new CFeatureItf().GetResults();
            var list = NativeCore.Alloc<CSelectNXObjectListItf>();
            var surface = NativeCore.Alloc<CSurfaceOpticalPropertiesItf>();
            var volume = NativeCore.Alloc<CVolumeOpticalPropertiesItf>();
            var feature = NativeCore.Alloc<CFeatureItf>();
            var collection = new FeatureCollection(null, features);
            return new (IDisposable, nint[])[]
            {
                (session, new[] { (nint)session.m_pNativeSession, (nint)session.Features.m_pNativeInstance }),
                (collection.OpticalProperties, new[] { (nint)collection.OpticalProperties.m_pNativeInstance }),
                (collection.Simulations, new[] { (nint)collection.Simulations.m_pNativeInstance }),
                (collection.Sensors, new[] { (nint)collection.Sensors.m_pNativeInstance }),
                (new ResultFeatureCollection(null, results), new[] { (nint)results, (nint)results->GetLXPResults() }),
                (new SelectNXObjectList(list), new[] { (nint)list }),
                (new SurfaceOpticalProperties(surface), new[] { (nint)surface }),
                (new VolumeOpticalProperties(volume), new[] { (nint)volume }),
                (new FeatureBase(feature), new[] { (nint)feature }),
            };
        }

        /// <summary>
        /// Without inlining, the wrappers are referenced only in this frame, which has returned, so
        /// the collection in the test can find them unreachable. Only the handle values escape
        /// through ConvertAll.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static nint[][] DropWrappers()
        {
            return Array.ConvertAll(MakeWrappers(), made => made.Freed);
        }

        [Fact]
        public void DisposeFreesTheNativeObjectsOnce()
        {
            foreach (var (wrapper, freed) in MakeWrappers())
            {
                wrapper.Dispose();
                Assert.All(freed, handle => Assert.False(NativeCore.IsLive((void*)handle), wrapper.GetType().Name));
                // NativeCore.Release throws for a pointer it does not hold, so this second call
                // fails the test if the wrapper releases again.
                wrapper.Dispose();
            }
        }

        [Fact]
        public void FinalizationFreesTheNativeObjectsOfDroppedWrappers()
        {
            nint[][] dropped = DropWrappers();
            GC.Collect();
            // Finalizers release on their own thread, and waiting here makes sure they have
            // finished before the handles are checked.
            GC.WaitForPendingFinalizers();
            Assert.All(dropped, freed => Assert.All(freed, handle => Assert.False(NativeCore.IsLive((void*)handle))));
        }
    }
}
