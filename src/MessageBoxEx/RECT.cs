/*
 * Holds a rectangle as four integer edge coordinates, left through bottom.
 */
namespace MessageBoxEx
{
    internal struct RECT
    {
        public int left;
        public int top;
        public int right;
        public int bottom;
    }
}
