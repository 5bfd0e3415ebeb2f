using System.Collections.Generic;
using System.Windows;
using System.Windows.Media;

namespace Torvalio.XBOX.Common
{
    public static partial class VisualTreeQueryHelper
    {
        /// <summary>
        /// Depth first: each child that is a T is added before its own descendants, in visual-tree order.
        /// </summary>
        private static void FindChildrenOfTypeImpl<T>(DependencyObject parent, List<T> childrenFound) where T : DependencyObject
        {
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var kid = VisualTreeHelper.GetChild(parent, i);
                if (kid is T)
                {
                    childrenFound.Add((T)kid);
                }
                FindChildrenOfTypeImpl(kid, childrenFound);
            }
        }
    }
}
