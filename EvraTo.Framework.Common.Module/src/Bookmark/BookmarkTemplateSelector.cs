using System.Windows;
using System.Windows.Controls;


namespace EvraTo.Framework.Common.Module.Bookmark
{
    public partial class BookmarkTemplateSelector : DataTemplateSelector
    {
        /// <summary>
        /// Template of a top entry.
        /// </summary>
        public DataTemplate ParentBookmarkTemplate { get; set; }

        /// <summary>
        /// Template of a child entry.
        /// </summary>
        public DataTemplate ChildBookmarkTemplate { get; set; }

        #region Public Methods 

        /// <summary>
        /// Sets the datatemplate based on the item passed
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            // The base result is discarded; only BookmarkItem instances get a template.
            base.SelectTemplate(item, container);
            if (item is BookmarkItem)
            {
                BookmarkItem bookmarkItem = item as BookmarkItem;
                if (bookmarkItem != null)
                {
                    if (bookmarkItem.IsTopNode)
                    {
                        return ParentBookmarkTemplate;
                    }
                    else
                    {
                        return ChildBookmarkTemplate;
                    }
                }
            }
            // Null lets the container fall back to its default template.
            return null;
        }

        #endregion        
    }
}
