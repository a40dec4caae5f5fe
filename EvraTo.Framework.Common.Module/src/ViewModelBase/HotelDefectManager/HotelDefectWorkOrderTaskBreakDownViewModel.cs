/*
 * Wraps one step of a defect work order task breakdown and manages the crew member responsible for
 * it. OnInitialised builds the display name, creates an onboard crew lookup that calls
 * SelectedCrew, and registers validations. A selection copies the crew details onto the step, and
 * clearing the selection resets them. Vessel id changes are passed on to the lookup. Cleanup
 * detaches ExternalChanges and cleans up the lookup.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    using System;
    using System.Linq.Expressions;
    using EvraTo.Contracts.Custom.HotelDefectManager;
    using EvraTo.Framework.Common.Module.ViewModel.Lookups;
    using EvraTo.Framework.Common.ViewModel;

    public partial class HotelDefectWorkOrderTaskBreakdownViewModel : BaseEntityWrapper<HotelDefectWorkOrderTaskBreakdown>
    {
        /// <summary>
        /// Listeners set this delegate directly; RaiseExternalChanges invokes it and Cleanup clears
        /// it.
        /// </summary>
        public Action ExternalChanges;
        private string _vesselId;
        private OnBoardCrewLookupControlViewModel _crewLookup;
        private DateTime? _proposedStartDate;
        private DateTime? _estimatedEndDate;
        private int _seqNo;
        private string _responsiblePerson;
        private CrewSearchResultViewModel _selected;
        public int _seqnumber;
        public DateTime? EstimatedCompletionDateTime
        {
            get
            {
                return this.Entity?.EstimatedCompletionDateTime;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!System.Object.Equals(this.Entity.EstimatedCompletionDateTime, value))
                    {
                        this.Entity.EstimatedCompletionDateTime = value;
                        this.AddConditionalIsDirty();
                        // This runs only when the value really changed, after the entity write and
                        // the dirty mark and before the notification.
                        OnEstimatedCompletionDateTimeChanged();
                    }

                    RaisePropertyChanged<DateTime?>(() => this.EstimatedCompletionDateTime);
                }
            }
        }
        #region Methods

        private void OnInitialised()
        {
            // The name is built from the last name first, for example "Smith, John"; with both
            // names empty the result is ", ".
            this.ResponsiblePerson = this.CrewLastName + ", " + this.CrewFirstName;
            // SelectedCrew is passed to the lookup as its selection callback.
            CrewLookup = new OnBoardCrewLookupControlViewModel(NavigationContext, SelectedCrew, false);

            this.CreateValidations();
        }

        private void CreateValidations()
        {
            // When ValidationRules is null no rules are registered and none of these checks run.
            if (this.ValidationRules != null)
            {
                // An empty string means valid, and any other text is the error shown for that
                // property.
                this.AddPropertyValidation<string>(() => StepDescription, () => string.IsNullOrWhiteSpace(StepDescription) ? "Step description cannot be blank" : string.Empty);
                this.AddPropertyValidation<DateTime?>(() => EstimatedCompletionDateTime, () => (EstimatedCompletionDateTime == null ? "Completion date cannot be blank." : string.Empty));
                this.AddPropertyValidation<string>(() => CrewId, () => string.IsNullOrWhiteSpace(CrewId) ? "Crew cannot be blank" : string.Empty);
            }
        }

        private void SelectedCrew(BaseScrollItem<OnboardCrewSearchResponseViewModel> selectedCrew)
        {
            if (selectedCrew != null && selectedCrew.Entity != null)
            {
                this.CrewId = selectedCrew.Entity.CrewId;
                this.ResponsiblePerson = selectedCrew.Entity.FullName;
                this.CrewFirstName = selectedCrew.Entity.FirstName;
                this.CrewLastName = selectedCrew.Entity.LastName;
                this.RankDescription = selectedCrew.Entity.RankShortCode;
                this.RankId = selectedCrew.Entity.Rank;   
            }
            else
            {
                // A null selection, or one without an entity, clears every crew field, so the
                // CrewId rule reports "Crew cannot be blank".
                this.CrewId = string.Empty;
                this.ResponsiblePerson = string.Empty;
                this.CrewFirstName = "";
                this.CrewLastName = "";
                this.RankDescription = string.Empty;
                this.RankId =null;
            }
        }

        private void OnVesselIdChanged()
        {
            if (CrewLookup != null)
            {
                // The backing field is read directly, and nothing happens until the lookup exists.
                this.CrewLookup.VesselId = this._vesselId;
            }
        }

        private void RaiseExternalChanges()
        {
            if (ExternalChanges != null)
            {
                ExternalChanges();
            }
        }

        #endregion
        public override void Cleanup()
        {
            // The delegate is cleared and the lookup is cleaned up before base.Cleanup, so neither
            // outlives this wrapper.
            this.ExternalChanges = null;
            if (this._crewLookup != null)
            {
                this._crewLookup.Cleanup();
                this._crewLookup = null;
            }

            base.Cleanup();
        }
    }
}
