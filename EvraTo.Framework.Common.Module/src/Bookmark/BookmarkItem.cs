using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.Bookmark
{
    /// <summary>
    /// One entry of a bookmark bar: its header, the control it scrolls to, its content and its
    /// child entries. Top nodes and children get different templates.
    /// </summary>
    public class BookmarkItem : BaseViewModel
    {
        private string _headerName;
        private string _controlNameToNavigate;
        private int _sequenceNumber;
        private bool _isTopNode;
        private bool _isValidItem = true;
        private bool _isTickHidden;
        private string _pathIconName;
        private object _content;
        private SpecialisedObservableCollection<BookmarkItem> _childItems;

        public BookmarkItem()
        {
        }

        public BookmarkItem(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        public string HeaderName
        {
            get { return _headerName; }
            set { Set(() => HeaderName, ref _headerName, value); }
        }

        /// <summary>
        /// The x:Name of the control the view scrolls to when the entry is chosen.
        /// </summary>
        public string ControlNameToNavigate
        {
            get { return _controlNameToNavigate; }
            set { Set(() => ControlNameToNavigate, ref _controlNameToNavigate, value); }
        }

        public int SequenceNumber
        {
            get { return _sequenceNumber; }
            set { Set(() => SequenceNumber, ref _sequenceNumber, value); }
        }

        public bool IsTopNode
        {
            get { return _isTopNode; }
            set { Set(() => IsTopNode, ref _isTopNode, value); }
        }

        /// <summary>
        /// Whether the section the entry stands for is complete; the tick shows it.
        /// </summary>
        public bool IsValidItem
        {
            get { return _isValidItem; }
            set { Set(() => IsValidItem, ref _isValidItem, value); }
        }

        public bool IsTickHidden
        {
            get { return _isTickHidden; }
            set { Set(() => IsTickHidden, ref _isTickHidden, value); }
        }

        public string PathIconName
        {
            get { return _pathIconName; }
            set { Set(() => PathIconName, ref _pathIconName, value); }
        }

        /// <summary>
        /// The view model shown under the entry.
        /// </summary>
        public object Content
        {
            get { return _content; }
            set { Set(() => Content, ref _content, value); }
        }

        public SpecialisedObservableCollection<BookmarkItem> ChildItems
        {
            get { return _childItems; }
            set { Set(() => ChildItems, ref _childItems, value); }
        }

        /// <summary>
        /// Cleans up the child entries; the content belongs to the view that created it.
        /// </summary>
        public override void Cleanup()
        {
            if (_childItems != null)
            {
                foreach (var child in _childItems)
                {
                    child.Cleanup();
                }

                _childItems = null;
            }

            base.Cleanup();
        }
    }
}
