/*
 * Wraps a native object through P/Invoke calls, keeping its pointer in a HandleRef and giving
 * BaseGCDClass the upcast pointer. The public constructors create the native object and own it.
 * Dispose deletes it only when owned, then lets the base class release its own state.
 */
using System;
using System.Runtime.InteropServices;

public class CIThresholdVariableClass : BaseGCDClass {
  private HandleRef swigCPtr;

  /// <summary>
  /// cMemoryOwn decides whether Dispose deletes the native object. The base class receives the
  /// pointer after the native upcast, while swigCPtr keeps the derived one.
  /// </summary>
  internal CIThresholdVariableClass(IntPtr cPtr, bool cMemoryOwn) : base(libgcdPINVOKE.CIThresholdVariableClass_SWIGUpcast(cPtr), cMemoryOwn) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(CIThresholdVariableClass obj) {
    // A null wrapper maps to a zero handle, so the native call receives a null pointer.
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }

  ~CIThresholdVariableClass() {
    Dispose();
  }

  public override void Dispose() {
    lock(this) {
      if(swigCPtr.Handle != IntPtr.Zero) {
        if (swigCMemOwn) {
          swigCMemOwn = false;
          libgcdPINVOKE.delete_CIThresholdVariableClass(swigCPtr);
        }
        swigCPtr = new HandleRef(null, IntPtr.Zero);
      }
      GC.SuppressFinalize(this);
      base.Dispose();
    }
  }

  public CIThresholdVariableClass(string thresholdFilename) : this(libgcdPINVOKE.new_CIThresholdVariableClass__SWIG_0(thresholdFilename), true) {
  }

  public CIThresholdVariableClass(string thresholdFilename, string driver, float noData, string dodFilename, string oldErrorFilename, string newErrorFilename, float confidence) : this(libgcdPINVOKE.new_CIThresholdVariableClass__SWIG_1(thresholdFilename, driver, noData, dodFilename, oldErrorFilename, newErrorFilename, confidence), true) {
    // A native error raised during construction is stored as pending and rethrown here as a
    // managed exception.
    if (libgcdPINVOKE.SWIGPendingException.Pending) throw libgcdPINVOKE.SWIGPendingException.Retrieve();
  }

  public CIThresholdVariableClass(CIThresholdVariableClass src) : this(libgcdPINVOKE.new_CIThresholdVariableClass__SWIG_2(CIThresholdVariableClass.getCPtr(src)), true) {
    if (libgcdPINVOKE.SWIGPendingException.Pending) throw libgcdPINVOKE.SWIGPendingException.Retrieve();
  }
}
