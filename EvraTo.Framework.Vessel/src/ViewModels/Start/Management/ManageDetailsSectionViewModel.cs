using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Vessel.ViewModels.Start.Management
{
    /// <summary>
    /// Represents a <see cref="BaseViewModel"/> implementation that is used to manage the data used within several
    /// ManageDetails views
    /// </summary>
    public class ManageDetailsSectionViewModel : BaseViewModel
    {
        private string _identifier;
        private string _description;

        #region Properties
        /// <summary>
        /// Bindable key text for a ManageDetails view. Setting an equal value raises no change
        /// notification.
        /// </summary>
        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        /// <summary>
        /// Bindable description shown next to the identifier. It follows the same notify-on-change
        /// rule.
        /// </summary>
        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }
        #endregion
        #region Constructors
        /// <inheritdoc />
        public ManageDetailsSectionViewModel(INavigationContext navigationContext)
            : base(navigationContext)
        {
        }
        #endregion
    }
}
