/*
 * Wraps a ballasting or fuel tank cleaning record and keeps three child view models, one each for
 * its WasteDischargeDetail, OilRecord and CleaningTankDetail. After the base constructor stores
 * Entity, InitialisedWasteDischarge wraps each existing sub-object or creates an empty one and
 * links new ones back into the record. Validate combines all three children with the base rules.
 * Before saving, ExecuteSave copies the internal waste child's Entity into CleaningTankDetail,
 * then sends the record to the vessel environmental management service. Cleanup drops the external
 * validation delegate and all three children before the base cleanup.
 */
using System;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class BallastingCleaningFuelTankDetailViewModel : BaseEntityWrapper<BallastingCleaningFuelTankDetail>
    {
        #region  Private Variable
        /// <summary>
        /// Optional delegate set from outside; IsInternalWasteValidate invokes it when present, and
        /// Cleanup clears it so the wrapper no longer holds it.
        /// </summary>
        public Func<bool> ValidateInternalWasteDetail = default;
        private bool _isInitialise;
        private WasteDischargeDetailViewModel _wasteDischarge;
        private OilRecordViewModel _oilRecordDetail;
        private InternalWasteDischargeViewModel _internalWasteDetail;
        #endregion
        #region Constructors
        #endregion
        #region Local Invoker Method

        /// <summary>
        /// False when no delegate has been assigned, otherwise whatever the delegate returns.
        /// </summary>
        private bool IsInternalWasteValidate => ValidateInternalWasteDetail != null && ValidateInternalWasteDetail();

        #endregion

        #region Properties

        /// <summary>
        /// Sets and gets the WasteDischargeDetail property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public WasteDischargeDetail WasteDischargeDetail
        {
            get
            {
                return Entity?.WasteDischargeDetail;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
                }
            }
        }

        /// <summary>
        /// Sets and gets the OilRecord property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public OilRecord OilRecord
        {
            get
            {
                return Entity?.OilRecord;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.OilRecord, value))
                    {
                        Entity.OilRecord = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OilRecord);
                }
            }
        }

        /// <summary>
        /// Sets and gets the CleaningTankDetail property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public InternalWasteDischarge CleaningTankDetail
        {
            get
            {
                return Entity?.CleaningTankDetail;
            }
            set
            {
                if (Entity != null)
                {
                    // Change detection uses object.Equals, so reassigning the same instance skips
                    // dirty tracking but still raises PropertyChanged.
                    if (!object.Equals(Entity.CleaningTankDetail, value))
                    {
                        Entity.CleaningTankDetail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CleaningTankDetail);
                }
            }
        }

        /// <summary>
        /// Sets and gets the IsAutoApproved property.
        /// Changes to that property's value raise the PropertyChanged event. 
        /// </summary>
        public bool IsAutoApproved
        {
            get
            {
                // Reads false when no entity is wrapped.
                return Entity != null ? Entity.IsAutoApproved : false;
            }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IsAutoApproved, value))
                    {
                        Entity.IsAutoApproved = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsAutoApproved);
                }
            }
        }

        #endregion

        #region BaseViewModel Overrides

        /// <summary>
        ///Validates business rules and stores if there are broken rules.
        /// </summary>
        /// <returns></returns>
        public override bool Validate()
        {
            bool valid = true;

            // Each child's Validate runs even after an earlier failure, because it sits left of
            // '&& valid'; any null child makes the result false. Example: a failing WasteDischarge
            // sets valid to false, yet OilRecordDetail and InternalWasteDetail are still
            // validated.
            valid = (WasteDischarge != null && WasteDischarge.Validate()) && valid;
            valid = (OilRecordDetail != null && OilRecordDetail.Validate()) && valid;
            valid = (InternalWasteDetail != null && InternalWasteDetail.Validate()) && valid;


            // base.Validate always runs first, then is combined with the children's result.
            return base.Validate() && valid;
        }

        protected override async Task<UpdateResponse<BallastingCleaningFuelTankDetail>> ExecuteSave(
            BallastingCleaningFuelTankDetail entity, CancellationToken token)
        {
            // Before saving, sets CleaningTankDetail on the wrapped Entity to the child's current
            // Entity, so the record carries the object the child exposes even if it changed after
            // construction; skipped when the child is null.
            if (InternalWasteDetail != null)
            {
                CleaningTankDetail = InternalWasteDetail.Entity;
            }
            // The given entity goes to the service with true as the second argument, and the
            // response is returned unchanged.
            var response = await VMService.DataService.VesselEnvManService.SaveBallastingCleaningFuelTankDetail(entity, true, token);
            return response;
        }
        #endregion

        #region Methods
        private void OnInitialised()
        {
            InitialisedWasteDischarge();
        }

        private void InitialisedWasteDischarge()
        {
            // All three children are built the same way: wrap the existing sub-object or create an
            // empty one, passing NavigationContext and IsMarkDirty.
            WasteDischarge = WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty,true) : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty, true);
            OilRecordDetail = OilRecord != null ? new OilRecordViewModel(OilRecord, NavigationContext, IsMarkDirty) : new OilRecordViewModel(NavigationContext, IsMarkDirty);
            InternalWasteDetail = CleaningTankDetail != null ? new InternalWasteDischargeViewModel(CleaningTankDetail, NavigationContext, IsMarkDirty) : new InternalWasteDischargeViewModel(NavigationContext, IsMarkDirty);

            // Writes each newly created child's Entity back through the setters, so record and
            // child share one object; each such assignment passes through AddConditionalIsDirty
            // and raises PropertyChanged.
            if (WasteDischargeDetail == null && WasteDischarge != null)
            {
                WasteDischargeDetail = WasteDischarge.Entity;
            }

            if (OilRecord == null && OilRecordDetail != null)
            {
                OilRecord = OilRecordDetail.Entity;
            }
            if (CleaningTankDetail == null && InternalWasteDetail != null)
            {
                CleaningTankDetail = InternalWasteDetail.Entity;
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The delegate is dropped first, then each child is cleaned up and nulled, and
            // base.Cleanup runs last.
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
            // Finally do the base implementation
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
        /// isStartMarkingDirty has no default here, unlike the copy constructor; the fresh entity
        /// is passed with true in the isNew position.
        /// </summary>
        public BallastingCleaningFuelTankDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty)
            : base(new BallastingCleaningFuelTankDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Wraps a loaded record; a copy (<paramref name="isCopy"/>) is saved as a new record.
        /// </summary>
        public BallastingCleaningFuelTankDetailViewModel(bool isCopy, BallastingCleaningFuelTankDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, isCopy, isStartMarkingDirty, true)
        {
            // Runs after the base has stored the given record, so the children wrap its existing
            // sub-objects where present.
            OnInitialised();
        }
    }
}
