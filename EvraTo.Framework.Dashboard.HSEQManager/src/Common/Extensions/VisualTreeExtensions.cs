/*
 * Generic ancestor search that returns the nearest visual-tree ancestor assignable to TAncestor.
 * It returns null when the input is null or no ancestor matches.
 */
using System.Windows;
using System.Windows.Media;

namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Extensions
{
    public static class VisualTreeExtensions
    {
        public static TAncestor GetAncestorByType<TAncestor>(this DependencyObject dObj) where TAncestor : DependencyObject
        {
            if (dObj == null)
            {
                return default(TAncestor);
            }

            // The search begins at the parent, so dObj itself is never returned even when it is a
            // TAncestor.
            var parent = VisualTreeHelper.GetParent(dObj);
            var resultObj = default(TAncestor);
            var foundAncestor = false;
            while (parent != null && !foundAncestor)
            {
                // The "as" cast also matches subclasses, so asking for a base type stops at the
                // first derived ancestor.
                resultObj = parent as TAncestor;
                foundAncestor = resultObj != null;

                if (!foundAncestor)
                {
                    parent = VisualTreeHelper.GetParent(parent);
                }
            }
            return resultObj;
        }
    }
}
