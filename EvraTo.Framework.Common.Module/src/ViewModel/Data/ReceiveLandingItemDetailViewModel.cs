using System;
using System.Linq.Expressions;
using System.Threading.Tasks;
using EvraTo.DataServices.Shared.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Contracts.Custom.LandingForm;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    /// <summary>
    /// This class is used for Receive Landing form item - report
    /// </summary>
    public class ReceiveLandingItemDetailViewModel : LandingFormDetailViewModel
    {
        public ReceiveLandingItemDetailViewModel()
        {
        }

        /// <summary>Creates a view model for an existing entity.</summary>
        public ReceiveLandingItemDetailViewModel(LandingFormDetail entity, INavigationContext context)
            : base(entity, context)
        {
        }

        /// <summary>Creates a view model for an existing entity.</summary>
        public ReceiveLandingItemDetailViewModel(LandingFormDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, isStartMarkingDirty)
        {
        }

        /// <summary>Creates a view model for a new entity.</summary>
        public ReceiveLandingItemDetailViewModel(INavigationContext context)
            : base(context)
        {
        }

        /// <summary>Creates a view model for a new entity.</summary>
        public ReceiveLandingItemDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
            : base(context, isStartMarkingDirty)
        {
        }

        /// <summary>
        /// Execute the save
        /// </summary>
        protected async override Task<EvraTo.DataServices.Shared.Contracts.UpdateResponse<EvraTo.Contracts.Custom.LandingForm.LandingFormDetail>> ExecuteSave(EvraTo.Contracts.Custom.LandingForm.LandingFormDetail entity, System.Threading.CancellationToken token)
        {
            // Routes the save through the receive-landing service call, so this form keeps its own
            // save path separate from the base landing-form detail save.
            return await VMService.DataService.VesselPMSService.AddEditReceiveLandingFormDetail(entity, token);
        }

        /// <summary>
        /// Create Validation
        /// </summary>
        protected override void CreateValidations()
        {
            // Received date is required; an empty string from the validator means the value is
            // valid.
            base.AddPropertyValidation(() => ReceivedDate, () => !ReceivedDate.HasValue ? "Received date cannot be blank." : string.Empty);
            // The base validations are registered after this rule, so they add to it rather than
            // replace it.
            base.CreateValidations();
        }
    }
}
