/// <summary>
/// Static entry points that forward straight to native functions. They cover a line intersection
/// test that takes two segments' endpoints plus two double-pointer wrappers, and four numeric
/// operators on two operands. Two constants are read from the native library once, when the class
/// is initialized.
/// </summary>
public class libgcd {

  public static bool FISIntersectLines(double ax1, double ay1, double ax2, double ay2, double bx1, double by1, double bx2, double by2, SWIGTYPE_p_double x, SWIGTYPE_p_double y) {
    bool ret = libgcdPINVOKE.FISIntersectLines(ax1, ay1, ax2, ay2, bx1, by1, bx2, by2, SWIGTYPE_p_double.getCPtr(x), SWIGTYPE_p_double.getCPtr(y));
    return ret;
  }

  public static double FISOpMax(double n1, double n2) {
    double ret = libgcdPINVOKE.FISOpMax(n1, n2);
    return ret;
  }

  public static double FISOpMin(double n1, double n2) {
    double ret = libgcdPINVOKE.FISOpMin(n1, n2);
    return ret;
  }

  public static double FISOpProbor(double n1, double n2) {
    double ret = libgcdPINVOKE.FISOpProbor(n1, n2);
    return ret;
  }

  public static double FISOpProduct(double n1, double n2) {
    double ret = libgcdPINVOKE.FISOpProduct(n1, n2);
    return ret;
  }

  public readonly static int GCD_NODATA = libgcdPINVOKE.GCD_NODATA_get();
  public readonly static string GCD_DEFAULT_DRIVER = libgcdPINVOKE.GCD_DEFAULT_DRIVER_get();

}
