using System.Windows;
using System.Windows.Media;

namespace GalbeLor.Common
{
    public static class DependencyObjectExtensions
    {
        /// <summary>
        /// Returns the first element of type T met walking up from start, start included, or null
        /// when there is none. Visual parents are followed; a node outside the visual tree falls
        /// back to its logical parent.
        /// </summary>
        public static T FindAncestor<T>(this DependencyObject start) where T : DependencyObject
        {
            DependencyObject current = start;
            while (current != null)
            {
                if (current is T)
                    return (T)current;

                DependencyObject parent = (current is Visual) ? VisualTreeHelper.GetParent(current) : null;
                current = parent ?? LogicalTreeHelper.GetParent(current);
            }
            return null;
        }
    }
}
