using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Wraps one VesselInspectionSummaries entity for the dashboard. It exposes three counts as
    /// LandingPageDetails tiles whose clicks all go to ActionCommandMethod, and it looks up the
    /// master and chief engineer on demand.
    /// </summary>
    public class VesselInspectionSummariesViewModel : BaseEntityWrapper<VesselInspectionSummaries>
    {
        #region Fields and Properties
        /// <summary>
        /// Set by the owning screen. Tiles hold ActionMethod rather than this delegate, so
        /// assigning or replacing it after construction still takes effect. While it is null, a
        /// tile click does nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        /// <summary>
        /// Built once in OnInitialised from InspectionsOverdue. Changing that property later does
        /// not update this tile's ValueData.
        /// </summary>
        public LandingPageDetails InspectionsOverdueCount { get; set; }
        /// <summary>
        /// Computed on every read from IsNextPositionAvailable. No change notification is raised
        /// for it, so a binding sees a new value only when it reads again.
        /// </summary>
        public KPI VesselPosition => IsNextPositionAvailable ? KPI.MultiViewEFlightVessel : KPI.AvemFocusVessel;
        /// <summary>
        /// Snapshot of FindingsOutstanding taken in OnInitialised.
        /// </summary>
        public LandingPageDetails AllOutStandingCount { get; set; }
        /// <summary>
        /// Snapshot of FindingsOverdue taken in OnInitialised.
        /// </summary>
        public LandingPageDetails AllOverDueCount { get; set; }

        #region Extra properties
        /// <summary>
        /// Selection flags for the dashboard tiles. This class never clears the other flags when
        /// one is set, so several can be true at once unless the caller resets them.
        /// </summary>
        bool _isTotalSelected;
        public bool IsTotalSelected
        {
            get => _isTotalSelected;
            set => Set(() => IsTotalSelected, ref _isTotalSelected, value);
        }

        bool _isDueSelected;
        public bool IsDueSelected
        {
            get => _isDueSelected;
            set => Set(() => IsDueSelected, ref _isDueSelected, value);
        }

        bool _isOverDueSelected;
        public bool IsOverDueSelected
        {
            get => _isOverDueSelected;
            set => Set(() => IsOverDueSelected, ref _isOverDueSelected, value);
        }

        bool _isOutStandingSelected;
        public bool IsOutStandingSelected
        {
            get => _isOutStandingSelected;
            set => Set(() => IsOutStandingSelected, ref _isOutStandingSelected, value);
        }

        bool _isOverDueWithFindingSelected;
        public bool IsOverDueWithFindingSelected
        {
            get => _isOverDueWithFindingSelected;
            set => Set(() => IsOverDueWithFindingSelected, ref _isOverDueWithFindingSelected, value);
        }

        bool _isTotalFindingSelected;
        public bool IsTotalFindingSelected
        {
            get => _isTotalFindingSelected;
            set => Set(() => IsTotalFindingSelected, ref _isTotalFindingSelected, value);
        }

        bool _isOutstandingFindingSelected;
        public bool IsOutstandingFindingSelected
        {
            get => _isOutstandingFindingSelected;
            set => Set(() => IsOutstandingFindingSelected, ref _isOutstandingFindingSelected, value);
        }

        bool _isOverDueFindingSelected;
        public bool IsOverDueFindingSelected
        {
            get => _isOverDueFindingSelected;
            set => Set(() => IsOverDueFindingSelected, ref _isOverDueFindingSelected, value);
        }

        bool _istotalActionSelected;
        public bool IsTotalActionSelected
        {
            get => _istotalActionSelected;
            set => Set(() => IsTotalActionSelected, ref _istotalActionSelected, value);
        }

        bool _isNewActionSelected;
        public bool IsNewActionSelected
        {
            get => _isNewActionSelected;
            set => Set(() => IsNewActionSelected, ref _isNewActionSelected, value);
        }
        #endregion
        #endregion
        #region Native Methods
        /// <summary>
        /// Handler for every tile. It reads ActionCommandMethod at click time, so the tiles never
        /// need rebuilding when the handler changes.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }
        #region Second Fleet
        /// <summary>
        /// Filled only by GetVesselMaster and not stored on the entity, so unlike ShipMaster it
        /// never marks the view model dirty.
        /// </summary>
        string _vesselMasterName;
        public string VesselMasterName
        {
            get => _vesselMasterName;
            set => Set(() => VesselMasterName, ref _vesselMasterName, value);
        }

        string _chiefEnggName;
        public string ChiefEnggName
        {
            get => _chiefEnggName;
            set => Set(() => ChiefEnggName, ref _chiefEnggName, value);
        }

        RelayCommand _vesselMasterCommand;
        public RelayCommand VesselMasterCommand
        {
            get
            {
                return _vesselMasterCommand
                    ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }

        /// <summary>
        /// Declared async void because RelayCommand takes an Action. Only
        /// OperationCanceledException is caught here; any other exception leaves this method after
        /// the busy count is released.
        /// </summary>
        private async void GetVesselMaster()
        {
            // Paired with RemoveIsBusy in finally, so the busy state is balanced on success,
            // cancellation and failure alike.
            AddIsBusy();

            // Drops the token of any earlier lookup before creating the one this call passes to
            // the service.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();
            List<DataServices.Shared.Contracts.Vessel.OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // A blank or whitespace VesselId skips the request. seniorOfficer then stays null
                // and both names are cleared below.
                if (!string.IsNullOrWhiteSpace(this.VesselId))
                {
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(this.VesselId, cancelToken);
                }

            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // A null result (blank id or cancelled request) and an empty list are treated the same
            // way: both names are reset to null.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Rank is matched against the enum's key value. If several officers share a rank,
                // the first one in the list wins; if none matches, the name becomes null.
                this.VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue())
                                                     .Select(x => x.FullName).FirstOrDefault();
                this.ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue())
                                                  .Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                this.VesselMasterName = null;
                this.ChiefEnggName = null;
            }
        }
        #endregion
        #endregion

        #region Extra Methods
        /// <summary>
        /// Drops the command, the outside handler and the tiles. Each tile holds a delegate bound
        /// to this instance, and clearing them releases those references before base.Cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_vesselMasterCommand != null)
            {
                _vesselMasterCommand = null;
            }

            if (this.ActionCommandMethod != null)
            {
                this.ActionCommandMethod = null;
            }

            if (this.InspectionsOverdueCount != null)
            {
                this.InspectionsOverdueCount.Cleanup();
                this.InspectionsOverdueCount = null;
            }

            if (this.AllOutStandingCount != null)
            {
                this.AllOutStandingCount.Cleanup();
                this.AllOutStandingCount = null;
            }

            if (this.AllOverDueCount != null)
            {
                this.AllOverDueCount.Cleanup();
                this.AllOverDueCount = null;
            }

            base.Cleanup();
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Defaults isStartMarkingDirty to true.
        /// </summary>
        public VesselInspectionSummariesViewModel(VesselInspectionSummaries entity, INavigationContext context) : this(entity, context, true)
        {
        }

        /// <summary>
        /// Wraps an existing entity and passes false as the third base argument.
        /// </summary>
        public VesselInspectionSummariesViewModel(VesselInspectionSummaries entity, INavigationContext context, bool isStartMarkingDirty) : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        public VesselInspectionSummariesViewModel(INavigationContext context) : this(context, true)
        {
        }

        /// <summary>
        /// Creates a fresh VesselInspectionSummaries and passes true as the third base argument.
        /// </summary>
        public VesselInspectionSummariesViewModel(INavigationContext context, bool isStartMarkingDirty) : base(new VesselInspectionSummaries(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// Skips OnInitialised and supplies no entity. The three tiles stay null, and every wrapped
        /// getter returns null, 0 or false.
        /// </summary>
        public VesselInspectionSummariesViewModel()
        {
        }

        #region OnInitialised

        /// <summary>
        /// Each tile copies its count at this moment. For example, FindingsOverdue of 3 gives
        /// AllOverDueCount.ValueData 3 with type TotalsOverdues. Convert.ToInt32 on an int leaves
        /// the value unchanged.
        /// </summary>
        private void OnInitialised()
        {
            this.InspectionsOverdueCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.InspectionsOverdue),
                CommandData = ActionMethod,
                Type = InspectionsFilter.TotalsOverdue,
            };

            this.AllOutStandingCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.FindingsOutstanding),
                CommandData = ActionMethod,
                Type = InspectionsFilter.TotalsOutstanding
            };
            this.AllOverDueCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(this.FindingsOverdue),
                CommandData = ActionMethod,
                Type = InspectionsFilter.TotalsOverdues
            };

        }
        #endregion

        #region Entity wrapper

        #region VesselId

        /// <summary>
        /// Sets and gets the Vessel Id
        /// </summary>
        public string VesselId
        {
            get
            {
                return this.Entity?.VesselId;
            }
            set
            {
                // Shared setter rule for every wrapped property: with no entity the assignment is
                // ignored. The dirty flag is added only on a real change, but the change
                // notification is raised even when the value is the same.
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        #endregion


        #region VesselName

        /// <summary>
        /// Sets and gets the Vessel name
        /// </summary>
        public string VesselName
        {
            get
            {
                return this.Entity?.VesselName;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        #endregion

        #region VesselType

        /// <summary>
        /// Sets and gets the Vessel type
        /// </summary>
        public string VesselType
        {
            get
            {
                return this.Entity?.VesselType;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselType, value))
                    {
                        this.Entity.VesselType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselType);
                }
            }
        }

        #endregion

        #region VesselBuilt

        /// <summary>
        /// Sets and gets the Vessel built
        /// </summary>
        public DateTime? VesselBuilt
        {
            get
            {
                return this.Entity?.VesselBuilt;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselBuilt, value))
                    {
                        this.Entity.VesselBuilt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselBuilt);
                }
            }
        }

        #endregion

        #region VesselAge

        /// <summary>
        /// Sets and gets the Vessel age
        /// </summary>
        public string VesselAge
        {
            get
            {
                return this.Entity?.VesselAge;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.VesselAge, value))
                    {
                        this.Entity.VesselAge = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.VesselAge);
                }
            }
        }

        #endregion

        #region RiskProfile

        /// <summary>
        /// Sets and gets the Risk profile
        /// </summary>
        public int RiskProfile
        {
            get
            {
                // Returns 0 when there is no entity, which reads the same as a genuine zero. The
                // other int counts follow the same rule.
                return this.Entity?.RiskProfile ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.RiskProfile, value))
                    {
                        this.Entity.RiskProfile = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.RiskProfile);
                }
            }
        }

        #endregion

        #region TotalInspections

        /// <summary>
        /// Sets and gets the Total inspections
        /// </summary>
        public int TotalInspections
        {
            get
            {
                return this.Entity?.TotalInspections ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalInspections, value))
                    {
                        this.Entity.TotalInspections = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalInspections);
                }
            }
        }

        #endregion

        #region InspectionsDue

        /// <summary>
        /// Sets and gets the Inspections due
        /// </summary>
        public int InspectionsDue
        {
            get
            {
                return this.Entity?.InspectionsDue ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionsDue, value))
                    {
                        this.Entity.InspectionsDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionsDue);
                }
            }
        }

        #endregion

        #region InspectionsOverdue

        /// <summary>
        /// Sets and gets the Inspections overdue
        /// </summary>
        public int InspectionsOverdue
        {
            get
            {
                return this.Entity?.InspectionsOverdue ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionsOverdue, value))
                    {
                        this.Entity.InspectionsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionsOverdue);
                }
            }
        }

        #endregion

        #region InspectionsWithFindingsOutstanding

        /// <summary>
        /// Sets and gets the Inspections with findings outstanding
        /// </summary>
        public int InspectionsWithFindingsOutstanding
        {
            get
            {
                return this.Entity?.InspectionsWithFindingsOutstanding ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionsWithFindingsOutstanding, value))
                    {
                        this.Entity.InspectionsWithFindingsOutstanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionsWithFindingsOutstanding);
                }
            }
        }
        #endregion

        #region InspectionsWithFindingsOverdue

        /// <summary>
        /// Sets and gets the Inspections with findings overdue
        /// </summary>
        public int InspectionsWithFindingsOverdue
        {
            get
            {
                return this.Entity?.InspectionsWithFindingsOverdue ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.InspectionsWithFindingsOverdue, value))
                    {
                        this.Entity.InspectionsWithFindingsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.InspectionsWithFindingsOverdue);
                }
            }
        }
        #endregion

        #region TotalFindings

        /// <summary>
        /// Sets and gets the Total findings
        /// </summary>
        public int TotalFindings
        {
            get
            {
                return this.Entity?.TotalFindings ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalFindings, value))
                    {
                        this.Entity.TotalFindings = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalFindings);
                }
            }
        }

        #endregion

        #region FindingsOutstanding

        /// <summary>
        /// Sets and gets the Findings outstanding
        /// </summary>
        public int FindingsOutstanding
        {
            get
            {
                return this.Entity?.FindingsOutstanding ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingsOutstanding, value))
                    {
                        this.Entity.FindingsOutstanding = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FindingsOutstanding);
                }
            }
        }

        #endregion

        #region FindingsOverdue

        /// <summary>
        /// Sets and gets the Findings overdue
        /// </summary>
        public int FindingsOverdue
        {
            get
            {
                return this.Entity?.FindingsOverdue ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.FindingsOverdue, value))
                    {
                        this.Entity.FindingsOverdue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.FindingsOverdue);
                }
            }
        }

        #endregion

        #region TotalActions

        /// <summary>
        /// Sets and gets the Total actions
        /// </summary>
        public int TotalActions
        {
            get
            {
                return this.Entity?.TotalActions ?? 0;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.TotalActions, value))
                    {
                        this.Entity.TotalActions = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.TotalActions);
                }
            }
        }

        #endregion

        #region ShipMaster

        /// <summary>
        /// Sets and gets the Ship master
        /// </summary>
        public string ShipMaster
        {
            get
            {
                return this.Entity?.ShipMaster;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.ShipMaster, value))
                    {
                        this.Entity.ShipMaster = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => this.ShipMaster);
                }
            }
        }

        #endregion

        #region IsNextPositionAvailable

        /// <summary>
        /// Sets and gets the IsNextPositionAvailable
        /// </summary>
        public bool IsNextPositionAvailable
        {
            get
            {
                return this.Entity?.IsNextPositionAvailable ?? false;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(this.Entity.IsNextPositionAvailable, value))
                    {
                        this.Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    // Only this property is notified, although VesselPosition is derived from it.
                    RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        #endregion
        #endregion
        #endregion
    }

}
