/*
 * Wraps a dashboard response entity for one vessel for data binding. The vessel fields and status
 * counts read through to Entity and write back with change notification and dirty tracking.
 * OnInitialised turns each count into a LandingPageDetails tile; every tile gets the Paramters
 * dictionary and has its command routed through ActionMethod to the ActionCommandMethod callback.
 * The master and chief engineer names are fetched lazily by ShowSeniorOfficerDetailCommand and
 * cached in _onBoardSeniorOfficer. OnInitialised must run after Entity is set, because it reads
 * the counts and the built date from it. Cleanup releases the dictionary, the cached officers and
 * the tiles before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Contracts.Custom.OfficeManagementOfChange;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using OfficeManagementOfChangeDashboardResponse = EvraTo.Framework.Common.Model.Marine.OfficeMoc.OfficeManagementOfChangeDashboardResponse;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    [Obsolete("Use EvraTo.Framework.Common.Module.ViewModel.OfficeManagementOfChange.OfficeManagementOfChangeDashboardResponseViewModel instead")]
    public partial class OfficeManagementOfChangeDashboardResponseViewModel : BaseEntityWrapper<OfficeManagementOfChangeDashboardResponse>
    {
        /// <summary>
        /// Backing fields for the ten dashboard tiles. OnInitialised builds each one and Cleanup
        /// releases it, and each property setter raises PropertyChanged without comparing values.
        /// </summary>
        private LandingPageDetails _approvalPending;
        private LandingPageDetails _ready;
        private LandingPageDetails _inProgress;
        private LandingPageDetails _completed;
        private LandingPageDetails _temporaryClosed;
        private LandingPageDetails _permanentClosed;
        private LandingPageDetails _requestForChange;
        private LandingPageDetails _openEscalations;
        private LandingPageDetails _approvedEscalations;
        private LandingPageDetails _expiredPermits;

        /// <summary>
        /// Callback that receives the tile passed to ActionMethod; while it is null, ActionMethod
        /// does nothing. Tiles point at ActionMethod, not at this field, and the field is read only
        /// at call time, so assigning it after OnInitialised still takes effect.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #region Mapped Properties

        /// <summary>
        /// Created on the first read of ShowSeniorOfficerDetailCommand and reused afterwards.
        /// </summary>
        private RelayCommand _showSeniorOfficerDetailCommand;
        /// <summary>
        /// Cached result of the senior officer lookup; while it is non-null,
        /// ShowSeniorOfficerDetail makes no further service call. It stays null after a cancelled
        /// or null-returning lookup, so the next run of the command retries.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Vessel.OnboardSeniorOfficer>
        _onBoardSeniorOfficer;
        /// <summary>
        /// Display names built from the cached officers as surname, a space, then forename. Both
        /// stay null until a lookup returns at least one officer.
        /// </summary>
        private string _vesselMasterName;
        private string _chiefEnggName;

        #region VesselId

        /// <summary>
        /// Every mapped property follows this pattern: reads pass through to Entity, and writes are
        /// ignored entirely while Entity is null. A different value is copied to Entity and marks
        /// the wrapper dirty through AddConditionalIsDirty. PropertyChanged is raised even when the
        /// value is unchanged, so writing the same value again notifies without dirtying.
        /// </summary>
        public string VesselId
        {
            get => Entity?.VesselId;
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
        #endregion

        #region VesselName

        public string VesselName
        {
            get => Entity?.VesselName;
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

        #endregion

        #region VesselDescription

        public string VesselDescription
        {
            get => Entity?.VesselDescription;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        #endregion

        #region VesselBuildDate

        /// <summary>
        /// OnInitialised reads this once to compute VesselAge, so changing it afterwards leaves
        /// VesselAge as it was.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get => Entity?.VesselBuiltDate;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        #endregion
        #region IsNextPositionAvailable

        public bool IsNextPositionAvailable
        {
            // Reads false while Entity is null, so a missing entity and an unset flag look the
            // same to a binding.
            get => Entity != null && Entity.IsNextPositionAvailable;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }

        #endregion

        #region RequestForChange

        public int RequestForChangeCount
        {
            // Each count getter returns 0 while Entity is null. OnInitialised copies these values
            // into the tiles at that moment, so a tile built before Entity is set shows 0, and
            // later count changes do not update ValueData.
            get => Entity?.RequestForChangeCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.RequestForChangeCount, value))
                    {
                        Entity.RequestForChangeCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RequestForChangeCount);
                }
            }
        }

        #endregion

        #region ApprovalPending

        public int ApprovalPendingCount
        {
            get => Entity?.ApprovalPendingCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovalPendingCount, value))
                    {
                        Entity.ApprovalPendingCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovalPendingCount);
                }
            }
        }

        #endregion

        #region Ready

        public int ReadyCount
        {
            get => Entity?.ReadyCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ReadyCount, value))
                    {
                        Entity.ReadyCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ReadyCount);
                }
            }
        }

        #endregion

        #region InProgress

        public int InProgressCount
        {
            get => Entity?.InProgressCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.InProgressCount, value))
                    {
                        Entity.InProgressCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => InProgressCount);
                }
            }
        }

        #endregion

        #region Completed

        public int CompletedCount
        {
            get => Entity?.CompletedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CompletedCount, value))
                    {
                        Entity.CompletedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CompletedCount);
                }
            }
        }

        #endregion

        #region TemporaryClosed

        public int TemporaryClosedCount
        {
            get => Entity?.TemporaryClosedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.TemporaryClosedCount, value))
                    {
                        Entity.TemporaryClosedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => TemporaryClosedCount);
                }
            }
        }

        #endregion

        #region PermanentClosed

        public int PermanentClosedCount
        {
            get => Entity?.PermanentClosedCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PermanentClosedCount, value))
                    {
                        Entity.PermanentClosedCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PermanentClosedCount);
                }
            }
        }

        #endregion

        #region ExpiredPermit

        public int ExpiredPermitCount
        {
            get => Entity?.ExpiredPermitCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ExpiredPermitCount, value))
                    {
                        Entity.ExpiredPermitCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ExpiredPermitCount);
                }
            }
        }

        #endregion

        #region OpenEscalation

        public int OpenEscalationsCount
        {
            get => Entity?.OpenEscalationsCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OpenEscalationsCount, value))
                    {
                        Entity.OpenEscalationsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OpenEscalationsCount);
                }
            }
        }

        #endregion

        #region ApprovedEscalation

        public int ApprovedEscalationsCount
        {
            get => Entity?.ApprovedEscalationsCount ?? 0;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ApprovedEscalationsCount, value))
                    {
                        Entity.ApprovedEscalationsCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ApprovedEscalationsCount);
                }
            }
        }

        #endregion

        // CUSTOM CODE REGION - BEGIN
        private void OnInitialised()
        {
            // Builds all tile state from the current Entity, so Entity must be set first.
            // VesselAge is derived here once from VesselBuiltDate by the shared helper.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // An existing dictionary is reused rather than replaced, so it must not already hold
            // these three keys. Dictionary.Add throws ArgumentException on a duplicate key, which
            // means running this method twice on one instance with the same dictionary throws
            // here.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            // The flag is stored as a boxed bool, so readers of the dictionary must cast it from
            // object.
            Paramters.Add("IsVesselClickedKey", true);
            // Each tile pairs one count with its MOCLandingType and that enum's description text,
            // and gets the Paramters dictionary and ActionMethod as its command. For example, a
            // RequestForChangeCount of 4 yields a tile with ValueData 4 and Type RequestForChange;
            // Convert.ToInt32 on an int returns the same value.
            RequestForChange = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(RequestForChangeCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.RequestForChange),
                Type = MOCLandingType.RequestForChange,
                ParametersData = Paramters
            };
            ApprovalPending = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ApprovalPendingCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.ApprovalPending),
                Type = MOCLandingType.ApprovalPending,
                ParametersData = Paramters
            };
            // The Ready, InProgress and Completed tiles map to the Implementation enum members, so
            // their Type names differ from the property names. Keep this pairing when adding or
            // renaming tiles.
            Ready = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ReadyCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationReady),
                Type = MOCLandingType.ImplementationReady,
                ParametersData = Paramters
            };
            InProgress = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(InProgressCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationInProgress),
                Type = MOCLandingType.ImplementationInProgress,
                ParametersData = Paramters
            };
            Completed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(CompletedCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.ImplementationCompleted),
                Type = MOCLandingType.ImplementationCompleted,
                ParametersData = Paramters
            };
            TemporaryClosed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(TemporaryClosedCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.TemporaryClosed),
                Type = MOCLandingType.TemporaryClosed,
                ParametersData = Paramters
            };
            PermanentClosed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(PermanentClosedCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.PermanentClosed),
                Type = MOCLandingType.PermanentClosed,
                ParametersData = Paramters
            };
            ExpiredPermits = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ExpiredPermitCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.ExpiredPermits),
                Type = MOCLandingType.ExpiredPermits,
                ParametersData = Paramters
            };
            OpenEscalations = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OpenEscalationsCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.OpenEscalations),
                Type = MOCLandingType.OpenEscalations,
                ParametersData = Paramters
            };
            ApprovedEscalations = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ApprovedEscalationsCount),
                CommandData = ActionMethod,
                Description = EnumsHelper.GetDescription(MOCLandingType.ApprovedEscalations),
                Type = MOCLandingType.ApprovedEscalations,
                ParametersData = Paramters
            };
        }

        /// <summary>
        /// Lazily creates one RelayCommand bound to ShowSeniorOfficerDetail. No CanExecute
        /// condition is given, so the command is always enabled.
        /// </summary>
        public RelayCommand ShowSeniorOfficerDetailCommand => _showSeniorOfficerDetailCommand ?? (_showSeniorOfficerDetailCommand = new RelayCommand(ShowSeniorOfficerDetail));

        /// <summary>
        /// Loads the on-board senior officers for VesselId the first time it runs and derives the
        /// master and chief engineer names from them. Later runs return at once while the cache
        /// holds a list.
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {
            if (_onBoardSeniorOfficer == null)
            {
                // The busy marker is added before the call and removed after the try block, so it
                // is removed after a successful call and after a cancellation.
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // This token is the one handed to the service call, and a cancellation through it
                // ends the attempt quietly with the cache still null.
                var token = CreateCurrentCancelationToken();
                try
                {
                    _onBoardSeniorOfficer =
                                await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);
                    // An empty list is still cached, so an empty result also stops later lookups
                    // while leaving both names unset.
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // Takes the first officer whose Rank equals the key of
                        // OnBoardCrewRank.Master and joins surname and forename with a space. With
                        // surname X and forename Y the name is "X Y". If no officer has that rank,
                        // both parts are null and the name becomes a single space.
                        VesselMasterName =
                                    _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master))
                                        .Select(x => x.SurName).FirstOrDefault() + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.ForeName).FirstOrDefault();
                        // Same lookup for the chief engineer rank. The two names are set
                        // independently, so one can be a single space while the other is filled.
                        ChiefEnggName =
                                    _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer))
                                        .Select(x => x.SurName).FirstOrDefault() + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.ForeName).FirstOrDefault();
                    }

                }
                catch (OperationCanceledException)
                {
                }

                RemoveIsBusy();
            }
        }
        /// <summary>
        /// Single entry point for every tile's command; it forwards the tile to whatever
        /// ActionCommandMethod holds at call time.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// Releases references in a fixed order. The parameter dictionary and the officer cache go
        /// first. Each tile is then cleaned and cleared through its property, which raises
        /// PropertyChanged, and base.Cleanup runs last.
        /// </summary>
        public override void Cleanup()
        {

            // The field is cleared directly, so no PropertyChanged is raised for Paramters.
            if (_paramters != null)
            {
                _paramters = null;
            }
            // Clearing the cache means a later run of ShowSeniorOfficerDetail would query the
            // service again.
            if (_onBoardSeniorOfficer != null)
            {
                _onBoardSeniorOfficer = null;
            }
            // Each tile is cleaned before its property is set to null. The null checks skip tiles
            // that were never built or were already released, so Cleanup can run before
            // OnInitialised or more than once.
            if (RequestForChange != null)
            {
                RequestForChange.Cleanup();
                RequestForChange = null;
            }
            if (ApprovalPending != null)
            {
                ApprovalPending.Cleanup();
                ApprovalPending = null;
            }
            if (Ready != null)
            {
                Ready.Cleanup();
                Ready = null;
            }
            if (InProgress != null)
            {
                InProgress.Cleanup();
                InProgress = null;
            }
            if (Completed != null)
            {
                Completed.Cleanup();
                Completed = null;
            }
            if (TemporaryClosed != null)
            {
                TemporaryClosed.Cleanup();
                TemporaryClosed = null;
            }
            if (PermanentClosed != null)
            {
                PermanentClosed.Cleanup();
                PermanentClosed = null;
            }
            if (ExpiredPermits != null)
            {
                ExpiredPermits.Cleanup();
                ExpiredPermits = null;
            }
            if (OpenEscalations != null)
            {
                OpenEscalations.Cleanup();
                OpenEscalations = null;
            }
            if (ApprovedEscalations != null)
            {
                ApprovedEscalations.Cleanup();
                ApprovedEscalations = null;
            }
            base.Cleanup();

        }

        private Dictionary<string, object> _paramters;
        private bool _isSelected;
        /// <summary>
        /// Backing field for VesselAge, set in OnInitialised from VesselBuiltDate.
        /// </summary>
        private int _vesselAge;

        private bool _isChecked;
        #endregion

        /// <summary>
        /// Unlike the mapped properties, these plain properties store their values on the wrapper
        /// itself. They raise PropertyChanged on every set without comparing values and never mark
        /// the wrapper dirty.
        /// </summary>
        public string VesselMasterName
        {
            get { return _vesselMasterName; }
            set
            {
                _vesselMasterName = value;
                RaisePropertyChanged(() => VesselMasterName);
            }
        }

        public string ChiefEnggName
        {
            get { return _chiefEnggName; }
            set
            {
                _chiefEnggName = value;
                RaisePropertyChanged(() => ChiefEnggName);
            }
        }

        /// <summary>
        /// Parameter dictionary given to every tile. OnInitialised creates it only when it is null
        /// and then adds its three keys.
        /// </summary>
        public Dictionary<string, object> Paramters
        {
            get { return _paramters; }
            set
            {
                _paramters = value;
                RaisePropertyChanged(() => Paramters);
            }
        }

        /// <summary>
        /// Any assignment replaces the age computed in OnInitialised, and nothing recomputes it
        /// when VesselBuiltDate changes.
        /// </summary>
        public int VesselAge
        {
            get { return _vesselAge; }
            set
            {
                _vesselAge = value;
                RaisePropertyChanged(() => VesselAge);
            }
        }

        /// <summary>
        /// Tile properties are publicly settable. Cleanup calls Cleanup on whatever instance each
        /// one holds at that time.
        /// </summary>
        public LandingPageDetails ApprovalPending
        {
            get { return _approvalPending; }
            set
            {
                _approvalPending = value;
                RaisePropertyChanged(() => ApprovalPending);
            }
        }

        public LandingPageDetails Ready
        {
            get { return _ready; }
            set
            {
                _ready = value;
                RaisePropertyChanged(() => Ready);
            }
        }

        public LandingPageDetails InProgress
        {
            get { return _inProgress; }
            set
            {
                _inProgress = value;
                RaisePropertyChanged(() => InProgress);
            }
        }

        public LandingPageDetails Completed
        {
            get { return _completed; }
            set
            {
                _completed = value;
                RaisePropertyChanged(() => Completed);
            }
        }

        public LandingPageDetails TemporaryClosed
        {
            get { return _temporaryClosed; }
            set
            {
                _temporaryClosed = value;
                RaisePropertyChanged(() => TemporaryClosed);
            }
        }

        public LandingPageDetails PermanentClosed
        {
            get { return _permanentClosed; }
            set
            {
                _permanentClosed = value;
                RaisePropertyChanged(() => PermanentClosed);
            }
        }

        /// <summary>
        /// Declared apart from the other tiles, but it is built first in OnInitialised and released
        /// first in Cleanup.
        /// </summary>
        public LandingPageDetails RequestForChange
        {
            get { return _requestForChange; }
            set
            {
                _requestForChange = value;
                RaisePropertyChanged(() => RequestForChange);
            }
        }

        public LandingPageDetails OpenEscalations
        {
            get { return _openEscalations; }
            set
            {
                _openEscalations = value;
                RaisePropertyChanged(() => OpenEscalations);
            }
        }

        public LandingPageDetails ApprovedEscalations
        {
            get { return _approvedEscalations; }
            set
            {
                _approvedEscalations = value;
                RaisePropertyChanged(() => ApprovedEscalations);
            }
        }

        public LandingPageDetails ExpiredPermits
        {
            get { return _expiredPermits; }
            set
            {
                _expiredPermits = value;
                RaisePropertyChanged(() => ExpiredPermits);
            }
        }
    }
}
