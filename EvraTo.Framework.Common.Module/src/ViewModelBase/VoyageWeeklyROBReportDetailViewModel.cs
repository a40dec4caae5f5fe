/*
 * Wraps one weekly ROB report detail record and owns two child view models built from its nested
 * waste discharge and oil record. Every constructor calls OnInitialised, which builds each child
 * from the existing nested record or creates a fresh one. A freshly created child's entity is
 * written back onto the report so it is saved with it. Validate requires both children to exist
 * and pass, combined with the base rules. Cleanup releases the children before the base class, and
 * ExecuteSave hands the entity to the vessel environmental management data service.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Attachments;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VoyageWeeklyROBReportDetailViewModel : BaseEntityWrapper<VoyageWeeklyROBReportDetail>
    {

        /// <summary>
        /// These fields back the child view models that OnInitialised creates and Cleanup releases.
        /// </summary>
        private WasteDischargeDetailViewModel _wasteDischarge;
        private OilRecordViewModel _oilRecordDetail;

        /// <summary>
        /// Replacing the nested record here does not rebuild the WasteDischarge child, which keeps
        /// wrapping the record it was created with.
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get
            {
                return Entity != null ? Entity.WasteDischargeDetail : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }

        public OilRecord OilRecord
        {
            get
            {
                return Entity != null ? Entity.OilRecord : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OilRecord, value))
                    {
                        Entity.OilRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilRecord);
                }
            }
        }

        public bool IsAutoApproved
        {
            get
            {
                return Entity != null ? Entity.IsAutoApproved : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsAutoApproved, value))
                    {
                        Entity.IsAutoApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAutoApproved);
                }
            }
        }

        public DischargeType DischargeType
        {
            get
            {
                // Without an entity the getter reports Ballast rather than throwing.
                return Entity!=null? Entity.DischargeType : DischargeType.Ballast;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }

        #region Protected Functions

        /// <summary>
        /// A missing child makes the whole row invalid. base.Validate runs first, and each child's
        /// Validate runs before isValid is consulted, so all three validators run and can surface
        /// their errors even after one has failed.
        /// </summary>
        public override bool Validate()
        {
            bool isValid = true;
            isValid = WasteDischarge != null && WasteDischarge.Validate() && isValid;
            isValid = OilRecordDetail != null && OilRecordDetail.Validate() && isValid;

            return base.Validate() && isValid;
        }

        /// <summary>
        /// The entity is passed through unchanged, together with the caller's cancellation token.
        /// </summary>
        protected override Task<UpdateResponse<VoyageWeeklyROBReportDetail>> ExecuteSave(
            VoyageWeeklyROBReportDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselEnvManService.SaveVoyageWeeklyROBReportDetail(entity, true, token);
        }

        private void OnInitialised()
        {
            InitialisedWasteDischarge();
        }

        /// <summary>
        /// The children are constructed first, so an absent nested record can then be filled from
        /// the new child's entity. The current IsMarkDirty setting is passed on, so the children
        /// follow the parent's dirty-marking behaviour.
        /// </summary>
        private void InitialisedWasteDischarge()
        {
            WasteDischarge = WasteDischargeDetail != null
                    ? new WasteDischargeDetailViewModel(WasteDischargeDetail,NavigationContext, IsMarkDirty)
                    : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty);

            OilRecordDetail = OilRecord != null
                    ? new OilRecordViewModel(OilRecord, NavigationContext, IsMarkDirty)
                    : new OilRecordViewModel(NavigationContext, IsMarkDirty);
            // Writing the new child's entity back goes through the setter, which marks the report
            // dirty when marking is active.
            if(WasteDischargeDetail == null && WasteDischarge != null)
            {
                WasteDischargeDetail = WasteDischarge.Entity;
            }

            // Both branches above construct a child, so OilRecordDetail is never null at this
            // point.
            if (OilRecord == null)
            {
                OilRecord = OilRecordDetail.Entity;
            }

        }

        /// <summary>
        /// Each child is cleaned up and then detached before the base cleanup runs. After this,
        /// Validate returns false because both children are null.
        /// </summary>
        public override void Cleanup()
        {
            if (WasteDischarge != null)
            {
                WasteDischarge.Cleanup();
                WasteDischarge = null;
            }

            if (OilRecordDetail != null)
            {
                OilRecordDetail.Cleanup();
                OilRecordDetail = null;
            }

            base.Cleanup();
        }

        #endregion

        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set
            {
                _wasteDischarge = value;
                RaisePropertyChanged(() => WasteDischarge);
            }
        }

        public OilRecordViewModel OilRecordDetail
        {
            get { return _oilRecordDetail; }
            set
            {
                _oilRecordDetail = value;
                RaisePropertyChanged(() => OilRecordDetail);
            }
        }

        /// <summary>
        /// This wraps a brand-new empty report. The base class receives the new-record flag and the
        /// caller's choice of whether to start marking dirty at once.
        /// </summary>
        public VoyageWeeklyROBReportDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new VoyageWeeklyROBReportDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public VoyageWeeklyROBReportDetailViewModel(VoyageWeeklyROBReportDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
        /// <summary>
        /// Wraps a loaded record; a copy (<paramref name="isCopy"/>) is saved as a new record.
        /// </summary>
        public VoyageWeeklyROBReportDetailViewModel(bool isCopy, VoyageWeeklyROBReportDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, isCopy, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
    }
}
