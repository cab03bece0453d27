/*
 * Walks up from an element to the nearest ancestor of an exact type, crossing both visual and
 * logical parents.
 */
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Media3D;

namespace Norrovio.OntologyDesigner.Common.Utils {
    public static class UIElementHelper {
        /// <summary>
        /// Visual and Visual3D use the visual tree, FrameworkContentElement its logical parent;
        /// anything else ends the walk with null.
        /// </summary>
        private static DependencyObject InternalGetParent(DependencyObject obj) {
            if (obj is Visual || obj is Visual3D) {
                return VisualTreeHelper.GetParent(obj);
            }

            if (obj is FrameworkContentElement) {
                return (obj as FrameworkContentElement).Parent;
            }

            return null;
        }

        /// <summary>
        /// The start object is never returned, and an ancestor of a derived type does not match.
        /// </summary>
        public static object GetParent(this DependencyObject obj, Type expectedType) {
            DependencyObject parent = InternalGetParent(obj);

            while (parent != null && parent.GetType() != expectedType) {
                parent = InternalGetParent(parent);
            }

            return parent;
        }
    }
}
