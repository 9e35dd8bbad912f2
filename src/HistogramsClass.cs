/*
 * Holds a native pointer in a HandleRef tied to this object; getCPtr gives a zero handle for null.
 */
using System;
using System.Runtime.InteropServices;

public class HistogramsClass {
  private HandleRef swigCPtr;

  internal HistogramsClass(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(HistogramsClass obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
