/*
 * Wraps a native object created in one of three ways: from a file name; from a driver, no-data
 * value, DoD file name and two uniform error values; or as a copy of another instance. Like the
 * other wrappers, it owns what its public constructors create and deletes that object once in
 * Dispose.
 */
using System;
using System.Runtime.InteropServices;

public class PriorUniformClass : BaseGCDClass {
  private HandleRef swigCPtr;

  internal PriorUniformClass(IntPtr cPtr, bool cMemoryOwn) : base(libgcdPINVOKE.PriorUniformClass_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(PriorUniformClass obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~PriorUniformClass() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      // Only the first call reaches the native delete, because the handle is zeroed afterwards. A
      // wrapper that does not own the object never deletes it.
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libgcdPINVOKE.delete_PriorUniformClass(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public PriorUniformClass(string priorFilename) : this(libgcdPINVOKE.new_PriorUniformClass__SWIG_0(priorFilename), true) {
    // Native errors from the constructor surface here as managed exceptions.
    if (libgcdPINVOKE.SWIGPendingException.Pending) throw libgcdPINVOKE.SWIGPendingException.Retrieve();
  }

  public PriorUniformClass(string priorFilename, string driver, float noData, string dodFilename, float oldError, float newError) : this(libgcdPINVOKE.new_PriorUniformClass__SWIG_1(priorFilename, driver, noData, dodFilename, oldError, newError), true) {
    if (libgcdPINVOKE.SWIGPendingException.Pending) throw libgcdPINVOKE.SWIGPendingException.Retrieve();
  }

  public PriorUniformClass(PriorUniformClass src) : this(libgcdPINVOKE.new_PriorUniformClass__SWIG_2(PriorUniformClass.getCPtr(src)), true) {
    if (libgcdPINVOKE.SWIGPendingException.Pending) throw libgcdPINVOKE.SWIGPendingException.Retrieve();
  }
}
