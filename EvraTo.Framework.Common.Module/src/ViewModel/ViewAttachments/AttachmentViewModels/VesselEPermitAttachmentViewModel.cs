namespace EvraTo.Framework.Common.Module.ViewModel.ViewAttachments.AttachmentViewModels
{
    using EvraTo.Framework.Common.Module.ViewModel.Marine;
    using EvraTo.Framework.Common.Module.ViewModel.VesselEPermit;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>  The Vessel E-Permit Attachment ViewModel.  </summary>
    public class VesselEPermitAttachmentViewModel : BaseViewModel
    {
        /// <summary> backing for vessel header detail. </summary>
        private VesselHeaderDetailViewModel _vesselHeaderDetail;

        /// <summary> backing for ves e permit. </summary>
        private VesselEPermitResponseViewModel _vesEPermit;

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

        /// <summary> property for Ves E Permit. </summary>
        public VesselEPermitResponseViewModel VesEPermit
        {
            get
            {
                return this._vesEPermit;
            }
            set
            {
                this.Set(() => this.VesEPermit, ref this._vesEPermit, value);
            }
        }
    }
}
