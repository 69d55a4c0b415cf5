/*
 * Holds one static reference to a native callback delegate that uses cdecl and takes an int code
 * and an int array.
 */
using System.Runtime.InteropServices;

public static class CallbackHost {
    private static CallbackHost.NativeCallback _callback;
    [UnmanagedFunctionPointer(CallingConvention.Cdecl)]
    private delegate void NativeCallback(int code, int[] values);
}
