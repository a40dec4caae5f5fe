#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;

using GalaSoft.MvvmLight.Command;

using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.ShipSure.DAL;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Dto.Custom.VesselRegistry;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.LanguageManager.Services;

#endregion Using Directives

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// ViewModel class for the Entity.
    /// </summary>
    public class RiskAssessmentResponseViewModel : BaseEntityWrapper<RiskAssessmentResponse>
    {
        /// <summary>
        /// The delegates stored in the landing-page details point at ActionMethod, which reads this
        /// field on every call. A handler assigned after construction therefore still receives the
        /// clicks.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;
        #region Constructors

        public string VesselId
        {
            // With no Entity, the getter returns null and the setter does nothing, not even
            // raising a notification. PropertyChanged is raised even when the value is unchanged;
            // only dirty marking depends on a real change.
            get { return Entity?.VesselId; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselId, value))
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
            get { return Entity?.VesselName; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselName, value))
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
            get { return Entity?.VesselDescription; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselDescription, value))
                    {
                        Entity.VesselDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselDescription);
                }
            }
        }

        public string RiskAssessmentVesselId
        {
            get { return Entity?.RiskAssessmentVesselId; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskAssessmentVesselId, value))
                    {
                        Entity.RiskAssessmentVesselId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentVesselId);
                }
            }
        }

        public int RiskCount
        {
            // Returns 0 when there is no Entity, which cannot be told apart from a real count of
            // 0. The same holds for the other count properties.
            get { return Entity?.RiskCount ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskCount, value))
                    {
                        Entity.RiskCount = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskCount);
                }
            }
        }

        public int OverDue
        {
            get { return Entity?.OverDue ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.OverDue, value))
                    {
                        Entity.OverDue = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => OverDue);
                }
            }
        }

        public int Void
        {
            get { return Entity?.Void ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Void, value))
                    {
                        Entity.Void = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Void);
                }
            }
        }

        public int Total
        {
            get { return Entity?.Total ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Total, value))
                    {
                        Entity.Total = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Total);
                }
            }
        }

        public int Average
        {
            get { return Entity?.Average ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.Average, value))
                    {
                        Entity.Average = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Average);
                }
            }
        }

        public int MediumAndAbove
        {
            get { return Entity?.MediumAndAbove ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MediumAndAbove, value))
                    {
                        Entity.MediumAndAbove = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediumAndAbove);
                }
            }
        }

        public int MediumAndAboveNoControl
        {
            get { return Entity?.MediumAndAboveNoControl ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.MediumAndAboveNoControl, value))
                    {
                        Entity.MediumAndAboveNoControl = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => MediumAndAboveNoControl);
                }
            }
        }

        public int UpdatedInLast30Days
        {
            get { return Entity?.UpdatedInLast30Days ?? 0; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.UpdatedInLast30Days, value))
                    {
                        Entity.UpdatedInLast30Days = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => UpdatedInLast30Days);
                }
            }
        }

        public DateTime? VesselBuiltDate
        {
            get { return Entity?.VesselBuiltDate; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        public string RiskAssessmentHazardId
        {
            get { return Entity?.RiskAssessmentHazardId; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.RiskAssessmentHazardId, value))
                    {
                        Entity.RiskAssessmentHazardId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RiskAssessmentHazardId);
                }
            }
        }

        public bool IsNextPositionAvailable
        {
            get { return Entity?.IsNextPositionAvailable ?? false; }

            set
            {
                if (Entity != null)
                {
                    if (!Object.Equals(Entity.IsNextPositionAvailable, value))
                    {
                        Entity.IsNextPositionAvailable = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsNextPositionAvailable);
                }
            }
        }


        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The navigation context.</param>
        public RiskAssessmentResponseViewModel(RiskAssessmentResponse entity, INavigationContext context) 
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        /// <param name="entity">The entity.</param>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicate wheter the object should be marked as modified when properties are changed.</param>
        public RiskAssessmentResponseViewModel(RiskAssessmentResponse entity, INavigationContext context, bool isStartMarkingDirty) 
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Runs after the base constructor has set Entity, so the getters read real values. The
            // parameterless constructor never calls this, which leaves Paramters and every details
            // object null.
            OnInitialised();
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        public RiskAssessmentResponseViewModel(INavigationContext context) 
            : this(context, true)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        /// <param name="context">The navigation context.</param>
        /// <param name="isStartMarkingDirty">Indicate wheter the object should be marked as modified when properties are changed.</param>
        public RiskAssessmentResponseViewModel(INavigationContext context, bool isStartMarkingDirty) 
            : base(new global::EvraTo.Contracts.Custom.Risk_Assessment.RiskAssessmentResponse(), context, true, isStartMarkingDirty, true)
        {
            // The entity here is newly created, so the counts read 0, the flags are false, and
            // VesselId and VesselName go into Paramters as null.
            OnInitialised();
        }



        /// <summary>
        /// Initializes a new instance of the <see cref="RiskAssessmentResponseViewModel"/> class.
        /// </summary>
        public RiskAssessmentResponseViewModel() { }
        /// <summary>
        /// Sets the initial state and the landing page details of the view model.
        /// </summary>
        void OnInitialised()
        {
            // These flags are computed once, when the instance is built. Later changes to OverDue
            // or MediumAndAbove through their setters do not update them.
            IsOverdue = OverDue > 0;
            IsRisky = MediumAndAbove > 0;
            // VesselBuiltDate is nullable. It is passed through unchanged, so a missing build date
            // is handled, or not, by CalculateVesselAge.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // Assigning through the property raises PropertyChanged for Paramters while the
            // instance is still being constructed.
            if (Paramters == null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws on a duplicate key. This block can run only once per instance,
            // and only while Paramters holds none of these keys.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);
            // All seven details objects share this one Paramters dictionary, so a change to it
            // shows in every one of them. Each ValueData is a snapshot taken at this point and
            // does not follow later setter changes.
            _totalObj = new LandingPageDetails()
            {
                ValueData = Total,
                CommandData = ActionMethod,
                Type = RiskAssessment.Total,
                ParametersData = Paramters
            };

            // IsRisky is copied from the MediumAndAbove flag set above, not from IsOverdue. This
            // object must therefore be built after that flag is assigned.
            _overdueObj = new LandingPageDetails()
            {
                ValueData = OverDue,
                CommandData = ActionMethod,
                Type = RiskAssessment.Overdue,
                IsRisky = _isRisky,
                ParametersData = Paramters
            };
            _averageObj = new LandingPageDetails()
            {
                ValueData = Average,
                CommandData = ActionMethod,
                Type = RiskAssessment.Average,
                ParametersData = Paramters
            };
            _mediumAndAboveObj = new LandingPageDetails()
            {
                ValueData = MediumAndAbove,
                CommandData = ActionMethod,
                Type = RiskAssessment.MediumAndAbove,
                IsRisky = _isRisky,
                ParametersData = Paramters
            };
            _mediumAndAboveNoControlObj = new LandingPageDetails()
            {
                ValueData = MediumAndAboveNoControl,
                CommandData = ActionMethod,
                Type = RiskAssessment.MediumAndAboveNoControl,
                ParametersData = Paramters
            };
            _voidObj = new LandingPageDetails()
            {
                ValueData = Void,
                CommandData = ActionMethod,
                Type = RiskAssessment.Void,
                ParametersData = Paramters
            };
            _updatedInLast30DaysObj = new LandingPageDetails()
            {
                ValueData = UpdatedInLast30Days,
                CommandData = ActionMethod,
                Type = RiskAssessment.UpdatedInLast30Days,
                ParametersData = Paramters
            };

        }
        #endregion Constructors

        #region Properties

        #region ShowOfficerDetailCommand

        /// <summary>
        /// Created on first access and reused after that, so bindings always see the same command
        /// instance.
        /// </summary>
        private RelayCommand _showSeniorOfficerDetailCommand;/// <summary>
        /// Gets the ShowSeniorOfficerDetailCommand.
        /// </summary>
        public RelayCommand ShowSeniorOfficerDetailCommand => _showSeniorOfficerDetailCommand ?? (_showSeniorOfficerDetailCommand = new RelayCommand(ShowSeniorOfficerDetail));
        #endregion ShowOfficerDetailCommand

        #region SeniorOfficerNames

        private List<OnboardSeniorOfficer> _onBoardSeniorOfficer = null;

        private string _vesselMasterName;

        /// <summary>
        /// Gets or sets the VesselMasterName.
        /// </summary>
        public string VesselMasterName
        {
            get
            {
                return _vesselMasterName;
            }

            set
            {
                Set(() => VesselMasterName, ref _vesselMasterName, value);
            }
        }

        private string _chiefEnggName;

        /// <summary>
        /// Gets or sets the ChiefEnggName.
        /// </summary>
        public string ChiefEnggName
        {
            get
            {
                return _chiefEnggName;
            }

            set
            {
                Set(() => ChiefEnggName, ref _chiefEnggName, value);
            }
        }

        /// <summary>
        /// Gets the VesselPosition.    
        /// </summary>
        public KPI VesselPosition => IsNextPositionAvailable ? KPI.Green : KPI.Grey;

        #endregion SeniorOfficerNames

        private Dictionary<string, object> _paramters;
        public Dictionary<string, object> Paramters
        {
            get
            {
                return _paramters;
            }

            set
            {
                Set(() => Paramters, ref _paramters, value);
            }
        }

        private bool _isSelected;

        /// <summary>
        /// Gets or sets a value indicating whether this instance is selected.
        /// </summary>
        public bool IsSelected
        {
            get
            {
                return _isSelected;
            }

            set
            {
                Set(() => IsSelected, ref _isSelected, value);
            }
        }

        private bool _isOverdue;
        public bool IsOverdue
        {
            get { return _isOverdue; }
            set { Set(() => IsOverdue, ref _isOverdue, value); }
        }
        private bool _isRisky;
        public bool IsRisky
        {
            get { return _isRisky; }
            set { Set(() => IsRisky, ref _isRisky, value); }
        }
        private int _vesselAge;
        public int VesselAge
        {
            get { return _vesselAge; }

            set
            {
                Set(() => VesselAge, ref _vesselAge, value);
            }
        }

        private bool _isChecked;
        /// <summary>
        /// Ticks the checkbox and notifies the event.
        /// </summary>
        public bool IsChecked
        {
            get
            {
                return _isChecked;
            }

            set
            {
                // MVVM Light's Set returns true only when the value actually changed. The message
                // therefore goes out once per switch to true, and never on unchecking.
                if (Set(() => IsChecked, ref _isChecked, value))
                {
                    if (value)
                    {
                        //Call Event function
                        Dictionary<string, object> uvpResult = new Dictionary<string, object>() {
                            { "VesselId", VesselId },
                            { "VesselName", VesselName}
                        };
                        // Receivers must register for Dictionary<string, object> with this same
                        // token. This dictionary is built separately from Paramters, so it has no
                        // IsVesselClickedKey entry.
                        GalaSoft.MvvmLight.Messaging.Messenger.Default.Send(uvpResult, "ChoosedVessel");
                    }
                }
            }
        }
        private LandingPageDetails _totalObj;
        public LandingPageDetails TotalObj => _totalObj;
        private LandingPageDetails _overdueObj;
        public LandingPageDetails OverdueObj => _overdueObj;
        private LandingPageDetails _averageObj;
        public LandingPageDetails AverageObj => _averageObj;
        private LandingPageDetails _mediumAndAboveObj;
        public LandingPageDetails MediumAndAboveObj => _mediumAndAboveObj;
        private LandingPageDetails _mediumAndAboveNoControlObj;
        public LandingPageDetails MediumAndAboveNoControlObj => _mediumAndAboveNoControlObj;
        private LandingPageDetails _voidObj;
        public LandingPageDetails VoidObj => _voidObj;
        private LandingPageDetails _updatedInLast30DaysObj;
        public LandingPageDetails UpdatedInLast30DaysObj => _updatedInLast30DaysObj;

        #endregion Properties

        /// <summary>
        /// Shows the officer detail.
        /// </summary>
        async private void ShowSeniorOfficerDetail()
        {
            // A null list means the officers have not been fetched yet. A null result or a
            // cancellation leaves it null, so the next command fetches again. An empty list stays
            // cached and leaves both names unset.
            if (_onBoardSeniorOfficer == null)
            {
                // Each AddIsBusy here is paired with the RemoveIsBusy after the try block. Only
                // cancellation is caught, so any other exception leaves the method before
                // RemoveIsBusy runs. Because the method is async void, that exception is raised on
                // the caller's synchronization context.
                AddIsBusy();

                // Release any current cancellation token
                ReleaseCurrentCancelationToken();

                System.Threading.CancellationToken token = CreateCurrentCancelationToken();

                try
                {
                    // Get onboard senior officer.
                    _onBoardSeniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);

                    // Master and chief engineer are each matched by the key value of their rank.
                    // Surname and forename are taken from the first match, so with several
                    // officers of one rank the names come from the same entry. Example: surname
                    // "A" and forename "B" give "A B". A rank with no match gives " ", because
                    // string concatenation treats null as empty.
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // Update the kpi vessel master name
                        VesselMasterName =
                            _onBoardSeniorOfficer
                                .Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue())
                                .Select(x => x.SurName)
                                .FirstOrDefault()
                            + " " +
                            _onBoardSeniorOfficer
                                .Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue())
                                .Select(x => x.ForeName)
                                .FirstOrDefault();

                        // Update chief engineer name
                        ChiefEnggName =
                            _onBoardSeniorOfficer
                                .Where(x => x.Rank == OnBoardCrewRank.ChiefEngineers.GetKeyValue())
                                .Select(x => x.SurName)
                                .FirstOrDefault()
                            + " " +
                            _onBoardSeniorOfficer
                                .Where(x => x.Rank == OnBoardCrewRank.ChiefEngineers.GetKeyValue())
                                .Select(x => x.ForeName)
                                .FirstOrDefault();
                    }
                }
                catch (OperationCanceledException)
                {
                }

                RemoveIsBusy();
            }
        }

        public void ActionMethod(LandingPageDetails details)
        {
            // With no handler assigned, clicks on any details object are ignored silently.
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        /// <summary>
        /// Cleanups the resources
        /// </summary>
        public override void Cleanup()
        {
            // Each details object is cleaned up and then released, so the ...Obj properties return
            // null afterwards.
            if (_totalObj != null)
            {
                _totalObj.Cleanup();
                _totalObj = null;
            }
            if (_overdueObj != null)
            {
                _overdueObj.Cleanup();
                _overdueObj = null;
            }
            if (_mediumAndAboveObj != null)
            {
                _mediumAndAboveObj.Cleanup();
                _mediumAndAboveObj = null;
            }
            if (_mediumAndAboveNoControlObj != null)
            {
                _mediumAndAboveNoControlObj.Cleanup();
                _mediumAndAboveNoControlObj = null;
            }
            if (_updatedInLast30DaysObj != null)
            {
                _updatedInLast30DaysObj.Cleanup();
                _updatedInLast30DaysObj = null;
            }
            if (_voidObj != null)
            {
                _voidObj.Cleanup();
                _voidObj = null;
            }
            if (_averageObj != null)
            {
                _averageObj.Cleanup();
                _averageObj = null;
            }
            // Clearing the backing fields raises no notifications. A command run after this
            // fetches the officers again.
            if (_paramters != null)
            {
                _paramters = null;
            }
            if (_onBoardSeniorOfficer != null)
            {
                _onBoardSeniorOfficer = null;
            }
            // Runs last, after this class has released its own objects.
            base.Cleanup();
        }
    }
}
