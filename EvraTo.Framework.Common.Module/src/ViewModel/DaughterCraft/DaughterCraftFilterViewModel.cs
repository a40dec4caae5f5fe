/*
 * Holds one filter option for daughter craft lists: an identifier, the text to display, a count
 * and a selected flag, each exposed as a bindable property so a view can show and toggle it.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModel.DaughterCraft
{
    /// <summary>
    /// Viewmodel class for Daughter Craft filter details
    /// </summary>
    public class DaughterCraftFilterViewModel : BaseViewModel
    {

        #region Fields
        private string _identifier;
        private string _displayName;
        private int _count;
        private bool _isSelected;
        #endregion

        #region Constructors
        /// <summary>
        /// The parameterless form leaves the navigation context unset, while the other passes it on
        /// to the base view model.
        /// </summary>
        public DaughterCraftFilterViewModel()
        {
        }

        public DaughterCraftFilterViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// Identifier
        /// </summary>
        public string Identifier
        {
            get { return _identifier; }
            // Every setter goes through the base Set helper, which stores the value in its backing
            // field and notifies bindings by property name.
            set { Set(() => Identifier, ref _identifier, value); }
        }

        /// <summary>
        /// DisplayName
        /// </summary>
        public string DisplayName
        {
            get { return _displayName; }
            set { Set(() => DisplayName, ref _displayName, value); }
        }
        /// <summary>
        /// Count Property
        /// </summary>
        public int Count
        {
            get { return _count; }
            set { Set(() => Count, ref _count, value); }
        }

        /// <summary>
        /// Is Selected property
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }
        #endregion



    }
}
