/*
 * Holds the editable state of one task breakdown step. Entity-backed properties compare, write to
 * the entity, mark dirty, and then mostly call a Changed hook that forwards to
 * RaiseExternalChanges, so one listener hears about any edit to the step. View-model-only
 * properties go through Set and never reach the entity. VesselId is the one view-model property
 * with a follow-up action: a real change calls OnVesselIdChanged, which re-points the crew lookup.
 * The constructors choose between wrapping an existing entity and creating a blank one, and only
 * the blank path runs OnCreated before OnInitialised.
 */
using System;

using EvraTo.Contracts.Custom;
using EvraTo.Contracts.Custom.HotelDefectManager;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase.HotelDefectManager
{
    /// <summary>
    /// Wraps one work order step entity. Properties read from the entity write through to it, mark
    /// the wrapper dirty on a real change and, except HdtId and HdwId, notify ExternalChanges.
    /// SeqNo, ResponsiblePerson, Selected and the date fields live only on this view model.
    /// </summary>
    public partial class HotelDefectWorkOrderTaskBreakdownViewModel : BaseEntityWrapper<HotelDefectWorkOrderTaskBreakdown>
    {

        /// <summary>
        /// Not stored on the entity, so changing the vessel neither marks the step dirty nor raises
        /// ExternalChanges.
        /// </summary>
        public String VesselId
        {
            get { return _vesselId; }
            set
            {
                // Set returns true only when the value actually changed, so the crew lookup is
                // re-pointed only on a real vessel change.
                if (this.Set(() => VesselId, ref _vesselId, value))
                {
                    // MVVM Light's Set has already stored the field and raised PropertyChanged
                    // before returning true, so the handler reads the new VesselId.
                    OnVesselIdChanged();
                }
            }
        }
        /// <summary>
        /// Set compares references, so assigning the same lookup instance again raises nothing.
        /// </summary>
        public OnBoardCrewLookupControlViewModel CrewLookup
        {
            get { return _crewLookup; }
            set { this.Set(() => CrewLookup, ref _crewLookup, value); }
        }
        /// <summary>
        /// This date and EstimatedEndDate below are view-model fields. Changing them marks nothing
        /// dirty and raises no ExternalChanges.
        /// </summary>
        public DateTime? ProposedStartDate
        {
            get { return _proposedStartDate; }
            set { this.Set(() => ProposedStartDate, ref _proposedStartDate, value); }
        }
        public DateTime? EstimatedEndDate
        {
            get { return _estimatedEndDate; }
            set { this.Set(() => EstimatedEndDate, ref _estimatedEndDate, value); }
        }
        public String ResponsibleRankShortCode
        {
            get { return this.Entity != null ? this.Entity.ResponsibleRankShortCode : default(String); }
            set
            {
                // With no entity the setter does nothing and raises no notification, and the
                // getter returns null.
                if (this.Entity != null)
                {
                    // Dirty marking and ExternalChanges happen only when the value differs, but
                    // PropertyChanged is raised on every assignment so bindings refresh even for
                    // the same value. The setters below follow the same pattern.
                    if (!object.Equals(this.Entity.ResponsibleRankShortCode, value))
                    {
                        this.Entity.ResponsibleRankShortCode = value;
                        this.AddConditionalIsDirty();
                        this.OnResponsibleRankShortCodeChanged();
                    }
                    this.RaisePropertyChanged(() => ResponsibleRankShortCode );
                }
            }
        }
        public String HdtId
        {
            get { return this.Entity != null ? this.Entity.HdtId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HdtId, value))
                    {
                        this.Entity.HdtId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => HdtId );
                }
            }
        }
        public String HdwId
        {
            get { return this.Entity != null ? this.Entity.HdwId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.HdwId, value))
                    {
                        this.Entity.HdwId = value;
                        this.AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => HdwId );
                }
            }
        }
        public String StepDescription
        {
            get { return this.Entity != null ? this.Entity.StepDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.StepDescription, value))
                    {
                        this.Entity.StepDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnStepDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => StepDescription );
                }
            }
        }
        public String TaskDescription
        {
            get { return this.Entity != null ? this.Entity.TaskDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TaskDescription, value))
                    {
                        this.Entity.TaskDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnTaskDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => TaskDescription );
                }
            }
        }
        /// <summary>
        /// Only the id is stored here. The crew names are separate properties, so choosing a
        /// different person who changes CrewId, CrewFirstName and CrewLastName raises
        /// ExternalChanges three times, once from each setter.
        /// </summary>
        public String CrewId
        {
            get { return this.Entity != null ? this.Entity.CrewId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewId, value))
                    {
                        this.Entity.CrewId = value;
                        this.AddConditionalIsDirty();
                        this.OnCrewIdChanged();
                    }
                    this.RaisePropertyChanged(() => CrewId );
                }
            }
        }
        /// <summary>
        /// RankId and RankDescription are independent setters. Updating one does not update the
        /// other.
        /// </summary>
        public String RankId
        {
            get { return this.Entity != null ? this.Entity.RankId : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankId, value))
                    {
                        this.Entity.RankId = value;
                        this.AddConditionalIsDirty();
                        this.OnRankIdChanged();
                    }
                    this.RaisePropertyChanged(() => RankId );
                }
            }
        }
        public String RankDescription
        {
            get { return this.Entity != null ? this.Entity.RankDescription : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RankDescription, value))
                    {
                        this.Entity.RankDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnRankDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => RankDescription );
                }
            }
        }
        /// <summary>
        /// Kept on the entity as a flag, so a deleted step still makes the wrapper dirty and still
        /// notifies ExternalChanges through its hook.
        /// </summary>
        public Boolean IsDeleted
        {
            get { return this.Entity != null ? this.Entity.IsDeleted : default(Boolean); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsDeleted, value))
                    {
                        this.Entity.IsDeleted = value;
                        this.AddConditionalIsDirty();
                        this.OnIsDeletedChanged();
                    }
                    this.RaisePropertyChanged(() => IsDeleted );
                }
            }
        }
        /// <summary>
        /// Kept on the view model only, so changing it never marks the entity dirty.
        /// </summary>
        public Int32 SeqNo
        {
            get { return _seqNo; }
            set { this.Set(() => SeqNo, ref _seqNo, value); }
        }
        /// <summary>
        /// Display text only. It is never written to the entity, so it is rebuilt from the crew
        /// names on initialisation and on each lookup selection.
        /// </summary>
        public String ResponsiblePerson
        {
            get { return _responsiblePerson; }
            set { this.Set(() => ResponsiblePerson, ref _responsiblePerson, value); }
        }
        /// <summary>
        /// View-model only. Assigning it does not write CrewId or the crew names here.
        /// </summary>
        public CrewSearchResultViewModel Selected
        {
            get { return _selected; }
            set { this.Set(() => Selected, ref _selected, value);}
        }
        /// <summary>
        /// This name and CrewLastName are what ResponsiblePerson is rebuilt from.
        /// </summary>
        public String CrewFirstName
        {
            get { return this.Entity != null ? this.Entity.CrewFirstName : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewFirstName, value))
                    {
                        this.Entity.CrewFirstName = value;
                        this.AddConditionalIsDirty();
                        this.OnCrewFirstNameChanged();
                    }
                    this.RaisePropertyChanged(() => CrewFirstName );
                }
            }
        }
        public String CrewLastName
        {
            get { return this.Entity != null ? this.Entity.CrewLastName : default(String); }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.CrewLastName, value))
                    {
                        this.Entity.CrewLastName = value;
                        this.AddConditionalIsDirty();
                        this.OnCrewLastNameChanged();
                    }
                    this.RaisePropertyChanged(() => CrewLastName );
                }
            }
        }
        /// <summary>
        /// Chains with dirty marking switched on from the start.
        /// </summary>
        public HotelDefectWorkOrderTaskBreakdownViewModel(HotelDefectWorkOrderTaskBreakdown entity, INavigationContext context) : this(entity, context, true)
        {
        }
    
        /// <summary>
        /// Wraps an existing entity, so OnCreated is skipped and only OnInitialised runs.
        /// </summary>
        public HotelDefectWorkOrderTaskBreakdownViewModel(HotelDefectWorkOrderTaskBreakdown entity, INavigationContext context, Boolean isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor, so Entity and NavigationContext are available to
            // it.
            OnInitialised();
        }

        public HotelDefectWorkOrderTaskBreakdownViewModel(INavigationContext context) : this(context, true)
        {
        }
    
        /// <summary>
        /// Wraps a new empty entity, so both creation and initialisation hooks run.
        /// </summary>
        public HotelDefectWorkOrderTaskBreakdownViewModel(INavigationContext context, Boolean isStartMarkingDirty) : base(new HotelDefectWorkOrderTaskBreakdown(), context, true, isStartMarkingDirty, true)
        {
            // Both hooks run after the blank entity is in place. OnCreated is empty in this part.
            OnCreated();
            OnInitialised();
        }

        /// <summary>
        /// Runs neither hook, so CrewLookup stays null and no validation rules are added.
        /// OnVesselIdChanged and Cleanup both allow for the null lookup.
        /// </summary>
        public HotelDefectWorkOrderTaskBreakdownViewModel()
        {
        }

        /// <summary>
        /// The Changed hooks from here down each just forward to RaiseExternalChanges. The setters
        /// call them only after the entity holds the new value and dirty marking has run, so a
        /// listener sees the updated entity.
        /// </summary>
        private void OnResponsibleRankShortCodeChanged()
        {
            RaiseExternalChanges();
        }

        private void OnStepDescriptionChanged()
        {
            RaiseExternalChanges();
        }

        private void OnTaskDescriptionChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCrewIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCrewRankChanged()
        {
            RaiseExternalChanges();
        }

        private void OnRankIdChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCrewLastNameChanged()
        {
            RaiseExternalChanges();
        }

        private void OnCrewFirstNameChanged()
        {
            RaiseExternalChanges();
        }

        private void OnRankDescriptionChanged()
        {
            RaiseExternalChanges();
        }

        private void OnEstimatedCompletionDateTimeChanged()
        {
            RaiseExternalChanges();
        }

        /// <summary>
        /// Deleting or restoring a step is reported exactly like a field edit.
        /// </summary>
        private void OnIsDeletedChanged()
        {
            RaiseExternalChanges();
        }

        /// <summary>
        /// Empty hook. It runs only for a new blank entity, before OnInitialised.
        /// </summary>
        private void OnCreated()
        {

        }
    }
}
