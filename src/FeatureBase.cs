/*
 * Wraps a native feature interface pointer passed in at construction and releases it through
 * NativeCore.Release exactly as the explicit path does, whether Dispose runs or the finalizer
 * does; both routes end in DestroyNative.
 */
using System;
using System.Runtime.ExceptionServices;

using NXOpen;
using NXOpen.Utilities;

using Bralatro.Snx.Automation.Features;

namespace Bralatro.Snx.Automation
{
  public partial class FeatureBase : IDisposable
  {
    unsafe internal CFeatureItf* m_pNativeFeature;

    unsafe internal FeatureBase(CFeatureItf* pNativeFeature)
    {
      m_pNativeFeature = pNativeFeature;
    }


    [HandleProcessCorruptedStateExceptions]
    protected virtual void Dispose(bool explicitDisposing)
    {
      if (explicitDisposing)
      {
          DestroyNative();
      }
      else
      {
          FinalizeNative();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      // The pointer was just released, so the finalizer is switched off to keep it from releasing
      // again.
      GC.SuppressFinalize(this);
    }

    ~FeatureBase()
    {
      Dispose(false);
    }

    private unsafe void DestroyNative()
    {
      NativeCore.Release(m_pNativeFeature);
      // A null field marks this instance as released.
      m_pNativeFeature = null;
    }

    private void FinalizeNative()
    {
      DestroyNative();
    }
  }
} // namespace
