using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Messages;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model over RiskAssessmentOfficeReview. Description is required, and saving and deleting
    /// go through VesselServiceCoreAPI, with separate messages for create, update and delete.
    /// </summary>
    public class RiskAssessmentOfficeReviewViewModel : BaseEntityWrapper<RiskAssessmentOfficeReview>
    {

        public string RavId
        {
            get => Entity?.RavId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RavId, value))
                    {
                        Entity.RavId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RavId);
                }
            }
        }

        public string VesId
        {
            get => Entity?.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => VesId);
                }
            }
        }

        public string RaaId
        {
            get => Entity?.RaaId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RaaId, value))
                    {
                        Entity.RaaId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => RaaId);
                }
            }
        }

        public string UpdatedBy
        {
            get => Entity?.UpdatedBy;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedBy, value))
                    {
                        Entity.UpdatedBy = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedBy);
                }
            }
        }

        public DateTime UpdatedDate
        {
            get => Entity?.UpdatedDate ?? DateTime.MinValue;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.UpdatedDate, value))
                    {
                        Entity.UpdatedDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => UpdatedDate);
                }
            }
        }

        public string Description
        {
            get => Entity?.Description;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Description);
                }
            }
        }

        public RiskAssessmentOfficeReviewViewModel(RiskAssessmentOfficeReview entity, INavigationContext context) : this(entity, context, true) { }
        public RiskAssessmentOfficeReviewViewModel(RiskAssessmentOfficeReview entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public RiskAssessmentOfficeReviewViewModel(INavigationContext context) : this(context, true) { }
        public RiskAssessmentOfficeReviewViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new RiskAssessmentOfficeReview(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }
        /// <summary>
        /// No validation rules are registered on this path.
        /// </summary>
        public RiskAssessmentOfficeReviewViewModel() { }

        private void OnInitialised()
        {
            CreateValidation();
        }

        /// <summary>
        /// Held only on the view model. It isn't written to the entity, doesn't mark the view model
        /// dirty and isn't saved. MVVM Light's Set raises PropertyChanged only when the value
        /// differs.
        /// </summary>
        private int _serialNumber;
        public int SerialNumber
        {
            get => _serialNumber;
            set
            {
                Set(() => SerialNumber, ref _serialNumber, value);
            }
        }

        #region Save , delete etc
        /// <summary>
        /// Creating and updating both use AddEditRAOfficeReview. The different wording comes only
        /// from GetSuccessCreateMessage and GetSuccessSaveMessage.
        /// </summary>
        protected override async Task<UpdateResponse<RiskAssessmentOfficeReview>> ExecuteSave(RiskAssessmentOfficeReview entity, CancellationToken token)
        {
            return await VMService.DataService.VesselServiceCoreAPI.AddEditRAOfficeReview(entity, false, token);
        }

        protected override string GetSuccessSaveMessage(RiskAssessmentOfficeReview entity)
        {
            return "Office review is updated successfully.";
        }

        protected override string GetSuccessCreateMessage(RiskAssessmentOfficeReview entity)
        {
            return "Office review is saved successfully.";
        }
        protected override string GetConfirmDeleteMessage(RiskAssessmentOfficeReview entity)
        {
            return "Are you sure you want to delete this office review ?";
        }

        protected override string GetSuccessDeleteMessage(RiskAssessmentOfficeReview entity)
        {
            return "Office review deleted successfully.";
        }

        /// <summary>
        /// Deletion is keyed on RaaId alone. Success returns an empty UpdateResponse with no entity
        /// in it. A null response or a false Result returns null to the base class.
        /// </summary>
        protected override async Task<UpdateResponse<RiskAssessmentOfficeReview>> ExecuteDelete(RiskAssessmentOfficeReview entity, CancellationToken token)
        {
            var deleteResult = await VMService.DataService.VesselServiceCoreAPI.DeleteRAOfficeReview(entity.RaaId, token);
            if (deleteResult != null && deleteResult.Result)
            {
                return new UpdateResponse<RiskAssessmentOfficeReview>();
            }
            return null;
        }
        #endregion

        #region Validation
        /// <summary>
        /// Whitespace-only descriptions are rejected as blank.
        /// </summary>
        private void CreateValidation()
        {
            AddPropertyValidation(() => Description, () => string.IsNullOrWhiteSpace(Description) ? "Description cannot be blank." : string.Empty);
        }
        #endregion
    }
}
