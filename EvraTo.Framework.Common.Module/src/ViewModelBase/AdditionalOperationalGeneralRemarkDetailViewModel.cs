/*
 * Wraps an additional operational general remark record and keeps one child view model for its
 * WasteDischargeDetail. The two constructors that take a navigation context run OnInitialised,
 * which wraps the existing detail or creates an empty one and writes it back into the record; the
 * parameterless constructor skips this step. Validate checks the child and the base rules
 * together. ExecuteSave sends the record to the vessel environmental management service, and
 * Cleanup releases the child before the base.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AdditionalOperationalGeneralRemarkDetailViewModel : BaseEntityWrapper<AdditionalOperationalGeneralRemarkDetail>
    {
        #region  Private Variable
        private bool _isInitialise;
        private WasteDischargeDetailViewModel _wasteDischarge;
        #endregion
        #region Constructors
        /// <summary>
        /// Builds no child view model, so WasteDischarge stays null and Validate returns false
        /// until one is assigned.
        /// </summary>
        public AdditionalOperationalGeneralRemarkDetailViewModel()
        {
        }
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
                        // Dirty tracking fires only when the flag actually changes, while
                        // PropertyChanged below is raised on every assignment as long as an entity
                        // exists.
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

            // A null child makes the result false; otherwise the child's Validate runs regardless
            // of the earlier value of valid.
            valid = (WasteDischarge != null && WasteDischarge.Validate()) && valid;

            // base.Validate is evaluated first and always runs.
            return base.Validate() && valid;
        }

        protected override async Task<UpdateResponse<AdditionalOperationalGeneralRemarkDetail>> ExecuteSave(
            AdditionalOperationalGeneralRemarkDetail entity, CancellationToken token)
        {
            // The entity passed in by the base save flow goes to the service with true as the
            // second argument.
            var response = await VMService.DataService.VesselEnvManService.SaveAdditionalOperationalGeneralRemark(entity, true, token);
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
            // Passes the parent's NavigationContext and IsMarkDirty to the child; an empty child
            // is made when the record has no detail.
            WasteDischarge = WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty,true) : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty,true);

            // Links the new child's Entity into the record so the saved record carries the same
            // object the child exposes.
            if (WasteDischargeDetail == null && WasteDischarge != null)
            {
                WasteDischargeDetail = WasteDischarge.Entity;
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // The child is cleaned up and nulled, which raises PropertyChanged, before the base
            // cleanup.
            if (WasteDischarge != null)
            {
                WasteDischarge.Cleanup();
                WasteDischarge = null;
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
        /// <summary>
        /// Wraps a fresh entity with true in the isNew position; isStartMarkingDirty is forwarded
        /// to the base and defaults to true.
        /// </summary>
        public AdditionalOperationalGeneralRemarkDetailViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new AdditionalOperationalGeneralRemarkDetail(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// Wraps a loaded record; a copy (<paramref name="isCopy"/>) is saved as a new record.
        /// </summary>
        public AdditionalOperationalGeneralRemarkDetailViewModel(bool isCopy, AdditionalOperationalGeneralRemarkDetail entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, isCopy, isStartMarkingDirty, true)
        {
            // Runs after the base has stored the given entity, so the child wraps that record's
            // own WasteDischargeDetail when it has one.
            OnInitialised();
        }
    }
}
