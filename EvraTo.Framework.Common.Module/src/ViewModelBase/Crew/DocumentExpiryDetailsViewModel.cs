/*
 * Wraps a DocumentExpiryDetails entity for data binding. Most members are accessors over Entity:
 * they read null, or false, when there is no entity, and they ignore writes in that case. A write
 * calls AddConditionalIsDirty only when the value really changes, but PropertyChanged is raised on
 * every write. Read-only properties derive a display name, a day count and date-only values from
 * those accessors. GetPlanningStatusCommand loads planning preview rows for a crew id through the
 * data service and replaces CrewPlanningPreviewList with them, cancelling through the base class
 * token between runs. Cleanup drops the command and the list before the base cleanup runs.
 */
#region Using Directives

using GalaSoft.MvvmLight.Command;
using SD.LLBLGen.Pro.ORMSupportClasses;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using EvraTo.Framework.Common.DataServiceContracts.Custom.Crew;
using EvraTo.Framework.Common.ViewModel;
using Custom = EvraTo.Contracts.Custom.Crew;
using Services = EvraTo.Framework.Common.Services;

#endregion

// ReSharper disable once CheckNamespace
namespace EvraTo.Framework.Common.Module.ViewModelBase.Crew
{
    public partial class DocumentExpiryDetailsViewModel : BaseEntityWrapper<DocumentExpiryDetails>
    {
        /// <summary>
        /// Row number held only on the view model and never written to Entity, so changing it does
        /// not call AddConditionalIsDirty.
        /// </summary>
        private int _serialNumber;
        /// <summary>
        /// Null until GetPlanningStatus first runs. That method replaces the whole collection
        /// through the property setter rather than editing it in place, so bindings are notified of
        /// each new list. Cleanup sets it back to null.
        /// </summary>
        private SpecialisedObservableCollection<CrewPlanningPreviewViewModel> _crewPlanningPreviewList;
        /// <summary>
        /// Created lazily by GetPlanningStatusCommand and cleared in Cleanup, so reading the
        /// command after Cleanup builds a new one.
        /// </summary>
        private RelayCommand<string> _getPlanningStatusCommand;

        public int SerialNumber
        {
            get { return _serialNumber; }
            set { Set(() => SerialNumber, ref _serialNumber, value); }
        }

        /// <summary>
        /// Joins surname then forename with ", " and skips parts that are null or whitespace. For
        /// example, "Smith" and "John" give "Smith, John", a blank surname gives "John", and two
        /// blanks give an empty string. The CrewSurName and CrewForeName setters raise only their
        /// own names, so OnInitialised is where this property's notification is raised.
        /// </summary>
        public string CrewFullName => string.Join(", ", new[] { CrewSurName, CrewForeName }
                                        .Where(x => !string.IsNullOrWhiteSpace(x)));

        /// <summary>
        /// Whole days from today to the expiry date, with time of day dropped on both sides, so the
        /// division is always exact. An expiry seven days after today gives 7, an expiry today
        /// gives 0 and an expiry the day before today gives -1. The result is null when there is no
        /// expiry date.
        /// </summary>
        public int? DaysTillExpiry => !CrdExpiryDate.HasValue ? null : (int)(CrdExpiryDate.Value.Date - DateTime.Today).TotalDays;

        public SpecialisedObservableCollection<CrewPlanningPreviewViewModel> CrewPlanningPreviewList
        {
            get { return _crewPlanningPreviewList; }
            set { Set(() => CrewPlanningPreviewList, ref _crewPlanningPreviewList, value); }
        }

        /// <summary>
        /// Date part of CrdExpiryDate with the time removed, or null when there is no expiry date.
        /// </summary>
        public DateTime? ExpiryDate => CrdExpiryDate?.Date;

        /// <summary>
        /// Date part of CrdIssuedDate with the time removed, or null. Neither the CrdIssuedDate
        /// setter nor OnInitialised raises a notification for this name.
        /// </summary>
        public DateTime? IssuedDate => CrdIssuedDate?.Date;

        /// <summary>
        /// Built on first read and cached in the field. The command parameter is passed to
        /// GetPlanningStatus as the crew id.
        /// </summary>
        public RelayCommand<string> GetPlanningStatusCommand => _getPlanningStatusCommand ?? (_getPlanningStatusCommand = new RelayCommand<string>(GetPlanningStatus));

        /// <summary>
        /// Shows an empty busy list, fetches planning rows for the crew, then either replaces the
        /// list with wrapped rows or resets it. Each run first releases the previous run's token,
        /// so a new run can cancel a request that is still pending.
        /// </summary>
        private async void GetPlanningStatus(string crewId)
        {
            ReleaseCurrentCancelationToken();
            var token = CreateCurrentCancelationToken();
            // Puts an empty collection in place straight away, so rows from an earlier crew are
            // not shown while the new request is in flight.
            CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>();

            List<Custom.CrewPlanningPreview> data = null;
            // The busy marker goes on the list created just above. The finally block removes it
            // whether the call succeeds, is cancelled or throws.
            CrewPlanningPreviewList.AddIsBusy();
            try
            {
                // If the token is cancelled, the OperationCanceledException is caught below and
                // data stays null, which leads to the Reset branch.
                data = await VMService.DataService.CrewingDataserviceAPI.GetPlanningDetailsByCrewId(crewId, token);
            }
            catch (OperationCanceledException)
            {
                //Canceled due to cancelling of the current token and signing new CancelationTokenSource
            }
            finally
            {
                // The list can be null here because Cleanup may run during the await and set the
                // field to null.
                CrewPlanningPreviewList?.RemoveIsBusy();
            }

            // Only a non-empty result replaces the list. Each row is wrapped with this view
            // model's NavigationContext and false as the third argument.
            if (data != null && data.Any())
            {
                CrewPlanningPreviewList = new SpecialisedObservableCollection<CrewPlanningPreviewViewModel>(data
                                            .Select(x => new CrewPlanningPreviewViewModel(x, NavigationContext, false))
                                            .ToList());
            }
            else
            {
                // Reached when the result is null, empty or cancelled. The null check covers a
                // Cleanup that ran during the await.
                CrewPlanningPreviewList?.Reset();
            }
        }

        /// <summary>
        /// Releases what this view model holds before the base cleanup, which runs last.
        /// </summary>
        public override void Cleanup()
        {
            // Drops the cached command, so a later read of GetPlanningStatusCommand creates a new
            // instance.
            _getPlanningStatusCommand = null;

            if (_crewPlanningPreviewList != null)
            {
                _crewPlanningPreviewList.Cleanup();
                // Setting the field to null is what makes the null-conditional calls in
                // GetPlanningStatus skip work after cleanup.
                _crewPlanningPreviewList = null;
            }

            base.Cleanup();
        }

        #region Model Accessors
        #region CrewId

        /// <summary>
        /// Every accessor below follows this pattern. The getter reads from Entity. The setter does
        /// nothing at all, not even raise a notification, when Entity is null. It compares with
        /// object.Equals, writes and calls AddConditionalIsDirty only on a real change, and raises
        /// PropertyChanged even when the value is equal.
        /// </summary>
        public string CrewId
        {
            get { return Entity == null ? null : Entity.CrewId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewId, value))
                    {
                        Entity.CrewId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewId);
                }
            }
        }

        #endregion // CrewId
        #region CrewForeName

        /// <summary>
        /// Used by CrewFullName, whose notification this setter does not raise.
        /// </summary>
        public string CrewForeName
        {
            get { return Entity == null ? null : Entity.CrewForeName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewForeName, value))
                    {
                        Entity.CrewForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewForeName);
                }
            }
        }

        #endregion // CrewForeName
        #region CrewSurName

        /// <summary>
        /// Used by CrewFullName as its first part, before the forename.
        /// </summary>
        public string CrewSurName
        {
            get { return Entity == null ? null : Entity.CrewSurName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewSurName, value))
                    {
                        Entity.CrewSurName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewSurName);
                }
            }
        }

        #endregion // CrewSurName
        #region CrewPCN

        public string CrewPCN
        {
            get { return Entity == null ? null : Entity.CrewPCN; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrewPCN, value))
                    {
                        Entity.CrewPCN = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPCN);
                }
            }
        }

        #endregion // CrewPCN
        #region RankId

        public string RankId
        {
            get { return Entity == null ? null : Entity.RankId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankId, value))
                    {
                        Entity.RankId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankId);
                }
            }
        }

        #endregion // RankId
        #region CrdId

        public string CrdId
        {
            get { return Entity == null ? null : Entity.CrdId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrdId, value))
                    {
                        Entity.CrdId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrdId);
                }
            }
        }

        #endregion // CrdId
        #region DocId

        public string DocId
        {
            get { return Entity == null ? null : Entity.DocId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocId, value))
                    {
                        Entity.DocId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocId);
                }
            }
        }

        #endregion // DocId
        #region DocDesc

        public string DocDesc
        {
            get { return Entity == null ? null : Entity.DocDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocDesc, value))
                    {
                        Entity.DocDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocDesc);
                }
            }
        }

        #endregion // DocDesc
        #region DocRef

        public string DocRef
        {
            get { return Entity == null ? null : Entity.DocRef; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocRef, value))
                    {
                        Entity.DocRef = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocRef);
                }
            }
        }

        #endregion // DocRef
        #region CrdNumber

        /// <summary>
        /// OnInitialised writes through this setter to turn an empty string into null, so that
        /// normalisation also goes through AddConditionalIsDirty.
        /// </summary>
        public string CrdNumber
        {
            get { return Entity == null ? null : Entity.CrdNumber; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrdNumber, value))
                    {
                        Entity.CrdNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrdNumber);
                }
            }
        }

        #endregion // CrdNumber
        #region DocCountryId

        public string DocCountryId
        {
            get { return Entity == null ? null : Entity.DocCountryId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocCountryId, value))
                    {
                        Entity.DocCountryId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocCountryId);
                }
            }
        }

        #endregion // DocCountryId
        #region DocCountryDesc

        public string DocCountryDesc
        {
            get { return Entity == null ? null : Entity.DocCountryDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocCountryDesc, value))
                    {
                        Entity.DocCountryDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocCountryDesc);
                }
            }
        }

        #endregion // DocCountryDesc
        #region PrimaryDocument

        /// <summary>
        /// With no entity the getter returns false, which looks the same as an entity whose flag is
        /// false.
        /// </summary>
        public bool PrimaryDocument
        {
            get { return Entity != null && Entity.PrimaryDocument; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PrimaryDocument, value))
                    {
                        Entity.PrimaryDocument = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PrimaryDocument);
                }
            }
        }

        #endregion // PrimaryDocument
        #region CrdIssuedDate

        /// <summary>
        /// Source of IssuedDate. The comparison includes the time of day, so changing only the time
        /// still counts as a change and is written.
        /// </summary>
        public DateTime? CrdIssuedDate
        {
            get { return Entity == null ? null : Entity.CrdIssuedDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrdIssuedDate, value))
                    {
                        Entity.CrdIssuedDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrdIssuedDate);
                }
            }
        }

        #endregion // CrdIssuedDate
        #region CrdExpiryDate

        /// <summary>
        /// Source of DaysTillExpiry and ExpiryDate, but this setter raises only CrdExpiryDate.
        /// Because the comparison includes the time, a change of time alone counts as a change.
        /// </summary>
        public DateTime? CrdExpiryDate
        {
            get { return Entity == null ? null : Entity.CrdExpiryDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CrdExpiryDate, value))
                    {
                        Entity.CrdExpiryDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrdExpiryDate);
                }
            }
        }

        #endregion // CrdExpiryDate
        #region RankShortCode

        public string RankShortCode
        {
            get { return Entity == null ? null : Entity.RankShortCode; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankShortCode, value))
                    {
                        Entity.RankShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankShortCode);
                }
            }
        }

        #endregion // RankShortCode
        #region RankDesc

        public string RankDesc
        {
            get { return Entity == null ? null : Entity.RankDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RankDesc, value))
                    {
                        Entity.RankDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RankDesc);
                }
            }
        }

        #endregion // RankDesc
        #region SetId

        public string SetId
        {
            get { return Entity == null ? null : Entity.SetId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetId, value))
                    {
                        Entity.SetId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetId);
                }
            }
        }

        #endregion // SetId
        #region NatId

        public string NatId
        {
            get { return Entity == null ? null : Entity.NatId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }

        #endregion // NatId
        #region VesselId

        public string VesselId
        {
            get { return Entity == null ? null : Entity.VesselId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselId, value))
                    {
                        Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselId);
                }
            }
        }

        #endregion // VesselId
        #region VesselName

        public string VesselName
        {
            get { return Entity == null ? null : Entity.VesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselName, value))
                    {
                        Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselName);
                }
            }
        }

        #endregion // VesselName
        #region SetStartDate

        public DateTime? SetStartDate
        {
            get { return Entity == null ? null : Entity.SetStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetStartDate, value))
                    {
                        Entity.SetStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetStartDate);
                }
            }
        }

        #endregion // SetStartDate
        #region SetEndDate

        public DateTime? SetEndDate
        {
            get { return Entity == null ? null : Entity.SetEndDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SetEndDate, value))
                    {
                        Entity.SetEndDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SetEndDate);
                }
            }
        }

        #endregion // SetEndDate
        #region CurrentStatus

        public string CurrentStatus
        {
            get { return Entity == null ? null : Entity.CurrentStatus; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CurrentStatus, value))
                    {
                        Entity.CurrentStatus = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CurrentStatus);
                }
            }
        }

        #endregion // CurrentStatus
        #region PlanCellId

        public string PlanCellId
        {
            get { return Entity == null ? null : Entity.PlanCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanCellId, value))
                    {
                        Entity.PlanCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanCellId);
                }
            }
        }

        #endregion // PlanCellId
        #region PlanCellDesc

        public string PlanCellDesc
        {
            get { return Entity == null ? null : Entity.PlanCellDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlanCellDesc, value))
                    {
                        Entity.PlanCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlanCellDesc);
                }
            }
        }

        #endregion // PlanCellDesc
        #region MobCellId

        public string MobCellId
        {
            get { return Entity == null ? null : Entity.MobCellId; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobCellId, value))
                    {
                        Entity.MobCellId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobCellId);
                }
            }
        }

        #endregion // MobCellId
        #region MobCellDesc

        public string MobCellDesc
        {
            get { return Entity == null ? null : Entity.MobCellDesc; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MobCellDesc, value))
                    {
                        Entity.MobCellDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MobCellDesc);
                }
            }
        }

        #endregion // MobCellDesc
        #region PlannedVesselName

        public string PlannedVesselName
        {
            get { return Entity == null ? null : Entity.PlannedVesselName; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedVesselName, value))
                    {
                        Entity.PlannedVesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedVesselName);
                }
            }
        }

        #endregion // PlannedVesselName
        #region PlannedStartDate

        public DateTime? PlannedStartDate
        {
            get { return Entity == null ? null : Entity.PlannedStartDate; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PlannedStartDate, value))
                    {
                        Entity.PlannedStartDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PlannedStartDate);
                }
            }
        }

        #endregion // PlannedStartDate
        #region NumberofPlannedRecords

        /// <summary>
        /// Nullable values are compared as boxed values, so null against null counts as no change
        /// and null against 0 counts as a change.
        /// </summary>
        public int? NumberofPlannedRecords
        {
            get { return Entity == null ? null : Entity.NumberofPlannedRecords; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.NumberofPlannedRecords, value))
                    {
                        Entity.NumberofPlannedRecords = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NumberofPlannedRecords);
                }
            }
        }

        #endregion // NumberofPlannedRecords
        #region WarningDays

        public int? WarningDays
        {
            get { return Entity == null ? null : Entity.WarningDays; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WarningDays, value))
                    {
                        Entity.WarningDays = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => WarningDays);
                }
            }
        }

        #endregion // WarningDays
        #endregion // Model Accessors

        #region Constructor

        /// <summary>
        /// Wraps an existing entity and passes true as isStartMarkingDirty.
        /// </summary>
        public DocumentExpiryDetailsViewModel(DocumentExpiryDetails entity, Services.INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Passes false as the third base argument, whereas the constructor that creates a new
        /// entity passes true. Afterwards it runs OnInitialised.
        /// </summary>
        public DocumentExpiryDetailsViewModel(DocumentExpiryDetails entity, Services.INavigationContext context, bool isStartMarkingDirty)
         : base(entity, context, false, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        public DocumentExpiryDetailsViewModel(Services.INavigationContext context)
         : this(context, true)
        {
        }

        /// <summary>
        /// Creates a new DocumentExpiryDetails to wrap, then runs OnInitialised on it.
        /// </summary>
        public DocumentExpiryDetailsViewModel(Services.INavigationContext context, bool isStartMarkingDirty)
         : base(new DocumentExpiryDetails(), context, true, isStartMarkingDirty, true)
        {
            OnInitialised();
        }

        /// <summary>
        /// Passes no arguments to the base and skips OnInitialised, so the derived-property
        /// notifications and the CrdNumber normalisation do not happen.
        /// </summary>
        public DocumentExpiryDetailsViewModel()
        {
        }

        #endregion // Constructor

        #region Support Methods

        /// <summary>
        /// Raises change notifications for three derived properties that no setter raises. It then
        /// replaces an empty CrdNumber with null.
        /// </summary>
        private void OnInitialised()
        {
            RaisePropertyChanged(() => CrewFullName);
            RaisePropertyChanged(() => DaysTillExpiry);
            RaisePropertyChanged(() => ExpiryDate);

            // With no entity, CrdNumber reads as null and nothing is written.
            if (CrdNumber == "")
            {
                CrdNumber = null;
            }
        }

        #endregion
    }
}
