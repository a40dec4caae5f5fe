using System;
using System.Windows;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.TechnicalDirector.Common.Extensions
{
    public static class VisualTreeExtensions
    {
        /// <summary>
        /// Finds every parent in the visual tree up until there are no parents
        /// until reaching the type you are searching for and returns it.
        /// </summary>
        /// <typeparam name="TAncestor">Type of parent you are searching for</typeparam>
        public static TAncestor GetAncestorByType<TAncestor>(this DependencyObject dObj)
            where TAncestor : DependencyObject
        {
            // Returns null for a null start object and when no ancestor of the type exists. The
            // start object itself is never checked.
            if (dObj == null)
                return null;

            var parentObject = VisualTreeHelper.GetParent(dObj);
            TAncestor parent = null;

            var found = false;
            while (parentObject != null && !found)
            {
                parent = parentObject as TAncestor;
                found = parent != null;

                if (!found)
                {
                    parentObject = VisualTreeHelper.GetParent(parentObject);
                }
            }

            return parent;
        }
    }
}
