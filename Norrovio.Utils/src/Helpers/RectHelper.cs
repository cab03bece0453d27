/*
 * Returns the midpoint of a Rect: its origin plus half its width and height.
 */
using Win = System.Windows;

namespace Norrovio.Utils.Helpers
{
    public static class RectHelper
    {
        public static Win.Point GetCenter(this Win.Rect rect)
        {
            return new Win.Point(rect.X + rect.Width / 2, rect.Y + rect.Height / 2);
        }
    }
}
