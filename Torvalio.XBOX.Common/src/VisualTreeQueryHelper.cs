using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Torvalio.XBOX.Common
{
    public static partial class VisualTreeQueryHelper
    {
        /// <summary>
        /// Finds the first descendent child.
        /// <para>As the name suggests this finds only one highest level child, if there are multiple same-type children, 
        /// it will return the first found
        /// if you want to query all same-type children use <see cref="FindChildrenOfType{T}"/>
        /// </para>
        /// </summary>
        /// <typeparam name="T">Type of control</typeparam>
        /// <param name="control"></param>
        /// <returns>highest level child, may return null instead of a <see cref="T"/> object</returns>
        public static T FindFirstChild<T>(this DependencyObject control) where T : DependencyObject
        {
            // Breadth first at one level: every direct child is tested before any child's subtree,
            // so a shallow match wins over one found deeper under an earlier sibling.
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(control); i++)
            {
                var kid = VisualTreeHelper.GetChild(control, i);
                if (kid is T)
                {
                    return (T)kid;
                }
            }

            //now try going to the kids to look as a desendant
            for (var i = 0; i < VisualTreeHelper.GetChildrenCount(control); i++)
            {
                var kid = VisualTreeHelper.GetChild(control, i);
                // Each child's subtree is searched in turn, so the first match under an earlier
                // child wins even over a shallower match under a later child.
                var foundDesendant = kid.FindFirstChild<T>();
                if (foundDesendant != null)
                {
                    return foundDesendant;
                }
            }

            return default(T);
        }
        /// <summary>
        /// Finds the first parent of type <typeparamref name="T"/> within the parent-tree. This is handy when you want to know if an instance
        /// is contained within an instance of <typeparamref name="T"/>, since the pattern for WPF development is typically
        /// to make a full-Page usercontrol or to place other usercontrols in a control from the DataTemplate of a ListBoxItem/ListViewItem
        /// </summary>
        /// <typeparam name="T">The base WPF type like Button, Page, ListBox,UserControl... etc</typeparam>
        /// <param name="objectInParentTreeToSearchFor">Object reference to any wpf dependency object that is within the Visual Tree (currently rendered in the UI or not)</param>
        /// <returns>If any parent of the visual tree is of <typeparamref name="T"/> then that first encountered instance is returned, otherwise null</returns>
        public static T FindParentOfType<T>(DependencyObject objectInParentTreeToSearchFor) where T : DependencyObject
        {
            // A null start, such as the missing parent of a tree's root, has no parent of type T.
            if (objectInParentTreeToSearchFor == null)
                return default(T);

            // The start object counts as its own parent, so an object of type T is returned
            // unchanged.
            if (objectInParentTreeToSearchFor is T)
                return (T)objectInParentTreeToSearchFor;


            // Only the visual parent is followed, so an element not yet in the visual tree yields
            // null unless it is itself T.
            var parent = VisualTreeHelper.GetParent(objectInParentTreeToSearchFor);

            if (parent != null)
                return FindParentOfType<T>(parent);

            return default(T);
        }

        /// <summary>
        /// Returns all children of type T from this object.
        /// </summary>
        /// <typeparam name="T">The type T.</typeparam>
        /// <param name="objectInParentTreeToStartFrom">The object in parent tree to start from (search downwards from this object).</param>
        /// <returns>An object containing all children of type T.</returns>
        public static IEnumerable<T> FindChildrenOfType<T>(DependencyObject objectInParentTreeToStartFrom) where T : DependencyObject
        {
            var childrenFound = new List<T>();
            // Results come back in the order the helper adds them, in one fully built list rather
            // than a lazy sequence.
            FindChildrenOfTypeImpl<T>(objectInParentTreeToStartFrom, childrenFound);
            return childrenFound;
        }

        /// <summary>
        /// Finds a name from the framework element in which it is called. If no object with the name is found, null is returned.
        /// </summary>
        /// <param name="elementToFindFrom">The object to call FindName on.</param>
        /// <param name="controlName">The name of the control to find.</param>
        /// <returns>The Control if found, null otherwise.</returns>
        public static Control FindName(this FrameworkElement elementToFindFrom, string controlName)
        {
            // A named element that is not a Control, such as a Panel, comes back as null.
            return elementToFindFrom.FindName(controlName) as Control;
        }

        /// <summary>
        /// Finds a name (x:Name in XAML) from the UI Element in which FindNameFromParent is called. The visual tree from this object
        /// on is searched for a parent/grandparent/etc that has a child defined in its namescope with x:Name="passed in"
        /// </summary>
        /// <param name="elementToFindNameInItsParent">UI Element instance to work with</param>
        /// <param name="nameOfControl">The x:Name of the object you would like to find</param>
        /// <returns>Null if the name is not found / the instance of that control if found.</returns>
        public static FrameworkElement FindNameFromParent(this UIElement elementToFindNameInItsParent, string nameOfControl)
        {
            var elementAsControl = elementToFindNameInItsParent as Control; //checks to see if we can FindName(yourElement) on it
            // Only a Control's own namescope is tried at this level; other FrameworkElements are
            // searched through their parent.
            if (elementAsControl != null && elementAsControl.FindName(nameOfControl) != null)
            {
                return elementAsControl.FindName(nameOfControl) as FrameworkElement;
            }

            // The tree root ends the search and returns null.
            if (VisualTreeHelper.GetParent(elementToFindNameInItsParent) == null)
            {
                return null;
            }

            //Couldn't find the control here, going up the visual tree to find the parent that has it.
            var parent = VisualTreeHelper.GetParent(elementToFindNameInItsParent) as FrameworkElement;
            // A parent that is not a FrameworkElement gives null here; the recursive call below
            // still goes on from the visual parent itself.
            if (parent != null && parent.FindName(nameOfControl) != null)
            {
                return parent.FindName(nameOfControl) as FrameworkElement;
            }

            // Recurses one level up; its own check on this parent repeats the lookup just done.
            return FindNameFromParent(VisualTreeHelper.GetParent(elementToFindNameInItsParent) as UIElement, nameOfControl);
        }

        /// <summary>
        /// Finds the page where parenttreeObject is shown. Useful for calling from child controls when you would 
        /// like to know what page is displaying this control
        /// </summary>
        /// <param name="objectInParentTreeToSearchFor">DependencyObject to search from, handy for working with objects deep in a tree, like a child of a child of a child</param>
        /// <returns>the <see cref="Page"/> which the objectInParentTreetoSearchFor belongs to, null otherwise</returns>
        public static Page GetTopPage(DependencyObject objectInParentTreeToSearchFor)
        {
            // Keeps climbing past nested pages to the outermost Page; for example, a page framed
            // inside another page resolves to the outer one.
            var firstpage = FindParentOfType<Page>(objectInParentTreeToSearchFor);
            if (firstpage == null)
            {
                return null;
            }
            var parentPage = FindParentOfType<Page>(VisualTreeHelper.GetParent(firstpage));

            while (parentPage != null)
            {
                firstpage = parentPage;
                parentPage = FindParentOfType<Page>(VisualTreeHelper.GetParent(parentPage));
            }

            return firstpage;
        }
    }
}
