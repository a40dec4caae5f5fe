/*
 * Edits a failure-of-monitoring-control record that carries a nested waste discharge and oil
 * record, each edited through its own child view model. Every constructor calls OnInitialised,
 * which builds both children from the record's nested objects and, where a nested object is
 * missing, attaches the child's fresh entity back to the record so that a save carries it.
 * Validation combines the parent's checks with both children's, saving goes through the vessel
 * environmental service, and Cleanup tears the children down before the base.
 */
using System;
using System.Threading.Tasks;
using CefSharp;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using EvraTo.DataServices.Shared.Contracts;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class FailureOfMonitoringControlDetailViewModel : BaseEntityWrapper<FailureOfMonitoringControlDetail>
    {
        /// <summary>
        /// Child view model over Entity.WasteDischargeDetail; set only by InitialisedWasteDischarge
        /// and cleared by Cleanup.
        /// </summary>
        private WasteDischargeDetailViewModel _wasteDischarge;

        /// <summary>
        /// Child view model over Entity.OilRecord, managed the same way as the waste discharge
        /// child.
        /// </summary>
        private OilRecordViewModel _oilRecordDetail;

        /// <summary>
        /// Every check runs: each child's Validate is evaluated before being combined with isValid,
        /// and base.Validate() is the left operand, so an earlier failure does not skip later ones;
        /// a missing child counts as invalid.
        /// </summary>
        public override bool Validate()
        {
            var isValid = true;
            isValid = (WasteDischarge != null && WasteDischarge.Validate()) && isValid;
            isValid = (OilRecordDetail != null && OilRecordDetail.Validate()) && isValid;
            return base.Validate() && isValid;
        }

        /// <summary>
        /// Sends the whole entity, nested objects included, in one service call with the
        /// cancellation token passed through.
        /// </summary>
        protected override Task<UpdateResponse<FailureOfMonitoringControlDetail>> ExecuteSave(FailureOfMonitoringControlDetail entity, CancellationToken token)
        {
            return VMService.DataService.VesselEnvManService.SaveFailureOfMonitoringControlDetail(entity, true, token);
        }

        private void OnInitialised()
        {
            // Only this one step is currently needed after construction, and it runs after the
            // base constructor has set up Entity.
            InitialisedWasteDischarge();
        }

        /// <summary>
        /// Builds both child view models with this view model's NavigationContext and IsMarkDirty,
        /// so the children share the parent's navigation context and start-marking setting.
        /// </summary>
        private void InitialisedWasteDischarge()
        {
            WasteDischarge = WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty, false) :
                                                            new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty, false);

            OilRecordDetail = OilRecord != null ? new OilRecordViewModel(OilRecord, NavigationContext, IsMarkDirty) : new OilRecordViewModel(NavigationContext, IsMarkDirty);

            // A new record has no nested waste discharge, so the child's freshly created entity is
            // stored on the record; this assignment goes through the setter and so calls
            // AddConditionalIsDirty.
            if (WasteDischargeDetail == null && WasteDischarge != null)
            {
                WasteDischargeDetail = WasteDischarge.Entity;
            }

            // Same linking for the oil record; if Entity itself is null, the getter still returns
            // null and the setter ignores the assignment.
            if (OilRecord == null)
            {
                OilRecord = OilRecordDetail.Entity;
            }
        }

        /// <summary>
        /// Children are cleaned and released first, each null assignment raising a notification,
        /// and base.Cleanup() runs last.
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

        public WasteDischargeDetail WasteDischargeDetail
        {
            get { return Entity?.WasteDischargeDetail; }
            set
            {
                if (Entity != null)
                {
                    // Uses object.Equals on the nested object, so swapping in an object its type
                    // considers equal does not mark dirty; the WasteDischarge child is not rebuilt
                    // when this changes.
                    if (!object.Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }

        public OilRecord OilRecord
        {
            get { return Entity?.OilRecord; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OilRecord, value))
                    {
                        Entity.OilRecord = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilRecord);
                }
            }
        }

        public bool IsAutoApproved
        {
            get { return Entity?.IsAutoApproved ?? false; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAutoApproved, value))
                    {
                        Entity.IsAutoApproved = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAutoApproved);
                }
            }
        }

        public DischargeType DischargeType
        {
            // No entity reads as default(DischargeType), the enum's zero value.
            get { return Entity?.DischargeType ?? default(DischargeType); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeType, value))
                    {
                        Entity.DischargeType = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeType);
                }
            }
        }

        /// <summary>
        /// Holds another record of the same type; it is passed through only, with no child view
        /// model built for it.
        /// </summary>
        public FailureOfMonitoringControlDetail LinkedEventDetail
        {
            get { return Entity?.LinkedEventDetail; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LinkedEventDetail, value))
                    {
                        Entity.LinkedEventDetail = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LinkedEventDetail);
                }
            }
        }

        public string DischargeTypeId
        {
            get { return Entity?.DischargeTypeId; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.DischargeTypeId, value))
                    {
                        Entity.DischargeTypeId = value;
                        base.AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeTypeId);
                }
            }
        }

        /// <summary>
        /// View-model-only reference: assigning it raises a notification but neither marks dirty
        /// nor changes Entity.WasteDischargeDetail.
        /// </summary>
        public WasteDischargeDetailViewModel WasteDischarge
        {
            get { return _wasteDischarge; }
            set
            {
                _wasteDischarge = value;
                RaisePropertyChanged(() => WasteDischarge);
            }
        }

        /// <summary>
        /// Like WasteDischarge, replacing this child does not update Entity.OilRecord; only
        /// InitialisedWasteDischarge links the two.
        /// </summary>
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
        /// Starts from an empty record and passes true, the caller's isStartMarkingDirty and true
        /// to the base, so OnInitialised then creates both nested objects.
        /// </summary>
        public FailureOfMonitoringControlDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new FailureOfMonitoringControlDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Wraps an existing record with the base defaults; any nested objects already present are
        /// reused by the children.
        /// </summary>
        public FailureOfMonitoringControlDetailViewModel(FailureOfMonitoringControlDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        /// <summary>
        /// Like the two-argument form, but passes isNew on to the base.
        /// </summary>
        public FailureOfMonitoringControlDetailViewModel(FailureOfMonitoringControlDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
        /// <summary>
        /// Wraps a loaded record; a copy (<paramref name="isCopy"/>) is saved as a new record.
        /// </summary>
        public FailureOfMonitoringControlDetailViewModel(bool isCopy, FailureOfMonitoringControlDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, isCopy, isStartMarkingDirty, true)
        {
            // As in every constructor, the children are built only after the base has taken the
            // entity.
            OnInitialised();
        }
    }
}
