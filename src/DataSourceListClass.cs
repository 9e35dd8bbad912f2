/*
 * Holds a native pointer it never frees; getCPtr maps a null object to a zero handle.
 */
using System;
using System.Runtime.InteropServices;

public class DataSourceListClass {
  private HandleRef swigCPtr;

  internal DataSourceListClass(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(DataSourceListClass obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
