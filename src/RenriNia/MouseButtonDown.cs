/*
 * Mouse buttons numbered 0 left, 1 right, 2 middle.
 */
namespace RenriNia
{
    internal enum MouseButtonDown
    {
        MBD_LEFT = 0,
        MBD_RIGHT = 1,
        MBD_MIDDLE=2
    }

}
