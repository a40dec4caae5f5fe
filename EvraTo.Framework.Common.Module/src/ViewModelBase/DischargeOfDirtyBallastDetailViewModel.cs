/*
 * Wraps a dirty-ballast discharge record for editing and saving, and owns three child view models
 * for its waste discharge, oil record and discharge-tank sections. Each constructor calls the base
 * wrapper and then builds the children. A child either wraps the sub-entity already on the record
 * or creates a new one, whose entity is then attached back to the record. Validation combines the
 * base result with every child's result. Saving first copies the tank child's entity onto the
 * record and then sends it through the vessel environmental service. Cleanup releases the children
 * before the base cleans up.
 */
using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;
using System.Threading;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
  
    public partial class DischargeOfDirtyBallastDetailViewModel: BaseEntityWrapper<DischargeOfDirtyBallastDetail>
    {

                                             
        /// <summary>
        /// Optional external check for the internal-waste section; when it is not assigned, the
        /// property below reads false.
        /// </summary>
        public Func<bool> ValidateInternalWasteDetail;
        /// <summary>
        /// Gets the is internal waste validate.
        /// </summary>
        /// <value>
        /// The is internal waste validate.
        /// </value>
        private bool IsInternalWasteValidate
        {
            get
            {
                return ValidateInternalWasteDetail != null && ValidateInternalWasteDetail();
            }
        }

        /// <summary>
        /// Validates this instance.
        /// </summary>
        public override bool Validate()
        {
            // The child check is the left operand of each line, so every child is validated even
            // after an earlier one fails. A child that is null counts as invalid.
            var isValid = true;
            isValid = (WasteDischarge != null && WasteDischarge.Validate()) && isValid;
            isValid = (OilRecordDetail != null && OilRecordDetail.Validate()) && isValid;
            isValid = (InternalWasteDetail != null && InternalWasteDetail.Validate()) && isValid;
            return base.Validate() && isValid;
        }

        protected async override Task<UpdateResponse<DischargeOfDirtyBallastDetail>> ExecuteSave(DischargeOfDirtyBallastDetail entity, CancellationToken token)
        {
            // Puts the tank child's current entity onto the wrapped record before the call, so the
            // saved record refers to that child's entity.
            if (InternalWasteDetail != null)
            {
                DischargeTankDetail = InternalWasteDetail.Entity;
            }
            var response = await VMService.DataService.VesselEnvManService.SaveDischargeOfDirtyBallast(entity,true, token);
            return response;
        }

        private bool _isInitialise;

        private void OnInitialised()
        {
            InitialisedWasteDischarge();
        }

        private void InitialisedWasteDischarge()
        {
                // Each child wraps the record's existing sub-entity when there is one, or starts
                // its own new one. The children are built first because the lines below read their
                // entities.
                WasteDischarge = WasteDischargeDetail == null ?
                new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty,true) :
                new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty, true);

                OilRecordDetail = OilRecord == null ? new OilRecordViewModel(NavigationContext, IsMarkDirty) : new OilRecordViewModel(OilRecord, NavigationContext, IsMarkDirty);
                InternalWasteDetail = DischargeTankDetail == null ? new InternalWasteDischargeViewModel(NavigationContext, IsMarkDirty) : new InternalWasteDischargeViewModel(DischargeTankDetail, NavigationContext, IsMarkDirty);
            
                // Attaches a newly created child's entity to the record so that record and child
                // share one object. These setters do nothing while Entity is null, and a change
                // here goes through AddConditionalIsDirty.
                if (WasteDischargeDetail == null && WasteDischarge != null)
                    WasteDischargeDetail = WasteDischarge.Entity;
                if (OilRecord == null && OilRecordDetail != null)
                    OilRecord = OilRecordDetail.Entity;
                if (DischargeTankDetail == null && InternalWasteDetail != null)
                    DischargeTankDetail = InternalWasteDetail.Entity;
        }

        #region Overriden Helper Methods
        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            // Detaches the external validator, then cleans up and drops each child before the base
            // cleanup.
            if (ValidateInternalWasteDetail != null)
            {
                ValidateInternalWasteDetail = null;
            }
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
            if (InternalWasteDetail != null)
            {
                InternalWasteDetail.Cleanup();
                InternalWasteDetail = null;
            }
            base.Cleanup();
        }
        #endregion

        #region Entity Mapping Properties
        /// <summary>
        /// Gets or sets the waste discharge detail.
        /// </summary>
        /// <value>
        /// The waste discharge detail.
        /// </value>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get
            {
                // Reads null when no entity is wrapped, and a set is then ignored.
                return Entity != null ? Entity.WasteDischargeDetail : null;
            }
            set
            {
                if (Entity != null)
                {
                    // Equals(a, b) here is the static object comparison, so null on either side is
                    // handled. Only a real change marks the record dirty. Assigning the same value
                    // still raises PropertyChanged without marking it dirty.
                    if (!Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }


        /// <summary>
        /// Gets or sets the oil record.
        /// </summary>
        /// <value>
        /// The oil record.
        /// </value>
        public OilRecord OilRecord
        {
            get
            {
                // Same pattern as WasteDischargeDetail: null without an entity, and only a changed
                // value marks the record dirty.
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

        /// <summary>
        /// Gets or sets the discharge tank detail.
        /// </summary>
        /// <value>
        /// The discharge tank detail.
        /// </value>
        public InternalWasteDischarge DischargeTankDetail
        {
            get
            {
                // Same pattern as WasteDischargeDetail. ExecuteSave and the initialisation
                // back-fill also write through this setter.
                return Entity != null ? Entity.DischargeTankDetail : null;
            }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DischargeTankDetail, value))
                    {
                        Entity.DischargeTankDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DischargeTankDetail);
                }
            }
        }

        /// <summary>
        /// Backing fields for the child view models, which are created in InitialisedWasteDischarge
        /// and released in Cleanup.
        /// </summary>
        private WasteDischargeDetailViewModel _wasteDischarge;
        private OilRecordViewModel _oilRecordDetail;
        private InternalWasteDischargeViewModel _internalWasteDetail;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is auto approved.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is auto approved; otherwise, <c>false</c>.
        /// </value>
        public bool IsAutoApproved
        {
            // Reads false when no entity is wrapped. A set with no entity is ignored, and only a
            // changed value marks the record dirty.
            get { return Entity != null ? Entity.IsAutoApproved : false; }
            set
            {
                if (Entity != null)
                {
                    if (Entity.IsAutoApproved != value)
                    {
                        Entity.IsAutoApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAutoApproved);
                }
            }
        }
        #endregion

        /// <summary>
        /// The child setters do no equality check and raise PropertyChanged on every assignment,
        /// including the null assignments made during Cleanup.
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

        public OilRecordViewModel OilRecordDetail
        {
            get { return _oilRecordDetail; }
            set
            {
                _oilRecordDetail = value;
                RaisePropertyChanged(() => OilRecordDetail);
            }
        }

        public InternalWasteDischargeViewModel InternalWasteDetail
        {
            get { return _internalWasteDetail; }
            set
            {
                _internalWasteDetail = value;
                RaisePropertyChanged(() => InternalWasteDetail);
            }
        }

        /// <summary>
        /// Wraps a fresh record. It passes true in the base argument position that the other
        /// constructor fills with isReadOnly.
        /// </summary>
        public DischargeOfDirtyBallastDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new DischargeOfDirtyBallastDetail(), context, true, isStartMarkingDirty, true)
        {
            // Runs after the base constructor so that Entity is set before the children read from
            // it and write back into it.
            OnInitialised();
        }
        /// <summary>
        /// Wraps a loaded record; with <paramref name="isReadOnly"/> set (a copy) it is saved as a new record.
        /// </summary>
        public DischargeOfDirtyBallastDetailViewModel(bool isReadOnly, DischargeOfDirtyBallastDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, isReadOnly, isStartMarkingDirty, true)
        {
            // Builds the children from the supplied record's sub-entities, creating any that are
            // missing.
            OnInitialised();
        }
    }
}
