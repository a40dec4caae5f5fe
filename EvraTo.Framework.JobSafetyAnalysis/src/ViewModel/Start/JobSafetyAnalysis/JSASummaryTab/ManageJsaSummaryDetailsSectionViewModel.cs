/*
 * Holds four bindable values for a summary details section: an identifier, a description, a
 * pending message and a flag saying whether that message is available. Each setter raises change
 * notification through Set, and the class has no behaviour beyond taking the navigation context.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.JobSafetyAnalysis.ViewModel.Start.JobSafetyAnalysis.JSASummaryTab
{
    public class ManageJsaSummaryDetailsSectionViewModel : BaseViewModel
    {
        #region Fields

        private string _identifier;
        private string _description;
        /// <summary>
        /// Set independently of PendingMessage; nothing here keeps the two consistent.
        /// </summary>
        private bool _isPendingMessageAvailable;
        private string _pendingMessage;

        #endregion

        #region Properties

        public string Identifier
        {
            get { return _identifier; }
            set { Set(() => Identifier, ref _identifier, value); }
        }

        public string Description
        {
            get { return _description; }
            set { Set(() => Description, ref _description, value); }
        }

        public bool IsPendingMessageAvailable
        {
            get { return _isPendingMessageAvailable; }
            set { Set(() => IsPendingMessageAvailable, ref _isPendingMessageAvailable, value); }
        }

        public string PendingMessage
        {
            get { return _pendingMessage; }
            set { Set(() => PendingMessage, ref _pendingMessage, value); }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// All values start at their defaults until a caller assigns them.
        /// </summary>
        public ManageJsaSummaryDetailsSectionViewModel(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        #endregion
    }
}
