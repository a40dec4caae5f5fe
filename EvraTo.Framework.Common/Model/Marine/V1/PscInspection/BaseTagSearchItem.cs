using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Model.Marine.V1.PscInspection
{
    /// <summary>
    /// A tag offered by a tag search: its title, whether the user picked it, and the tooltip shown for it.
    /// </summary>
    public class BaseTagSearchItem : ObservableObject
    {
        private string _title;
        private bool _isSelected;

        /// <summary>
        /// Gets or sets the title of the tag.
        /// </summary>
        public string Title
        {
            get { return _title; }
            set
            {
                if (Set(() => Title, ref _title, value))
                {
                    RaisePropertyChanged(() => ToolTip);
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the user picked the tag.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        /// <summary>
        /// Gets the tooltip of the tag.
        /// </summary>
        public string ToolTip
        {
            get { return GetToolTip(); }
        }

        /// <summary>
        /// Gets the tooltip of the tag: its title, unless a derived tag says more.
        /// </summary>
        protected virtual string GetToolTip()
        {
            return _title;
        }
    }
}
