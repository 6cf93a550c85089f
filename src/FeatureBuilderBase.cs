/*
 * Holds a native feature builder pointer and hands it to NativeCore.Release when disposed, with
 * the finalizer as the fallback if Dispose is never called.
 */
using System;
using System.Runtime.ExceptionServices;

using Bralatro.Snx.Automation.Features;

namespace Bralatro.Snx.Automation
{
  public abstract partial class FeatureBuilderBase : IDisposable
  {
    unsafe private CFeatureBuilderItf* m_pNativeInstance;

    unsafe internal FeatureBuilderBase(CFeatureBuilderItf* pNativeInstance)
    {
      m_pNativeInstance = pNativeInstance;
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
          // Finalizer path: FinalizeNative performs the same release as explicit disposal.
          FinalizeNative();
      }
    }

    public void Dispose()
    {
      Dispose(true);
      // Stops the finalizer from repeating the release Dispose just did.
      GC.SuppressFinalize(this);
    }

    ~FeatureBuilderBase()
    {
      Dispose(false);
    }

    private unsafe void DestroyNative()
    {
      NativeCore.Release(m_pNativeInstance);
      m_pNativeInstance = null;
    }

    private void FinalizeNative()
    {
      DestroyNative();
    }
  }
} // namespace
