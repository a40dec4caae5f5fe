namespace EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels
{
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>  The Control Of Work Attachment ViewModel.  </summary>
    public class ControlOfWorkAttachmentViewModel : BaseViewModel
    {
        /// <summary> backing for vessel header detail. </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary> backing for work planned detail. </summary>
        private object _workPlannedDetail;

        public ControlOfWorkAttachmentViewModel()
        {
        }

        public ControlOfWorkAttachmentViewModel(EvraTo.Framework.Common.Services.INavigationContext navigationContext)
            : base(navigationContext)
        {
        }

        /// <summary> property for vessel header detail.  </summary>
        public VesselHeaderDetailViewModel VesselHeaderDetail
        {
            get
            {
                return this._vesselHeaderDetail;
            }
            set
            {
                this.Set(() => this.VesselHeaderDetail, ref this._vesselHeaderDetail, value);
            }
        }

        /// <summary> property for work planned. </summary>
        public object WorkPlannedDetail
        {
            get
            {
                return this._workPlannedDetail;
            }
            set
            {
                this.Set(() => this.WorkPlannedDetail, ref this._workPlannedDetail, value);
            }
        }
    }
}
