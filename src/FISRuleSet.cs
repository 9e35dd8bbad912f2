/*
 * Wraps a native pointer without owning it; getCPtr returns a zero handle for null.
 */
using System;
using System.Runtime.InteropServices;

public class FISRuleSet {
  private HandleRef swigCPtr;

  internal FISRuleSet(IntPtr cPtr, bool futureUse) {
    swigCPtr = new HandleRef(this, cPtr);
  }

  internal static HandleRef getCPtr(FISRuleSet obj) {
    return (obj == null) ? new HandleRef(null, IntPtr.Zero) : obj.swigCPtr;
  }
}
