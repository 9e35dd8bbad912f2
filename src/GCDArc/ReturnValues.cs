/*
 * Outcome of an action: finished, cancelled, or failed.
 */
namespace GCDArc
{
    public enum ReturnValues
    {
        OK,
        Cancel,
        Error
    }
}
