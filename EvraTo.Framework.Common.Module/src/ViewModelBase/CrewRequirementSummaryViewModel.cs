using System;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Common.Enumerations;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// View model for managing and displaying a summary of crew requirement details.
    /// </summary>
    /// <remarks>
    /// This class provides properties and functionality for working with crew requirement summaries,
    /// including vessel information, personnel requirements, and change tracking capabilities.
    /// </remarks>
    public partial class CrewRequirementSummaryViewModel : BaseEntityWrapper<CrewRequirementSummary>
    {
        /// <summary>
        /// Backing field for RequirementStatusDescription, filled once from Status during
        /// initialisation and not refreshed when Status later changes.
        /// </summary>
        private string _requirementStatusDescription;
        /// <summary>
        /// Holds the comma-separated nationality text; it stays null when the entity has no
        /// nationalities, so bindings show nothing rather than an empty list.
        /// </summary>
        private string _nationalities;
        /// <summary>
        /// Computed once at initialisation; later edits to Entity.Nationalities do not update it.
        /// </summary>
        private bool _hasNationality;

        /// <summary>
        /// Gets or sets the name of the vessel associated with the crew requirement.
        /// </summary>
        /// <value>
        /// A string containing the name of the vessel, or null if not set.
        /// </value>
        public string VesselName
        {
            get => Entity?.VesselName;
            set
            {
                if (Entity != null)
                {
                    // Equals compares the values, so assigning the same string or date again
                    // neither marks the view model dirty nor rewrites the entity.
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    // The change notification is raised even when the value did not change, so
                    // bound controls re-read it after every assignment while an entity exists.
                    RaisePropertyChanged(() => VesselName);
                }
            }

        }

        /// <summary>
        /// Gets or sets the unique identifier for a crew requirement.
        /// </summary>
        /// <value>
        /// A string representing the unique identifier of the crew requirement, or null if not set.
        /// </value>
        public string CrewRequirementId
        {
            get => Entity?.CrewRequirementId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewRequirementId, value))
                    {
                        Entity.CrewRequirementId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewRequirementId);
                }
            }

        }

        /// <summary>
        /// Gets or sets the rank associated with the crew requirement.
        /// </summary>
        /// <value>
        /// A string representing the crew member's rank, or <c>null</c> if not specified.
        /// </value>
        /// <remarks>
        /// When setting this property, if the new value differs from the current value,
        /// the change will be tracked and the entity will be marked as dirty.
        /// </remarks>
        public string Rank
        {
            get => Entity?.Rank;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Rank, value))
                    {
                        Entity.Rank = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Rank);
                }
            }

        }

        /// <summary>
        /// Gets or sets the planning cell for the crew requirement.
        /// </summary>
        /// <value>
        /// A string value representing the planning cell, or null if not set.
        /// </value>
        public string PlanningCell
        {
            get => Entity?.PlanningCell;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningCell, value))
                    {
                        Entity.PlanningCell = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningCell);
                }
            }

        }

        /// <summary>
        /// Gets or sets the status value for the crew requirement.
        /// </summary>
        /// <value>
        /// An integer representing the current status. Refer to <see cref="RecruitmentStatus" /> for status values.
        /// Returns 0 when no entity is set.
        /// </value>
        public int Status
        {
            // With no entity this yields 0, which is also what the status lookup in OnInitialised
            // receives.
            get => Entity?.Status ?? 0;
            set
            {
                if (Entity != null)
                {
                    // Status is an int, so Equals boxes both sides; an int compared with an int
                    // still compares by value.
                    if (!Equals(Entity.Status, value))
                    {
                        Entity.Status = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Status);
                }
            }
        }

        /// <summary>
        /// Gets or sets the date the request was received.
        /// </summary>
        /// <value>
        /// The date when the request was received.
        /// </value>
        public DateTime? DateReceived
        {
            get => Entity?.DateReceived;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DateReceived, value))
                    {
                        Entity.DateReceived = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DateReceived);
                }
            }

        }
        /// <summary>
        /// Gets or sets a value indicating whether this crew requirement summary is critical and required.
        /// </summary>
        /// <value>
        /// <c>true</c> if the crew requirement is critical and required; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// When this property's value changes, the entity is marked as dirty if the new value
        /// differs from the current value, and the change is notified to all property observers.
        /// </remarks>
        public bool CriticalRequired
        {
            // A missing entity reads as false, the same as an explicit "not critical".
            get => Entity?.CriticalRequired ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CriticalRequired, value))
                    {
                        Entity.CriticalRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CriticalRequired);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether a US visa is required for this crew requirement summary.
        /// </summary>
        /// <value>
        /// <c>true</c> if the US visa is required; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// When this property is set to a different value than its current value,
        /// the change is tracked and the view model is marked as dirty to indicate
        /// that data has changed and may need to be saved.
        /// </remarks>
        public bool USVisaRequired
        {
            // A missing entity reads as false, so the UI cannot tell "no data" from "visa not
            // required".
            get => Entity?.USVisaRequired ?? false;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.USVisaRequired, value))
                    {
                        Entity.USVisaRequired = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => USVisaRequired);
                }
            }
        }

        /// <summary>
        /// Gets or sets the name of the recruiter assigned to this crew requirement.
        /// </summary>
        /// <value>
        /// The name of the recruiter assigned to this crew requirement, or <c>null</c> if no recruiter is assigned.
        /// </value>
        public string AssignedRecruiter
        {
            get => Entity?.AssignedRecruiter;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AssignedRecruiter, value))
                    {
                        Entity.AssignedRecruiter = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => AssignedRecruiter);
                }
            }
        }

        /// <summary>
        /// Gets or sets the exact date needed for crew requirement.
        /// </summary>
        /// <value>
        /// A string representation of the exact date needed, or null if not specified.
        /// </value>
        public string ExactDateNeeded
        {
            // This date is kept as text, so no date parsing or range check happens here.
            get => Entity?.ExactDateNeeded;
            set
            {
                if(Entity != null)
                {
                    if (!Equals(Entity.ExactDateNeeded, value))
                    {
                        Entity.ExactDateNeeded = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExactDateNeeded);
                }
            }

        }

        /// <summary>
        /// Gets or sets the nationality of the crew member.
        /// </summary>
        /// <value>
        /// A string representing the nationality of the crew member.
        /// </value>
        public string Nationality
        {
            get => Entity?.Nationality;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Nationality);
                }
            }
        }

        /// <summary>
        /// Gets or sets the planning horizon level for the crew requirement.
        /// </summary>
        /// <value>
        /// The planning horizon level as a string value, indicating the timeframe for crew planning.
        /// </value>
        public string PlanningHorizonLevel
        {
            get => Entity?.PlanningHorizonLevel;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningHorizonLevel, value))
                    {
                        Entity.PlanningHorizonLevel = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanningHorizonLevel);
                }
            }
        }

        /// <summary>
        /// Gets or sets the number of berths for the vessel.
        /// </summary>
        /// <value>
        /// The number of berths as an integer value, or <c>null</c> if not specified.
        /// </value>
        /// <remarks>
        /// When this property is set to a different value than the current value,
        /// the change is tracked and marks the entity as dirty to enable proper persistence.
        /// </remarks>
        public int? NumberOfberth
        {
            // Null means no berth count was given; it is distinct from 0.
            get => Entity?.NumberOfberth;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberOfberth, value))
                    {
                        Entity.NumberOfberth = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberOfberth);
                }
            }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="CrewRequirementSummaryViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context for navigating between views.</param>
        /// <param name="isStartMarkingDirty">
        /// Indicates whether the entity should be marked as dirty initially.
        /// </param>
        /// <remarks>
        /// This view model provides properties for interacting with crew requirements,
        /// including vessel information, personnel details, and requirement status.
        /// </remarks>
        public CrewRequirementSummaryViewModel(INavigationContext context, bool isStartMarkingDirty)
           : base(new CrewRequirementSummary(), context, true, isStartMarkingDirty, true)
        {

            // The base constructor has already stored a new empty entity, so the derived text
            // below reflects its default values: Status 0 and whatever Nationalities starts as.
            OnInitialised();
        }

        /// <summary>
        /// Initializes the view model by setting up requirement status description and nationalities.
        /// </summary>
        private void OnInitialised()
        {
            // The status is converted to its string form, for example Status 3 becomes "3",
            // because the enum name is looked up by that key text.
            RequirementStatusDescription = EnumsHelper.GetEnumNameFromKeyValue(typeof(RecruitmentStatus), Status.ToString());
            // SetNationalities and CheckIfHasNationalities both test the same conditions, so the
            // text and the flag agree after initialisation.
            SetNationalities();
            CheckIfHasNationalities();
        }

        /// <summary>
        /// Sets the nationalities property by converting the Entity's nationalities collection to a comma-separated string.
        /// </summary>
        /// <remarks>
        /// This method checks if crew requirement data exists and has any nationalities defined.
        /// If so, it converts the collection of nationality strings to a single comma-separated string
        /// and raises the property changed event for the Nationalities property.
        /// </remarks>
        private void SetNationalities()
        {
            // All three conditions must hold; a null or empty collection leaves _nationalities and
            // its notification untouched.
            if (Entity != null &&
                Entity.Nationalities != null &&
                Entity.Nationalities.Any())
            {
                // Two items "A" and "B" become "A, B"; a single item is shown without a separator.
                _nationalities = string.Join(", ",
                                    Entity.Nationalities.Select(nationality => nationality
                                                                               ).ToList());
                RaisePropertyChanged(() => Nationalities);
            }
        }

        /// <summary>
        /// Determines if the crew requirement has any nationalities specified and updates the HasNationality property.
        /// </summary>
        /// <remarks>
        /// This method checks whether the entity exists and contains any nationality information,
        /// then raises a property changed notification for UI binding purposes.
        /// </remarks>
        private void CheckIfHasNationalities()
        {
            // The flag is set directly on the field, so any logic in the HasNationality setter is
            // bypassed; the notification below then tells bindings to read it again.
            _hasNationality = Entity != null &&          
                             Entity.Nationalities != null &&           
                             Entity.Nationalities.Any();
            RaisePropertyChanged(() => HasNationality);
        }


        public string RequirementStatusDescription
        {
            get { return _requirementStatusDescription; }
            set
            {
                _requirementStatusDescription = value;
                RaisePropertyChanged(() => RequirementStatusDescription);
            }
        }

        public string Nationalities
        {
            get { return _nationalities; }
            set
            {
                _nationalities = value;
                RaisePropertyChanged(() => Nationalities);
            }
        }

        public bool HasNationality
        {
            get { return _hasNationality; }
            set
            {
                _hasNationality = value;
                RaisePropertyChanged(() => HasNationality);
            }
        }
    }
}
