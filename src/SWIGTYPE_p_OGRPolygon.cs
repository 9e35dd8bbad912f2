/*
 * Holds a native pointer as an opaque handle, with no operations, ownership or disposal. getCPtr
 * turns a null wrapper into a zero pointer for native calls.
 */
using System;
using System.Runtime.InteropServices;

public class SWIGTYPE_p_OGRPolygon {
  private HandleRef swigCPtr;

  internal SWIGTYPE_p_OGRPolygon(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  protected SWIGTYPE_p_OGRPolygon() {
    swigCPtr = new HandleRef(null, IntPtr.Zero);
  }

  internal static HandleRef getCPtr(SWIGTYPE_p_OGRPolygon obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
