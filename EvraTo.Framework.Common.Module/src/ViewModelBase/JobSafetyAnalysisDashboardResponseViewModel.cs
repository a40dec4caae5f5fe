/*
 * Wraps one vessel's Job Safety Analysis dashboard response so a view can bind to it, and turns
 * its counts into clickable tiles. Entity-backed setters write through to the wrapped response.
 * They mark it dirty only when the value differs, and they raise change notification on every
 * assignment. OnInitialised reads the current counts and builds the vessel age, one shared
 * parameter dictionary, eight LandingPageDetails tiles and the two-entry RiskDivision list, so the
 * counts must be in place before it runs. Tile clicks route through ActionMethod to the
 * ActionCommandMethod delegate, while ShowSeniorOfficerDetailCommand fetches the master and chief
 * engineer names once and caches them until Cleanup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.JobSafetyAnalysis;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobSafetyAnalysisDashboardResponseViewModel : BaseEntityWrapper<JobSafetyAnalysisDashboardResponse>
    {
        /// <summary>
        /// Action command method
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        #region Variables

        /// <summary>
        /// Created on the first read of ShowSeniorOfficerDetailCommand and reused afterwards.
        /// </summary>
        private RelayCommand _showSeniorOfficerDetailCommand;
        /// <summary>
        /// Cache of the senior officer fetch. Null means not fetched yet or cleared by Cleanup, and
        /// that is the only state in which ShowSeniorOfficerDetail calls the service.
        /// </summary>
        private List<OnboardSeniorOfficer> _onBoardSeniorOfficer;

        private string _vesselMasterName;

        private string _chiefEnggName;

        /// <summary>
        /// OnInitialised hands this one instance to every tile, so a change to its contents is seen
        /// by all tiles holding it.
        /// </summary>
        private Dictionary<string, object> _paramters;
        private bool _isSelected;

        private int _vesselAge;

        private bool _isChecked;
        /// <summary>
        /// Backing list for RiskDivision: index 0 holds the low count and index 1 the
        /// medium-and-high count.
        /// </summary>
        private List<int?> _riskDivision;
        #endregion

        #region Properties

        /// <summary>
        /// Every entity-backed property in this region follows this pattern. With no Entity, the
        /// setter does nothing and the getter yields null, false or 0. With an Entity,
        /// AddConditionalIsDirty runs only when the value actually changes, but the notification is
        /// raised on every assignment, including an equal one.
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

        /// <summary>
        /// This setter does not recompute VesselAge; the age is derived from this date inside
        /// OnInitialised.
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


        public bool IsNextPositionAvailable
        {
            get => Entity?.IsNextPositionAvailable ?? false;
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

        /// <summary>
        /// The counts from here down are copied into the tiles by OnInitialised. Since ValueData
        /// takes the int at that moment, later setter calls change the entity but not a tile
        /// already built.
        /// </summary>
        public int OpenCount
        {
            get => Entity?.OpenCount ?? 0; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OpenCount, value))
                    {
                        Entity.OpenCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OpenCount);
                }
            }
        }

        /// <summary>
        /// Source for both the Low tile and RiskDivision[0].
        /// </summary>
        public int ResidualRiskLowCount
        {
            get => Entity?.ResidualRiskLowCount ?? 0; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResidualRiskLowCount, value))
                    {
                        Entity.ResidualRiskLowCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResidualRiskLowCount);
                }
            }
        }

        /// <summary>
        /// Source for both the MediumHigh tile and RiskDivision[1].
        /// </summary>
        public int ResidualRiskMediumAndHighCount
        {
            get => Entity?.ResidualRiskMediumAndHighCount ?? 0; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ResidualRiskMediumAndHighCount, value))
                    {
                        Entity.ResidualRiskMediumAndHighCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => ResidualRiskMediumAndHighCount);
                }
            }
        }

        public int PendingOfficeApprovalCount
        {
            get => Entity?.PendingOfficeApprovalCount ?? 0; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingOfficeApprovalCount, value))
                    {
                        Entity.PendingOfficeApprovalCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PendingOfficeApprovalCount);
                }
            }
        }
        public int CompletedCount
        {
            get => Entity?.CompletedCount ?? 0; set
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
        public int OverdueForClosureCount
        {
            get => Entity?.OverdueForClosureCount ?? 0; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.OverdueForClosureCount, value))
                    {
                        Entity.OverdueForClosureCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OverdueForClosureCount);
                }
            }
        }
        public int PendingWorkOrderWithRequiredJSACount
        {
            get => Entity?.PendingWorkOrderWithRequiredJSACount ?? 0; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.PendingWorkOrderWithRequiredJSACount, value))
                    {
                        Entity.PendingWorkOrderWithRequiredJSACount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => PendingWorkOrderWithRequiredJSACount);
                }
            }
        }

        public int WorkOrderWithRequiredJSALinkedCount
        {
            get => Entity?.WorkOrderWithRequiredJSALinkedCount ?? 0; set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.WorkOrderWithRequiredJSALinkedCount, value))
                    {
                        Entity.WorkOrderWithRequiredJSALinkedCount = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => WorkOrderWithRequiredJSALinkedCount);
                }
            }
        }


        #endregion
        /// <summary>
        /// Builds all derived state from the entity's current values, reusing Paramters when
        /// already set and creating it otherwise. Dictionary.Add throws ArgumentException for a key
        /// already present, so a second run over the same dictionary fails at the first Add.
        /// Cleanup setting Paramters to null lets a later run start with a new one.
        /// </summary>
        private void OnInitialised()
        {
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // These three entries are what every tile carries as ParametersData;
            // "IsVesselClickedKey" is always true here.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);

            // Each tile pairs a count with a label, a Type tag and ActionMethod as its command.
            // Convert.ToInt32 on an int returns the same value, so a ResidualRiskLowCount of 4
            // gives ValueData 4.
            Low = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ResidualRiskLowCount),
                Description = "Low",
                CommandData = ActionMethod,
                Type = RiskAssessment.Low,
                ParametersData = Paramters
            };

            // The combined medium-and-high count is tagged with RiskAssessment.Medium, which is
            // the Type a click handler receives for this tile.
            MediumHigh = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(ResidualRiskMediumAndHighCount),
                Description = "Medium and High",
                CommandData = ActionMethod,
                Type = RiskAssessment.Medium,
                ParametersData = Paramters
            };
            // Closed and OfficeApprovalPending take their labels from the enum description through
            // EnumsHelper, while the other tiles use fixed text.
            Closed = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(CompletedCount),
                Description = EnumsHelper.GetDescription(JSAStatus.Closed),
                CommandData = ActionMethod,
                Type = JSAStatus.Closed,
                ParametersData = Paramters
            };
            ClosureOverdue = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OverdueForClosureCount),
                Description = "Overdue for Closure",
                CommandData = ActionMethod,
                Type = JSAStatus.ClosureOverDue,
                ParametersData = Paramters
            };
            OfficeApprovalPending = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(PendingOfficeApprovalCount),
                Description = EnumsHelper.GetDescription(JSAStatus.PendingOfficeApproval),
                CommandData = ActionMethod,
                Type = JSAStatus.PendingOfficeApproval,
                ParametersData = Paramters
            };
            // Open is the only tile built without a Type, so that property keeps whatever
            // LandingPageDetails gives it by default.
            Open = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(OpenCount),
                Description = "Open",
                CommandData = ActionMethod,
                ParametersData = Paramters
            };
            // The two work-order tiles use JSAWorkOrderDetails values as Type, unlike the status
            // and risk tiles.
            PendingWO = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(PendingWorkOrderWithRequiredJSACount),
                Description = "PendingWO",
                CommandData = ActionMethod,
                Type = JSAWorkOrderDetails.PendingWO,
                ParametersData = Paramters
            };
            LinkedWO = new LandingPageDetails
            {
                ValueData = Convert.ToInt32(WorkOrderWithRequiredJSALinkedCount),
                Description = "LinkedWO",
                CommandData = ActionMethod,
                Type = JSAWorkOrderDetails.LinkedWO,
                ParametersData = Paramters
            };
            // A new list replaces any earlier one, and then the two counts are appended in order.
            // For a low count of 3 and a medium-and-high count of 5, it ends as [3, 5].
            RiskDivision = new List<int?>();
            RiskDivision.Add(ResidualRiskLowCount);
            RiskDivision.Add(ResidualRiskMediumAndHighCount);
        }

        /// <summary>
        /// Lazily creates one RelayCommand bound to ShowSeniorOfficerDetail and returns that same
        /// instance on every later read.
        /// </summary>
        public RelayCommand ShowSeniorOfficerDetailCommand
        {
            get
            {
                return _showSeniorOfficerDetailCommand
                       ?? (_showSeniorOfficerDetailCommand = new RelayCommand(
                           ShowSeniorOfficerDetail));
            }
        }


        /// <summary>
        /// async void method that fetches only when nothing is cached. After one successful fetch,
        /// repeated invocations do nothing until Cleanup clears the cache.
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {
            if (_onBoardSeniorOfficer == null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // The previous token is released before a fresh one is created, and that fresh
                // token is the one passed to the service call.
                var token = CreateCurrentCancelationToken();
                try
                {

                    // If the call is cancelled, the assignment never happens and the cache stays
                    // null, so the next invocation retries. A null result also leaves it null for
                    // a retry. An empty list is cached, and the name properties are left
                    // untouched.
                    _onBoardSeniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // Each name is built as the first matching officer's surname, a space,
                        // then forename, using two separate queries that both take the first match
                        // in list order. With surname "X" and forename "Y" the result is "X Y".
                        // With no officer of that rank, FirstOrDefault gives null, which
                        // concatenation treats as empty, so the name becomes a single space.
                        VesselMasterName = _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue())
                            .Select(x => x.SurName).FirstOrDefault()
                            + " " + _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue())
                            .Select(x => x.ForeName).FirstOrDefault();

                        // Same construction as the master's name, filtered on the chief engineer
                        // rank key instead.
                        ChiefEnggName = _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue())
                            .Select(x => x.SurName).FirstOrDefault()
                            + " " + _onBoardSeniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue())
                            .Select(x => x.ForeName).FirstOrDefault();
                    }

                }
                catch (OperationCanceledException)
                {
                }
                // Reached after a normal finish or a swallowed cancellation, pairing with the
                // AddIsBusy above.
                RemoveIsBusy();
            }

        }

        /// <summary>
        /// Every tile's CommandData points at this method rather than at the delegate itself, so
        /// ActionCommandMethod is read at click time. A delegate assigned after OnInitialised still
        /// takes effect, and a null one makes clicks a no-op.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            ActionCommandMethod?.Invoke(details);
        }

        /// <summary>
        /// Drops the parameter dictionary and the officer cache before base cleanup, so a later
        /// ShowSeniorOfficerDetail call fetches again. Tiles keep the dictionary reference they
        /// were given; only this view model's field is cleared.
        /// </summary>
        public override void Cleanup()
        {
            if (_paramters != null)
                _paramters = null;

            if (_onBoardSeniorOfficer != null)
                _onBoardSeniorOfficer = null;

            base.Cleanup();
        }

        /// <summary>
        /// Filled by ShowSeniorOfficerDetail as surname then forename; the setter raises
        /// notification on every assignment, equal or not.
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
        /// Assigning a new dictionary does not reach tiles already built, which keep the instance
        /// they were given in OnInitialised.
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
        /// Set in OnInitialised from SharedFunctions.CalculateVesselAge applied to VesselBuiltDate.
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
        /// Replaced as a whole by OnInitialised, which is when this notification fires.
        /// </summary>
        public List<int?> RiskDivision
        {
            get { return _riskDivision; }
            set
            {
                _riskDivision = value;
                RaisePropertyChanged(() => RiskDivision);
            }
        }

        /// <summary>
        /// The tile properties use MVVM Light's Set, which stores the value and raises notification
        /// only when it differs from the current one, unlike the plain setters above.
        /// </summary>
        private LandingPageDetails _closed;
        public LandingPageDetails Closed
        {
            get { return _closed; }
            set { Set(() => Closed, ref _closed, value); }
        }

        private LandingPageDetails _closureOverdue;
        public LandingPageDetails ClosureOverdue
        {
            get { return _closureOverdue; }
            set { Set(() => ClosureOverdue, ref _closureOverdue, value); }
        }

        private LandingPageDetails _linkedWO;
        public LandingPageDetails LinkedWO
        {
            get { return _linkedWO; }
            set { Set(() => LinkedWO, ref _linkedWO, value); }
        }

        private LandingPageDetails _low;
        public LandingPageDetails Low
        {
            get { return _low; }
            set { Set(() => Low, ref _low, value); }
        }

        private LandingPageDetails _mediumHigh;
        public LandingPageDetails MediumHigh
        {
            get { return _mediumHigh; }
            set { Set(() => MediumHigh, ref _mediumHigh, value); }
        }

        private LandingPageDetails _officeApprovalPending;
        public LandingPageDetails OfficeApprovalPending
        {
            get { return _officeApprovalPending; }
            set { Set(() => OfficeApprovalPending, ref _officeApprovalPending, value); }
        }

        private LandingPageDetails _open;
        public LandingPageDetails Open
        {
            get { return _open; }
            set { Set(() => Open, ref _open, value); }
        }

        /// <summary>
        /// PendingWO carries PendingWorkOrderWithRequiredJSACount and LinkedWO carries
        /// WorkOrderWithRequiredJSALinkedCount, both as copied in OnInitialised.
        /// </summary>
        private LandingPageDetails _pendingWO;
        public LandingPageDetails PendingWO
        {
            get { return _pendingWO; }
            set { Set(() => PendingWO, ref _pendingWO, value); }
        }
    }
}
