namespace EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels
{
    using EvraTo.Framework.Common.ViewModel;

    /// <summary> The Inspection Finding Attachment ViewModel. </summary>
    public class InspectionFindingsAttachmentViewModel : BaseViewModel
    {
        /// <summary> backing for inspection finding. </summary>
        private object _finding;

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
