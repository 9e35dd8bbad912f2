/*
 * Wraps a native object through a handle. When swigCMemOwn is set, this wrapper owns the native
 * memory. Dispose frees that memory at most once and then clears the handle, and the finalizer
 * calls Dispose for wrappers that were never disposed.
 */
using System;
using System.Runtime.InteropServices;

public class GCDException : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal GCDException(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(GCDException obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~GCDException() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          // Ownership is cleared before the native delete, so a later call to Dispose cannot free
          // the same memory again.
          swigCMemOwn = false;
          libgcdPINVOKE.delete_GCDException(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

  public GCDException(SWIGTYPE_p_std__string msg) : this(libgcdPINVOKE.new_GCDException(SWIGTYPE_p_std__string.getCPtr(msg)), true) {
    // Any native exception recorded while constructing is rethrown here as a managed exception.
    if (libgcdPINVOKE.SWIGPendingException.Pending) throw libgcdPINVOKE.SWIGPendingException.Retrieve();
  }

}
