/*
 * Wraps an additional operational procedure template record and keeps one child view model for its
 * WasteDischargeDetail. Each constructor calls OnInitialised after the base has stored Entity, and
 * InitialiseData wraps the existing detail or creates an empty one and links it back into the
 * record. Validate, StartMarkingDirtyAll, ClearIsDirtyAll and Cleanup pass through to that child.
 * ExecuteSave sends the record to the vessel environmental management service, and the success
 * messages are built from the detail's discharge type.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class AdditionalOperationalProcedureTemplateDetailsResponseViewModel : BaseEntityWrapper<AdditionalOperationalProcedureTemplateDetailsResponse>
    {
        #region Private Variable
        /// <summary>
        /// Child wrapper for WasteDischargeDetail, created in InitialiseData and released in
        /// Cleanup.
        /// </summary>
        private WasteDischargeDetailViewModel _wasteDischargeModel;
        #endregion

        #region Constructors
       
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
                // Without an entity the assignment is ignored and nothing is raised.
                if (Entity != null)
                {
                    if (!object.Equals(Entity.WasteDischargeDetail, value))
                    {
                        Entity.WasteDischargeDetail = value;
                        // Dirty tracking only on a real change by object.Equals; the notification
                        // below fires on every assignment.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WasteDischargeDetail);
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

            // A missing child makes the result false; the child's Validate still runs because it
            // sits left of '&& valid'.
            valid = (WasteDischargeDetailModel != null && WasteDischargeDetailModel.Validate()) && valid;

            // base.Validate always runs, ahead of the combined child result.
            return base.Validate() && valid;
        }

        protected override async Task<UpdateResponse<AdditionalOperationalProcedureTemplateDetailsResponse>> ExecuteSave(
            AdditionalOperationalProcedureTemplateDetailsResponse entity, CancellationToken token)
        {
            // Sends the base flow's entity with true as the second argument and returns the
            // response unchanged.
            var response = await VMService.DataService.VesselEnvManService.SaveAdditionalOperationalProcedureTemplateDetails(entity, true, token);
            return response;
        }

        protected override string GetSuccessCreateMessage(AdditionalOperationalProcedureTemplateDetailsResponse entity)
        {
            // Empty string unless the wrapped Entity has a detail with a DischargeType; otherwise
            // the type's description followed by 'created successfully'.
            if (Entity != null && Entity.WasteDischargeDetail != null && Entity.WasteDischargeDetail.DischargeType.HasValue)
            {
                return string.Format("{0} created successfully", EnumsHelper.GetDescription(Entity.WasteDischargeDetail.DischargeType.Value));
            }
            return string.Empty;
        }

        protected override string GetSuccessSaveMessage(AdditionalOperationalProcedureTemplateDetailsResponse entity)
        {
            // Same conditions as the create message, with 'updated' wording.
            if (Entity != null && Entity.WasteDischargeDetail != null && Entity.WasteDischargeDetail.DischargeType.HasValue)
            {
                return string.Format("{0} updated successfully", EnumsHelper.GetDescription(Entity.WasteDischargeDetail.DischargeType.Value));
            }
            return string.Empty;
        }
        #endregion

        #region Methods
        private void OnInitialised()
        {
            InitialiseData();
        }

        private void InitialiseData()
        {
            // Wraps the existing detail or makes an empty child, sharing NavigationContext and
            // IsMarkDirty with the parent.
            WasteDischargeDetailModel = WasteDischargeDetail != null ? new WasteDischargeDetailViewModel(WasteDischargeDetail, NavigationContext, IsMarkDirty,true) : new WasteDischargeDetailViewModel(NavigationContext, IsMarkDirty,true);

            // A new child's Entity is written into the record through the setter, so the record
            // saved is the one holding the child's object; this runs AddConditionalIsDirty and
            // raises PropertyChanged.
            if (WasteDischargeDetail == null && WasteDischargeDetailModel != null)
            {
                WasteDischargeDetail = WasteDischargeDetailModel.Entity;
            }
        }

        public void StartMarkingDirtyAll()
        {
            // Parent first, then the child when present.
            SetStartMarkDirty();
            if (WasteDischargeDetailModel != null)
            {
                WasteDischargeDetailModel.SetStartMarkDirty();
            }
        }

        public void ClearIsDirtyAll()
        {
            // Parent first, then the child when present, matching StartMarkingDirtyAll.
            ClearIsDirty();
            if (WasteDischargeDetailModel != null)
            {
                WasteDischargeDetailModel.ClearIsDirty();
            }
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Child cleanup and nulling happen before base.Cleanup.
            if (WasteDischargeDetailModel != null)
            {
                WasteDischargeDetailModel.Cleanup();
                WasteDischargeDetailModel = null;
            }
            
            // Finally do the base implementation
            base.Cleanup();
        }
        #endregion

        public WasteDischargeDetailViewModel WasteDischargeDetailModel
        {
            get { return _wasteDischargeModel; }
            set
            {
                _wasteDischargeModel = value;
                RaisePropertyChanged(() => WasteDischargeDetailModel);
            }
        }

        /// <summary>
        /// Starts from an empty entity with true in the isNew position and forwards
        /// isStartMarkingDirty, which defaults to true.
        /// </summary>
        public AdditionalOperationalProcedureTemplateDetailsResponseViewModel(EvraTo.Framework.Common.Services.INavigationContext context, bool isStartMarkingDirty = true)
            : base(new AdditionalOperationalProcedureTemplateDetailsResponse(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Relies on the base's two-argument constructor for every setting other than entity and
        /// context.
        /// </summary>
        public AdditionalOperationalProcedureTemplateDetailsResponseViewModel(AdditionalOperationalProcedureTemplateDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
            OnInitialised();
        }

        public AdditionalOperationalProcedureTemplateDetailsResponseViewModel(AdditionalOperationalProcedureTemplateDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            // Runs after base(entity, context, isNew) has stored the entity, so the child wraps
            // its existing detail when present.
            OnInitialised();
        }
    }
}
