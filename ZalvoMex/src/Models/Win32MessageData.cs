/*
 * Holds a Win32 message's pointer value, boxed as an object.
 */
namespace ZalvoMex.Models {
    public class Win32MessageData {
        private readonly object _intPtr;
    }
}
