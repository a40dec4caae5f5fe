/*
 * Wraps an office review record for binding, writing each field through to the entity and marking
 * the wrapper dirty only on real changes. Besides the entity fields it carries a SerialNumber that
 * lives only on the view model. The constructors pass the entity to the base first and then
 * register the Description rule. The four overrides supply fixed texts for updating, creating,
 * confirming deletion and deleting.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.CommandWpf;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model over RiskAssessmentOfficeReview. Description is required, and saving and deleting
    /// go through VesselServiceCoreAPI, with separate messages for create, update and delete.
    /// </summary>
    public partial class RiskAssessmentOfficeReviewViewModel : BaseEntityWrapper<RiskAssessmentOfficeReview>
    {

        public string RavId
        {
            // With no Entity this reads as null, and assignments are dropped without notification.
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

        /// <summary>
        /// ExecuteDelete sends RaaId as the key, so the value held here decides which record a
        /// delete targets. A null RaaId is passed along unchanged.
        /// </summary>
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

        /// <summary>
        /// Text is stored exactly as typed, including surrounding spaces. The validation rule
        /// rejects only null, empty or whitespace-only values and does not trim.
        /// </summary>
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
            // Validation is registered after the base holds the entity, so the Description rule
            // reads the wrapped record.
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
        /// Held in a field rather than on the entity, so it is never sent with a save. MVVM Light's
        /// Set notifies only on a change and does not call AddConditionalIsDirty, so renumbering
        /// never marks the record dirty.
        /// </summary>
        public int SerialNumber
        {
            get => _serialNumber;
            set
            {
                Set(() => SerialNumber, ref _serialNumber, value);
            }
        }

        #region Save , delete etc

        protected override string GetSuccessSaveMessage(RiskAssessmentOfficeReview entity)
        {
            // Fixed text with the entity argument unused. The update wording here differs from the
            // create wording below.
            return "Office review is updated successfully.";
        }

        protected override string GetSuccessCreateMessage(RiskAssessmentOfficeReview entity)
        {
            return "Office review is saved successfully.";
        }
        protected override string GetConfirmDeleteMessage(RiskAssessmentOfficeReview entity)
        {
            // The confirmation text is fixed and does not name the review being deleted.
            return "Are you sure you want to delete this office review ?";
        }

        protected override string GetSuccessDeleteMessage(RiskAssessmentOfficeReview entity)
        {
            return "Office review deleted successfully.";
        }

        #endregion
        #region Validation
        #endregion
    }
}
