/*
 * Wraps a CrewDocumentSummary entity for data binding. Each entity-backed property reads through
 * to the entity. On set, it writes the entity, marks the wrapper dirty only when the value
 * actually changed, and raises a change notification. CrewFullName, the planning status short code
 * and description, and the date-only CreatedDateFilter are derived rather than stored, and are
 * computed once in OnInitialised right after the constructor creates a new entity.
 * GetPlanningStatusCommand loads the crew member's next assignment from the crewing data service
 * into CrewPlanningPreviewList, using CrewId and NextPlannedSetId. Cleanup releases that list and
 * the cached command before the base class cleans up.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Crew;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class CrewDocumentSummaryViewModel : BaseEntityWrapper<CrewDocumentSummary>
    {
        //References
        private string _crewFullName;
        /// <summary>
        /// Date-only copy of CreatedOnDate, taken once in OnInitialised.
        /// </summary>
        private DateTime? _createdDateFilter;
        /// <summary>
        /// Set together with the description field by SetStatusShortCode from PlanningStatusId, and
        /// left as is when no status matches.
        /// </summary>
        private string _planningStatusShortCode;
        private string _planningStatusDescription;
        /// <summary>
        /// Holds the next-assignment previews loaded by GetPlanningStatus; it is created in
        /// OnInitialised and set to null by Cleanup.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningPreviewList;

        //Commands
        RelayCommand _getPlanningStatusCommand;

        /// <summary>
        /// Every entity-backed property in this class follows one pattern. The getter returns null,
        /// or false for the bool, when there is no entity. The setter does nothing without an
        /// entity, calls AddConditionalIsDirty only when the value differs, and raises
        /// PropertyChanged either way.
        /// </summary>
        public string CrewId
        {
            get { return Entity != null ? Entity.CrewId : null; }
            set
            {
                if (Entity != null)
                {
                    // This is the static object.Equals, so null against null counts as unchanged
                    // and strings compare by value rather than by reference.
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised outside the change check, so bindings are notified on every set,
                    // including a set to the same value.
                    RaisePropertyChanged(() => this.CrewId);
                }
            }
        }

        public string CrewDocumentId
        {
            get { return Entity != null ? Entity.CrewDocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewDocumentId, value))
                    {
                        Entity.CrewDocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewDocumentId);
                }
            }
        }

        public string PCN
        {
            get { return Entity != null ? Entity.PCN : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PCN, value))
                    {
                        Entity.PCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PCN);
                }
            }
        }

        /// <summary>
        /// Changing the first, middle or last name does not refresh CrewFullName, because
        /// SetCrewFullName is only called from OnInitialised.
        /// </summary>
        public string CrewFirstName
        {
            get { return Entity != null ? Entity.CrewFirstName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewFirstName, value))
                    {
                        Entity.CrewFirstName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewFirstName);
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity != null ? Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewMiddleName, value))
                    {
                        Entity.CrewMiddleName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewMiddleName);
                }
            }
        }

        public string CrewLastName
        {
            get { return Entity != null ? Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewLastName, value))
                    {
                        Entity.CrewLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CrewLastName);
                }
            }
        }

        public string DocumentName
        {
            get { return Entity != null ? Entity.DocumentName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentName, value))
                    {
                        Entity.DocumentName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentName);
                }
            }
        }

        public string DocumentId
        {
            get { return Entity != null ? Entity.DocumentId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentId, value))
                    {
                        Entity.DocumentId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.DocumentId);
                }
            }
        }

        /// <summary>
        /// CreatedDateFilter is derived from this only in OnInitialised, so a later set here leaves
        /// the filter unchanged.
        /// </summary>
        public DateTime? CreatedOnDate
        {
            get { return Entity != null ? Entity.CreatedOnDate : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOnDate, value))
                    {
                        Entity.CreatedOnDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.CreatedOnDate);
                }
            }
        }

        public string MobilizationCell
        {
            get { return Entity != null ? Entity.MobilizationCell : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilizationCell, value))
                    {
                        Entity.MobilizationCell = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MobilizationCell);
                }
            }
        }

        public string MobilizationCellID
        {
            get { return Entity != null ? Entity.MobilizationCellID : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilizationCellID, value))
                    {
                        Entity.MobilizationCellID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MobilizationCellID);
                }
            }
        }

        public bool IsCrewLock
        {
            get { return Entity != null ? Entity.IsCrewLock : false; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsCrewLock, value))
                    {
                        Entity.IsCrewLock = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.IsCrewLock);
                }
            }
        }

        /// <summary>
        /// Setting this does not update PlanningStatusShortCode or PlanningStatusDescription;
        /// SetStatusShortCode must be called again to refresh them.
        /// </summary>
        public string PlanningStatusId
        {
            get { return Entity != null ? Entity.PlanningStatusId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanningStatusId, value))
                    {
                        Entity.PlanningStatusId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.PlanningStatusId);
                }
            }
        }

        public string Nationality
        {
            get { return Entity != null ? Entity.Nationality : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Nationality, value))
                    {
                        Entity.Nationality = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.Nationality);
                }
            }
        }

        /// <summary>
        /// GetPlanningStatus uses this value twice: it is sent as ServiceRecordId in the request,
        /// and it then filters the returned rows by their ServiceId.
        /// </summary>
        public string NextPlannedSetId
        {
            get { return Entity != null ? Entity.NextPlannedSetId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NextPlannedSetId, value))
                    {
                        Entity.NextPlannedSetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.NextPlannedSetId);
                }
            }
        }

        public string RecruiterName
        {
            get { return Entity != null ? Entity.RecruiterName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RecruiterName, value))
                    {
                        Entity.RecruiterName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RecruiterName);
                }
            }
        }

        public string MobilisedBy
        {
            get { return Entity != null ? Entity.MobilisedBy : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobilisedBy, value))
                    {
                        Entity.MobilisedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.MobilisedBy);
                }
            }
        }

        //Constructor
        public CrewDocumentSummaryViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new CrewDocumentSummary(), context, true, isStartMarkingDirty, true)
        {
            // The base constructor gets a freshly created entity, so the values derived here
            // reflect that entity as it stands at construction. Nothing shown recomputes them when
            // the entity's fields change later.
            OnInitialised();
        }

        /// <summary>
        /// CrewPlanningPreviewList must exist before GetPlanningStatus runs, since that method
        /// calls AddIsBusy on it directly. CreatedDateFilter keeps only the date part of
        /// CreatedOnDate: a timestamp at 14:30 becomes midnight of the same day, and null stays
        /// null.
        /// </summary>
        private void OnInitialised()
        {
            // Set CrewFullName...
            SetCrewFullName();
            SetStatusShortCode();

            //Intialise Crew Planning...
            this.CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>();

            //Created Date...
            this.CreatedDateFilter = this.CreatedOnDate?.Date;
            RaisePropertyChanged(() => this.CreatedDateFilter);
        }

        /// <summary>
        /// Get Planning Status Command.
        /// </summary>
        public RelayCommand GetPlanningStatusCommand =>
                    _getPlanningStatusCommand ?? (_getPlanningStatusCommand = new RelayCommand(GetPlanningStatus));

        /// <summary>
        /// Runs as async void from GetPlanningStatusCommand, so the command returns at the first
        /// await and the list fills in when the service responds. Returned rows are narrowed to
        /// those whose ServiceId equals NextPlannedSetId. For example, with NextPlannedSetId "S2"
        /// and rows for "S1" and "S2", only the "S2" row becomes a CrewPlanningPreviewViewModel. A
        /// null or empty result adds nothing.
        /// </summary>
        private async void GetPlanningStatus()
        {
            if (this.CrewPlanningPreviewList != null)
            {
                this.CrewPlanningPreviewList.Reset();
            }

            // The previous token is released before a new one is created, and the new token is
            // passed to the service call so this run's request can be cancelled through it.
            this.ReleaseCurrentCancelationToken();
            System.Threading.CancellationToken token = this.CreateCurrentCancelationToken();

            //Next Assignment...
            var crewNextAssignmentDetails = new List<CrewPlanningPreview>();

            //Set IsBusy...
            this.CrewPlanningPreviewList.AddIsBusy();

            //Data...
            try
            {
                // A cancelled request is swallowed and leaves the empty list created above, so
                // nothing is added. The busy marker is removed in finally whatever the outcome,
                // using ?. because Cleanup may have set the list to null while the call was
                // awaited.
                crewNextAssignmentDetails = await this.VMService.DataService.CrewingDataserviceAPI.GetCrewNextVesselDetails(
                    new CrewNextAssignmentRequest { CrewId = this.CrewId, ServiceRecordId = this.NextPlannedSetId }, token);
            }
            catch (OperationCanceledException) { }
            finally { this.CrewPlanningPreviewList?.RemoveIsBusy(); }

            //Filter...
            if (crewNextAssignmentDetails != null && crewNextAssignmentDetails.Any())
                crewNextAssignmentDetails = crewNextAssignmentDetails.Where(x => Equals(x.ServiceId, this.NextPlannedSetId)).ToList();

            //Convert...
            if (crewNextAssignmentDetails != null && crewNextAssignmentDetails.Any() && this.CrewPlanningPreviewList != null)
                this.CrewPlanningPreviewList.AddRange(crewNextAssignmentDetails.Select(x => new CrewPlanningPreviewViewModel(x, this.NavigationContext, false)).ToList());
        }

        /// <summary>
        /// Set CrewFullName...
        /// </summary>
        private void SetCrewFullName()
        {
            // The name is built only when the last name is non-blank. For example, last "Last",
            // first "First" and middle null give "Last, First " with a trailing space, since null
            // concatenates as empty. A blank last name gives an empty string even if a first name
            // exists.
            this.CrewFullName = string.IsNullOrWhiteSpace(this.CrewLastName) ? string.Empty :
                this.CrewLastName + ", " + this.CrewFirstName + " " + this.CrewMiddleName;
        }

        /// <summary>
        /// Set Status ShortCode...
        /// </summary>
        public void SetStatusShortCode()
        {
            // A null PlanningStatusId, or one matching none of the ten checked statuses, leaves
            // PlanningStatusShortCode and PlanningStatusDescription with whatever values they
            // already had. The method is public and can be called again after PlanningStatusId
            // changes.
            if (this.PlanningStatusId != null)
            {
                // Each branch compares against one CrewPlanningStatus member's key value. The
                // short code comes from that member's description and the description from its
                // enum name, so a match on StandBy sets PlanningStatusDescription to "StandBy".
                if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Available))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Available);
                    this.PlanningStatusDescription = CrewPlanningStatus.Available.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.BeenOffered))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.BeenOffered);
                    this.PlanningStatusDescription = CrewPlanningStatus.BeenOffered.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.NotAvailable))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.NotAvailable);
                    this.PlanningStatusDescription = CrewPlanningStatus.NotAvailable.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Joined))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Joined);
                    this.PlanningStatusDescription = CrewPlanningStatus.Joined.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Contracted))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Contracted);
                    this.PlanningStatusDescription = CrewPlanningStatus.Contracted.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.StandBy))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.StandBy);
                    this.PlanningStatusDescription = CrewPlanningStatus.StandBy.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.PreContracted))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.PreContracted);
                    this.PlanningStatusDescription = CrewPlanningStatus.PreContracted.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Finished_with_vessel))
                {
                    // The enum name is used as is, underscores included, so this description reads
                    // "Finished_with_vessel".
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Finished_with_vessel);
                    this.PlanningStatusDescription = CrewPlanningStatus.Finished_with_vessel.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Released))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Released);
                    this.PlanningStatusDescription = CrewPlanningStatus.Released.ToString();
                }
                else if (this.PlanningStatusId == EnumsHelper.GetKeyValue<CrewPlanningStatus>(CrewPlanningStatus.Off_Hire))
                {
                    this.PlanningStatusShortCode = EnumsHelper.GetDescription<CrewPlanningStatus>(CrewPlanningStatus.Off_Hire);
                    this.PlanningStatusDescription = CrewPlanningStatus.Off_Hire.ToString();
                }
            }
        }

        /// <summary>
        /// Cleanup...
        /// </summary>
        public override void Cleanup()
        {
            // The child list is cleaned up and dropped, and the cached command is cleared, before
            // base.Cleanup runs. A later read of GetPlanningStatusCommand builds a new command.
            if (this.CrewPlanningPreviewList != null)
            {
                this.CrewPlanningPreviewList.Cleanup();
                this.CrewPlanningPreviewList = null;
            }
            _getPlanningStatusCommand = null;

            base.Cleanup();
        }

        /// <summary>
        /// The backing-field properties from here on are display state held by this wrapper rather
        /// than the entity. Setting them always raises PropertyChanged but never calls
        /// AddConditionalIsDirty.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }

        public DateTime? CreatedDateFilter
        {
            get { return _createdDateFilter; }
            set
            {
                _createdDateFilter = value;
                RaisePropertyChanged(() => CreatedDateFilter);
            }
        }

        public string PlanningStatusShortCode
        {
            get { return _planningStatusShortCode; }
            set
            {
                _planningStatusShortCode = value;
                RaisePropertyChanged(() => PlanningStatusShortCode);
            }
        }

        public string PlanningStatusDescription
        {
            get { return _planningStatusDescription; }
            set
            {
                _planningStatusDescription = value;
                RaisePropertyChanged(() => PlanningStatusDescription);
            }
        }

        /// <summary>
        /// Cleanup sets this to null, which is why GetPlanningStatus checks it for null after its
        /// await.
        /// </summary>
        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewPlanningPreviewList
        {
            get { return _crewPlanningPreviewList; }
            set
            {
                _crewPlanningPreviewList = value;
                RaisePropertyChanged(() => CrewPlanningPreviewList);
            }
        }
    }
}
