namespace EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels
{
    using EvraTo.Framework.Common.ViewModel;

    /// <summary> The Inspection Finding Attachment ViewModel. </summary>
    public class InspectionFindingsAttachmentViewModel : BaseViewModel
    {
        /// <summary> backing for inspection finding. </summary>
        private object _finding;

        /// <summary> Creates the view model without finding. </summary>
        public InspectionFindingsAttachmentViewModel()
        {
        }

        /// <summary> Creates the view model of a finding on the given screen. </summary>
        public InspectionFindingsAttachmentViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext, object finding)
            : base(navigationContext)
        {
            this._finding = finding;
        }

        /// <summary> property for inspection finding. </summary>
        public object Finding
        {
            get
            {
                return this._finding;
            }
            set
            {
                this.Set(() => this.Finding, ref this._finding, value);
            }
        }
    }
}
