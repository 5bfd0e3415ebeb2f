// Stand-in for the Xbox runtime (Silverlight for Xbox): the element tree, with just the members
// that the project's code calls. Nothing is drawn; a caller builds the tree with Add.
using System;
using System.Collections.Generic;
using System.Windows.Threading;

namespace System.Windows
{
    public class Deployment
    {
        public static Deployment Current { get; } = new Deployment();

        public Dispatcher Dispatcher { get; } = new Dispatcher();
    }

    public class DependencyObject
    {
    }

    public class UIElement : DependencyObject
    {
        private readonly List<UIElement> children = new List<UIElement>();

        public UIElement Parent { get; private set; }

        public IReadOnlyList<UIElement> Children
        {
            get { return children; }
        }

        /// <summary>
        /// Appends the child as this element's last child and returns it.
        /// </summary>
        public T Add<T>(T child) where T : UIElement
        {
            child.Parent = this;
            children.Add(child);
            return child;
        }
    }

    public class FrameworkElement : UIElement
    {
        public string Name { get; set; }

        /// <summary>
        /// The element of that name in this element's subtree, this element included, else null.
        /// </summary>
        public object FindName(string name)
        {
            if (Name == name)
            {
                return this;
            }
            foreach (var child in Children)
            {
                var found = (child as FrameworkElement)?.FindName(name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}

namespace System.Windows.Controls
{
    public class Control : FrameworkElement
    {
    }

    public class Page : Control
    {
    }
}

namespace System.Windows.Media
{
    public static class VisualTreeHelper
    {
        public static int GetChildrenCount(DependencyObject reference)
        {
            return Element(reference).Children.Count;
        }

        public static DependencyObject GetChild(DependencyObject reference, int childIndex)
        {
            return Element(reference).Children[childIndex];
        }

        public static DependencyObject GetParent(DependencyObject reference)
        {
            return Element(reference).Parent;
        }

        private static UIElement Element(DependencyObject reference)
        {
            if (reference == null)
            {
                throw new ArgumentNullException(nameof(reference));
            }
            return reference as UIElement ?? new UIElement();
        }
    }
}
