/*
 * Wraps a native object through a handle. Dispose, called directly or by the finalizer, deletes
 * the object only when it is owned. It then zeroes the handle, so later calls do nothing.
 */
using System;
using System.Runtime.InteropServices;

public class BaseGCDClass : IDisposable {
  private HandleRef swigCPtr;
  protected bool swigCMemOwn;

  internal BaseGCDClass(IntPtr cPtr, bool cMemoryOwn) {
    swigCMemOwn = cMemoryOwn;
    swigCPtr = new HandleRef(this, cPtr);
  }

  ~BaseGCDClass() {
    Dispose();
  }

  public virtual void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if(swigCMemOwn) {
          swigCMemOwn = false;
          libgcdPINVOKE.delete_BaseGCDClass(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
    }
  }

}
