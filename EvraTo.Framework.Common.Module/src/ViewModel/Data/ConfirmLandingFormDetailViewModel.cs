/*
 * Landing form detail view model for the confirm step: it adds required-field rules on top of the
 * base rules and sends saves to the confirm call. CreateValidations registers its own rules before
 * calling the base. Each rule returns an empty string when the value passes and a message
 * otherwise. ExecuteSave replaces the base save with VesselPMSService.ConfirmLandingFormDetail and
 * returns its response.
 */
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.LandingForm;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EnumsHelper = EvraTo.DataServices.Shared.Enumerations.EnumsHelper;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class ConfirmLandingFormDetailViewModel : LandingFormDetailViewModel
    {
        /// <summary>
        /// Parameterless constructor; it only chains to the base default constructor.
        /// </summary>
        public ConfirmLandingFormDetailViewModel()
        {
        }

        /// <summary>Creates a view model for an existing entity.</summary>
        public ConfirmLandingFormDetailViewModel(LandingFormDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>Creates a view model for an existing entity.</summary>
        public ConfirmLandingFormDetailViewModel(LandingFormDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
        }

        /// <summary>Creates a view model for a new entity.</summary>
        public ConfirmLandingFormDetailViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>Creates a view model for a new entity.</summary>
        public ConfirmLandingFormDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(context, isStartMarkingDirty)
        {
        }

        protected override void CreateValidations()
        {
            // The landing type is read once, when the rules are built, so the forwarding-agent
            // rules exist only for non-calibration types as of that moment.
            if (this.MlaIdLandingType != EnumsHelper.GetKeyValue(Enumerations.LandingFormType.LandingForCalibration))
            {
                AddPropertyValidation(() => this.ForwardingAgentName, () => string.IsNullOrWhiteSpace(this.ForwardingAgentName) ? "To cannot be blank." : string.Empty);
                // Passes when NotInCompanyList is true or a company id is present, so outside the
                // company list a blank id is allowed.
                AddPropertyValidation(() => this.ForwardingAgentCmpId, () => (NotInCompanyList || !string.IsNullOrWhiteSpace(this.ForwardingAgentCmpId)) ? string.Empty : "Company cannot be blank.");
            }


            AddPropertyValidation(() => this.LandedWithAgentName, () => string.IsNullOrWhiteSpace(this.LandedWithAgentName) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.LandedWithAgentPosition, () => string.IsNullOrWhiteSpace(this.LandedWithAgentPosition) ? "Position cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.LandedWithAgentCmpId, () => string.IsNullOrWhiteSpace(this.LandedWithAgentCmpId) ? "Company cannot be blank." : string.Empty);
            // Same pattern with SupplierNotInCompanyList. The label is chosen inside the lambda on
            // each check: calibration gives 'Service Provider', warehouse gives 'Warehouse',
            // samples gives 'Samples', and any other type gives an empty label, producing "''
            // company cannot be blank."
            AddPropertyValidation(() => this.SupplierAgentCmpId, () => (SupplierNotInCompanyList || !string.IsNullOrWhiteSpace(this.SupplierAgentCmpId)) ? string.Empty : string.Format("'{0}' company cannot be blank.", this.MlaIdLandingType == EnumsHelper.GetKeyValue(Enumerations.LandingFormType.LandingForCalibration) ? "Service Provider" : this.MlaIdLandingType == EnumsHelper.GetKeyValue(Enumerations.LandingFormType.LandingToWarehouse) ? "Warehouse" : this.MlaIdLandingType == EnumsHelper.GetKeyValue(Enumerations.LandingFormType.LandingForSamplesOrOthers) ? "Samples" : string.Empty));
            AddPropertyValidation(() => this.SupplierAgentName, () => string.IsNullOrWhiteSpace(this.SupplierAgentName) ? "Name cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.ResponsiblePersonId, () => string.IsNullOrWhiteSpace(this.ResponsiblePersonId) ? "Responsibility cannot be blank." : string.Empty);
            AddPropertyValidation(() => this.Comment, () => string.IsNullOrWhiteSpace(this.Comment) ? Messages.CommentBlankMessage : string.Empty);
           
            // Base rules are registered after this class's rules.
            base.CreateValidations();
        }
        /// <summary>
        /// Overrides only the save target; the entity is passed unchanged to the confirm call.
        /// </summary>
        protected override async Task<UpdateResponse<LandingFormDetail>> ExecuteSave(LandingFormDetail entity, CancellationToken token)
        {
            return await base.VMService.DataService.VesselPMSService.ConfirmLandingFormDetail(entity, token);
        }
    }
}
