/*
 * Native result codes; Load, Build and GetFactSlot throw on anything but TRUE.
 */
namespace Zallarel.ExpertSystem.Interop
{
    internal enum RETCODE : int
    {
        TRUE = 1,
        FALSE = 0
    }
}
