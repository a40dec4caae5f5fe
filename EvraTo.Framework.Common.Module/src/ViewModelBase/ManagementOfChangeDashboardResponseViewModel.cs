/*
 * Wraps a management-of-change dashboard response for one vessel and turns its per-status counts
 * into eleven clickable LandingPageDetails tiles. Properties backed by the entity read and write
 * through to the wrapped entity, and mark it dirty only when a value really changes. OnInitialised
 * fills a parameter dictionary with the vessel's identity and builds one tile per count. Every
 * tile routes its command through ActionMethod to the ActionCommandMethod delegate that the owner
 * assigns. ShowSeniorOfficerDetail fetches the vessel's senior officers lazily and derives the
 * master and chief engineer display names. Cleanup releases the tiles, the cached officer list and
 * the parameters before the base class cleans up.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.ManagementOfChange;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Defines the <see cref="ManagementOfChangeDashboardResponseViewModel" />.
    /// </summary>
    /// <seealso cref="BaseEntityWrapper{ManagementOfChangeDashboardResponse}" />
    public partial class ManagementOfChangeDashboardResponseViewModel : BaseEntityWrapper<ManagementOfChangeDashboardResponse>
    {
        /// <summary>
        /// Backing fields for the eleven dashboard tiles. Each stays null until OnInitialised
        /// assigns it, and Cleanup sets it back to null.
        /// </summary>
        private LandingPageDetails _requestForChange;
        private LandingPageDetails _approvalPending;
        private LandingPageDetails _ready;
        private LandingPageDetails _inProgress;
        private LandingPageDetails _completed;
        private LandingPageDetails _temporaryClosed;
        private LandingPageDetails _permanentClosed;
        private LandingPageDetails _expiredPermits;
        private LandingPageDetails _openEscalations;
        private LandingPageDetails _approvedEscalations;
        private LandingPageDetails _finalApprovalPending;
        /// <summary>
        /// Defines the ActionCommandMethod.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        /// <summary>
        /// Gets or sets the VesselId.
        /// </summary>
        public string VesselId
        {
            // Reads through to the wrapped entity, so it yields null whenever no entity is
            // attached.
            get => this.Entity?.VesselId;

            set
            {
                // With no entity attached the setter does nothing: the value is dropped and no
                // change notification is raised. Every entity-backed property in this class
                // follows the same pattern.
                if (this.Entity != null)
                {
                    // The dirty flag is set only on an actual change, but the notification below
                    // is raised even when the same value is assigned again.
                    if (!Equals(this.Entity.VesselId, value))
                    {
                        this.Entity.VesselId = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselId);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselName.
        /// </summary>
        public string VesselName
        {
            get => this.Entity?.VesselName;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselName, value))
                    {
                        this.Entity.VesselName = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselName);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselDescription.
        /// </summary>
        public string VesselDescription
        {
            get => this.Entity?.VesselDescription;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.VesselDescription, value))
                    {
                        this.Entity.VesselDescription = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselDescription);
                }
            }
        }

        /// <summary>
        /// Gets or sets the VesselBuiltDate.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            // Returns null either when no entity is attached or when the entity has no built date.
            get => this.Entity?.VesselBuiltDate;

            set
            {
                if (this.Entity != null)
                {
                    // Equals on two null values returns true, so clearing a date that is already
                    // null does not mark the entity dirty.
                    if (!Equals(this.Entity.VesselBuiltDate, value))
                    {
                        // VesselAge is not recalculated here. It is derived from this date only
                        // when OnInitialised runs.
                        this.Entity.VesselBuiltDate = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.VesselBuiltDate);
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether IsNextPositionAvailable.
        /// </summary>
        public bool IsNextPositionAvailable
        {
            // Falls back to false when no entity is attached.
            get => this.Entity?.IsNextPositionAvailable ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.IsNextPositionAvailable, value))
                    {
                        this.Entity.IsNextPositionAvailable = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.IsNextPositionAvailable);
                }
            }
        }

        /// <summary>
        /// Gets or sets the RequestForChangeCount.
        /// </summary>
        public int RequestForChangeCount
        {
            // Falls back to 0 when no entity is attached, as do the other count properties. The
            // count is copied into its tile's ValueData only when OnInitialised runs, so setting
            // it later does not change the tile already built.
            get => this.Entity?.RequestForChangeCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    // The int is boxed for Equals, so an unchanged count such as 5 assigned over 5
                    // compares equal and leaves the entity clean.
                    if (!Equals(this.Entity.RequestForChangeCount, value))
                    {
                        this.Entity.RequestForChangeCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.RequestForChangeCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ApprovalPendingCount.
        /// </summary>
        public int ApprovalPendingCount
        {
            get => this.Entity?.ApprovalPendingCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ApprovalPendingCount, value))
                    {
                        this.Entity.ApprovalPendingCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApprovalPendingCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ReadyCount.
        /// </summary>
        public int ReadyCount
        {
            get => this.Entity?.ReadyCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ReadyCount, value))
                    {
                        this.Entity.ReadyCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ReadyCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the InProgressCount.
        /// </summary>
        public int InProgressCount
        {
            get => this.Entity?.InProgressCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.InProgressCount, value))
                    {
                        this.Entity.InProgressCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.InProgressCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the CompletedCount.
        /// </summary>
        public int CompletedCount
        {
            get => this.Entity?.CompletedCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.CompletedCount, value))
                    {
                        this.Entity.CompletedCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.CompletedCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the TemporaryClosedCount.
        /// </summary>
        public int TemporaryClosedCount
        {
            get => this.Entity?.TemporaryClosedCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.TemporaryClosedCount, value))
                    {
                        this.Entity.TemporaryClosedCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.TemporaryClosedCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the PermanentClosedCount.
        /// </summary>
        public int PermanentClosedCount
        {
            get => this.Entity?.PermanentClosedCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.PermanentClosedCount, value))
                    {
                        this.Entity.PermanentClosedCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.PermanentClosedCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ExpiredPermitCount.
        /// </summary>
        public int ExpiredPermitCount
        {
            // The property name uses the singular Permit, while its tile and enum member use
            // ExpiredPermits.
            get => this.Entity?.ExpiredPermitCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ExpiredPermitCount, value))
                    {
                        this.Entity.ExpiredPermitCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ExpiredPermitCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the OpenEscalationsCount.
        /// </summary>
        public int OpenEscalationsCount
        {
            get => this.Entity?.OpenEscalationsCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.OpenEscalationsCount, value))
                    {
                        this.Entity.OpenEscalationsCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.OpenEscalationsCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the ApprovedEscalationsCount.
        /// </summary>
        public int ApprovedEscalationsCount
        {
            get => this.Entity?.ApprovedEscalationsCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.ApprovedEscalationsCount, value))
                    {
                        this.Entity.ApprovedEscalationsCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.ApprovedEscalationsCount);
                }
            }
        }

        /// <summary>
        /// Gets or sets the FinalApprovalPendingCount.
        /// </summary>
        public int FinalApprovalPendingCount
        {
            get => this.Entity?.FinalApprovalPendingCount ?? default;

            set
            {
                if (this.Entity != null)
                {
                    if (!Equals(this.Entity.FinalApprovalPendingCount, value))
                    {
                        this.Entity.FinalApprovalPendingCount = value;
                        this.AddConditionalIsDirty();
                    }

                    this.RaisePropertyChanged(() => this.FinalApprovalPendingCount);
                }
            }
        }

        /// <summary>
        /// The OnInitialised.
        /// </summary>
        private void OnInitialised()
        {
            // The age is computed once from the built date at initialisation. The nullable date is
            // passed unchanged to the shared helper.
            this.VesselAge = SharedFunctions.CalculateVesselAge(this.VesselBuiltDate);

            // Creates the dictionary on first use and otherwise reuses the existing one, so its
            // earlier entries are kept.
            if (this.Paramters == null)
            {
                this.Paramters = new Dictionary<string, object>();
            }
            
            // Dictionary.Add throws ArgumentException for a key that is already present, so this
            // method expects a dictionary without these three keys. That holds on a first run
            // after construction, or after Cleanup has set the dictionary to null.
            // IsVesselClickedKey is always stored as true.
            this.Paramters.Add("VesselId", this.VesselId);
            this.Paramters.Add("VesselName", this.VesselName);
            this.Paramters.Add("IsVesselClickedKey", true);
            
            // Each tile takes its count as ValueData, ActionMethod as its command, a description
            // that EnumsHelper looks up for its MOCLandingType, and the Paramters dictionary.
            // ActionMethod reads ActionCommandMethod only when it is invoked, so the handler can
            // be assigned after this method runs.
            this.RequestForChange = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.RequestForChangeCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.RequestForChange),
                Type = MOCLandingType.RequestForChange,
                ParametersData = Paramters
            };

            // Every tile is handed the same Paramters object, so all of them carry the vessel id,
            // the vessel name and the clicked flag set above.
            this.ApprovalPending = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.ApprovalPendingCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.ApprovalPending),
                Type = MOCLandingType.ApprovalPending,
                ParametersData = Paramters
            };
            
            // The Ready tile is typed and labelled as ImplementationReady. The InProgress and
            // Completed tiles below use the same Implementation prefix in their enum members.
            this.Ready = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.ReadyCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.ImplementationReady),
                Type = MOCLandingType.ImplementationReady,
                ParametersData = Paramters
            };
            
            this.InProgress = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.InProgressCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.ImplementationInProgress),
                Type = MOCLandingType.ImplementationInProgress,
                ParametersData = Paramters
            };
            
            this.Completed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.CompletedCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.ImplementationCompleted),
                Type = MOCLandingType.ImplementationCompleted,
                ParametersData = Paramters
            };
            
            this.TemporaryClosed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.TemporaryClosedCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.TemporaryClosed),
                Type = MOCLandingType.TemporaryClosed,
                ParametersData = Paramters
            };

            this.PermanentClosed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.PermanentClosedCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.PermanentClosed),
                Type = MOCLandingType.PermanentClosed,
                ParametersData = Paramters
            };
            
            // Reads the singular ExpiredPermitCount property into the ExpiredPermits tile.
            this.ExpiredPermits = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.ExpiredPermitCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.ExpiredPermits),
                Type = MOCLandingType.ExpiredPermits,
                ParametersData = Paramters
            };
            
            this.OpenEscalations = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.OpenEscalationsCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.OpenEscalations),
                Type = MOCLandingType.OpenEscalations,
                ParametersData = Paramters
            };
            
            this.ApprovedEscalations = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.ApprovedEscalationsCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.ApprovedEscalations),
                Type = MOCLandingType.ApprovedEscalations,
                ParametersData = Paramters
            };
            
            // This is the last of the eleven tiles. Cleanup releases the tiles in the same order
            // in which they are built here.
            this.FinalApprovalPending = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(this.FinalApprovalPendingCount),
                CommandData = this.ActionMethod,
                Description = EnumsHelper.GetDescription<MOCLandingType>(MOCLandingType.FinalApprovalPending),
                Type = MOCLandingType.FinalApprovalPending,
                ParametersData = Paramters
            };
        }

        /// <summary>
        /// Defines the _showSeniorOfficerDetailCommand.
        /// </summary>
        private RelayCommand _showSeniorOfficerDetailCommand;

        /// <summary>
        /// Defines the _onBoardSeniorOfficer.
        /// </summary>
        private List<OnboardSeniorOfficer> _onBoardSeniorOfficer;

        /// <summary>
        /// Gets the ShowSeniorOfficerDetailCommand.
        /// </summary>
        public RelayCommand ShowSeniorOfficerDetailCommand => this._showSeniorOfficerDetailCommand ?? (this._showSeniorOfficerDetailCommand = new RelayCommand(this.ShowSeniorOfficerDetail));

        /// <summary>
        /// The ShowSeniorOfficerDetail.
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {
            // The list is fetched at most once while it is cached: a non-null list makes further
            // executions do nothing. A null result from the service leaves the field null, so the
            // next execution tries again. Cleanup clears the cache and so forces a new fetch.
            if(this._onBoardSeniorOfficer == null) {
                // Busy state is raised before the request and lowered after the catch, so it is
                // released both after a successful load and after a cancelled one.
                this.AddIsBusy();
                // The current cancellation token is released before a new one is created, and only
                // the new token is passed to the service call.
                this.ReleaseCurrentCancelationToken();
                var token = this.CreateCurrentCancelationToken();
                try
                {
                    // The awaited result is stored straight into the cache field, so whatever the
                    // service returns, including null, decides whether the next execution fetches
                    // again.
                    this._onBoardSeniorOfficer = await this.VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);
                    // A null or empty list leaves both names at their previous values.
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // The name is the surname, a space, then the forename of the first officer
                        // whose Rank equals the Master key. FirstOrDefault yields null when
                        // nothing matches, and string concatenation treats null as empty, so with
                        // no master the result is a single space. Surname A and forename B give "A
                        // B".
                        VesselMasterName = _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.SurName).FirstOrDefault() 
                                           + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.ForeName).FirstOrDefault();
                        // Built the same way for the ChiefEngineer rank. Both parts are taken from
                        // the first matching officer in list order.
                        ChiefEnggName = _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.SurName).FirstOrDefault() 
                                            + " " + _onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.ForeName).FirstOrDefault();
                    }
                }
                catch (OperationCanceledException) { /* ignored */ }
                // Reached after success or after cancellation, because only
                // OperationCanceledException is caught above.
                this.RemoveIsBusy();
            }
        }

        /// <summary>
        /// Defines the _vesselMasterName.
        /// </summary>
        private string _vesselMasterName;

        /// <summary>
        /// Defines the _chiefEnggName.
        /// </summary>
        private string _chiefEnggName;

        /// <summary>
        /// The ActionMethod.
        /// </summary>
        /// <param name="details">The details<see cref="LandingPageDetails"/>.</param>
        public void ActionMethod(LandingPageDetails details)
        {
            // Forwards the tile to whatever handler is assigned when the call is made. If no
            // handler is assigned, the call does nothing.
            this.ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// The Cleanup.
        /// </summary>
        public override void Cleanup()
        {
            // Clears the backing field directly, so no PropertyChanged is raised for Paramters. A
            // later OnInitialised then starts with a new dictionary, and its Add calls find none
            // of their keys already present.
            if (this._paramters != null)
            {
                this._paramters = null;
            }

            // Clearing the officer cache makes the next ShowSeniorOfficerDetail fetch the list
            // again.
            if (this._onBoardSeniorOfficer != null)
            {
                this._onBoardSeniorOfficer = null;
            }

            // Each tile is cleaned up before its property is set to null. Setting it through the
            // property raises PropertyChanged, so bindings see that the tile is gone.
            if (this.RequestForChange != null)
            {
                this.RequestForChange.Cleanup();
                this.RequestForChange = null;
            }

            if (this.ApprovalPending != null)
            {
                this.ApprovalPending.Cleanup();
                this.ApprovalPending = null;
            }

            if (this.Ready != null)
            {
                this.Ready.Cleanup();
                this.Ready = null;
            }

            if (this.InProgress != null)
            {
                this.InProgress.Cleanup();
                this.InProgress = null;
            }

            if (this.Completed != null)
            {
                this.Completed.Cleanup();
                this.Completed = null;
            }

            if (this.TemporaryClosed != null)
            {
                this.TemporaryClosed.Cleanup();
                this.TemporaryClosed = null;
            }
            
            if (this.PermanentClosed != null)
            {
                this.PermanentClosed.Cleanup();
                this.PermanentClosed = null;
            }
            
            if (this.ExpiredPermits != null)
            {
                this.ExpiredPermits.Cleanup();
                this.ExpiredPermits = null;
            }
            
            if (this.OpenEscalations != null)
            {
                this.OpenEscalations.Cleanup();
                this.OpenEscalations = null;
            }
            
            if (this.ApprovedEscalations != null)
            {
                this.ApprovedEscalations.Cleanup();
                this.ApprovedEscalations = null;
            }
                        
            if (this.FinalApprovalPending != null)
            {
                this.FinalApprovalPending.Cleanup();
                this.FinalApprovalPending = null;
            }

            // The base cleanup runs last, after this class has released its own state.
            base.Cleanup();
        }

        /// <summary>
        /// Defines the _paramters.
        /// </summary>
        private Dictionary<string, object> _paramters;
        
        /// <summary>
        /// Defines the _isSelected.
        /// </summary>
        private bool _isSelected;

        /// <summary>
        /// Defines the _vesselAge.
        /// </summary>
        private int _vesselAge;

        /// <summary>
        /// Defines the _isChecked.
        /// </summary>
        private bool _isChecked;

        /// <summary>
        /// The plain properties below are not backed by the entity. They raise PropertyChanged on
        /// every set, even for an unchanged value, and never mark the entity dirty.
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
        /// Replacing the dictionary here does not change tiles already built, because each of them
        /// keeps the reference it was given in OnInitialised.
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
        /// Derived from VesselBuiltDate in OnInitialised, and not recomputed here when that date
        /// changes later.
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
        /// The tile properties are null before OnInitialised and after Cleanup, so bindings must
        /// handle a missing tile.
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

        public LandingPageDetails ExpiredPermits
        {
            get { return _expiredPermits; }
            set
            {
                _expiredPermits = value;
                RaisePropertyChanged(() => ExpiredPermits);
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

        /// <summary>
        /// Like the other tile properties, assigning it replaces the tile without calling Cleanup
        /// on the previous instance. Only Cleanup calls it before setting the property to null.
        /// </summary>
        public LandingPageDetails FinalApprovalPending
        {
            get { return _finalApprovalPending; }
            set
            {
                _finalApprovalPending = value;
                RaisePropertyChanged(() => FinalApprovalPending);
            }
        }
    }
}
