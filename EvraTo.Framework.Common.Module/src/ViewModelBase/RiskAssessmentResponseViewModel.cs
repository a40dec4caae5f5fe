/*
 * Wraps a RiskAssessmentResponse as one vessel's row of risk assessment counts. OnInitialised
 * derives the overdue and risky flags and the vessel age, then builds one LandingPageDetails tile
 * per count. All the tiles share one parameter dictionary, and each routes its command through
 * ActionMethod to whatever delegate ActionCommandMethod holds. The senior officer command loads
 * the vessel's onboard senior officers on first use, keeps the list, and takes the Master and
 * Chief Engineer names from it. Cleanup releases the tiles and the cached data before the base
 * cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using EvraTo.Contracts.Custom.Risk_Assessment;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Model;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Risk Assessment Response ViewModel
    /// </summary>
    public partial class RiskAssessmentResponseViewModel : BaseEntityWrapper<RiskAssessmentResponse>
    {
        /// <summary>
        /// Gets or sets VesselBuiltDate.
        /// </summary>
        public DateTime? VesselBuiltDate
        {
            get => Entity?.VesselBuiltDate;
            set
            {
                // Without an entity the assignment is dropped and no change notification is
                // raised.
                if (Entity != null)
                {
                    // Equals on the boxed nullable dates compares by value, so setting the same
                    // date again leaves the dirty state alone but still raises PropertyChanged
                    // below.
                    if (!Equals(Entity.VesselBuiltDate, value))
                    {
                        Entity.VesselBuiltDate = value;
                        AddConditionalIsDirty();
                    }
                    this.RaisePropertyChanged(() => VesselBuiltDate);
                }
            }
        }

        #region Methods

        /// <summary>
        /// Action command method declaration.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod; 

        /// <summary>
        /// OnInitialised.
        /// </summary>
        private void OnInitialised()
        {
            // Counts above zero become flags. For example, OverDue 3 sets IsOverdue true and
            // OverDue 0 sets it false.
            IsOverdue = OverDue > 0;
            IsRisky = MediumAndAbove > 0;
            // The age is derived from the entity's built date, so VesselBuiltDate must already be
            // set when this runs.
            VesselAge = SharedFunctions.CalculateVesselAge(VesselBuiltDate);
            // A dictionary that is already present is reused, so the keys below are added to it
            // rather than to a fresh one.
            if(Paramters is null)
            {
                Paramters = new Dictionary<string, object>();
            }
            // Dictionary.Add throws when a key already exists, so the dictionary must not already
            // hold VesselId, VesselName or IsVesselClickedKey.
            Paramters.Add("VesselId", VesselId);
            Paramters.Add("VesselName", VesselName);
            Paramters.Add("IsVesselClickedKey", true);
            // Each tile pairs one count with its RiskAssessment type and the shared parameters.
            // Every tile gets the same dictionary instance, so a change made through one tile is
            // seen by all of them.
            _totalObj = new LandingPageDetails()
            {
                ValueData = Total,
                CommandData = ActionMethod,
                Type = RiskAssessment.Total,
                ParametersData = Paramters,
            };
            // Only the overdue and medium-and-above tiles carry the risky flag, which is read from
            // the _isRisky field.
            _overdueObj = new LandingPageDetails()
            {
                ValueData = OverDue,
                CommandData = ActionMethod,
                Type = RiskAssessment.OverDue,
                IsRisky = _isRisky,
                ParametersData = Paramters,
            };

            _averageObj = new LandingPageDetails()
            {
                ValueData = Average,
                CommandData = ActionMethod,
                Type = RiskAssessment.Average,
                ParametersData = Paramters,
            };

            _mediumAndAboveObj = new LandingPageDetails()
            {
                ValueData = MediumAndAbove,
                CommandData = ActionMethod,
                Type = RiskAssessment.MediumAndAbove,
                IsRisky = _isRisky,
                ParametersData = Paramters,
            };

            _mediumAndAboveNoControlObj = new LandingPageDetails()
            {
                ValueData = MediumAndAboveNoControl,
                CommandData = ActionMethod,
                Type = RiskAssessment.MediumAndAboveNoControl,
                ParametersData = Paramters,
            };

            _voidObj = new LandingPageDetails()
            {
                ValueData = Void,
                CommandData = ActionMethod,
                Type = RiskAssessment.Void,
                ParametersData = Paramters,
            };

            _updatedInLast30DaysObj = new LandingPageDetails()
            {
                ValueData = UpdatedInLast30Days,
                CommandData = ActionMethod,
                Type = RiskAssessment.UpdatedInLast30Days,
                ParametersData = Paramters,
            };
        }
        
        #endregion

        #region ShowSeniorOfficerDetail
        /// <summary>
        /// The command is created on the first read of ShowSeniorOfficerDetailCommand and reused
        /// after that.
        /// </summary>
        private RelayCommand _showSeniorOfficerDetailCommand;
        /// <summary>
        /// Holds the cached result of the senior officer lookup. While it is null, the command
        /// fetches again.
        /// </summary>
        private List<EvraTo.DataServices.Shared.Contracts.Vessel.OnboardSeniorOfficer> _onBoardSeniorOfficer;
        private string _vesselMasterName;
        private string _chiefEnggName;

        /// <summary>
        /// Gets the ShowSeniorOfficerDetailCommand command to show the senior officer details
        /// </summary>
        public RelayCommand ShowSeniorOfficerDetailCommand =>
            _showSeniorOfficerDetailCommand ?? (_showSeniorOfficerDetailCommand = new RelayCommand(ShowSeniorOfficerDetail));

        /// <summary>
        /// It is async void so it can serve as the RelayCommand action, and the await does not
        /// block the caller.
        /// </summary>
        private async void ShowSeniorOfficerDetail()
        {

            // Once a non-null list has been stored, even an empty one, later runs do nothing.
            if (_onBoardSeniorOfficer is null)
            {
                AddIsBusy();
                ReleaseCurrentCancelationToken();
                // The token is passed to the service call. A cancellation surfaces as
                // OperationCanceledException and is swallowed below.
                CancellationToken token = CreateCurrentCancelationToken();
                try
                {
                    _onBoardSeniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, token);
                    if (_onBoardSeniorOfficer != null && _onBoardSeniorOfficer.Any())
                    {
                        // Each name is the surname, a space, then the forename of the first
                        // officer with the matching rank key. A Master with surname A and forename
                        // B gives "A B". With no Master, both parts are null and concatenate as
                        // empty, giving " ".
                        VesselMasterName = (_onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.SurName).FirstOrDefault())
                                           + " " + (_onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.Master)).Select(x => x.ForeName).FirstOrDefault());
                        ChiefEnggName = (_onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.SurName).FirstOrDefault())
                                                            + " " + (_onBoardSeniorOfficer.Where(x => x.Rank == EnumsHelper.GetKeyValue(OnBoardCrewRank.ChiefEngineer)).Select(x => x.ForeName).FirstOrDefault());
                    }
                }
                catch (OperationCanceledException) { }
                // Reached after either a completed call or a caught cancellation, balancing the
                // AddIsBusy above.
                RemoveIsBusy();
            }
        }
        #endregion

        #region Public_Methods

        /// <summary>
        /// ActionMethod
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            // Every tile's CommandData points here, so a tile click is forwarded with that tile's
            // own details. If no delegate is assigned, the click does nothing.
            ActionCommandMethod?.Invoke(details);
        }
        #endregion

        #region Backing_Fields

        private Dictionary<string, object> _paramters;
        private bool _isSelected;
        private bool _isOverdue;
        private bool _isRisky;
        private int _vesselAge;
        private bool _isChecked;
        private LandingPageDetails _totalObj;
        private LandingPageDetails _overdueObj;
        private LandingPageDetails _averageObj;
        private LandingPageDetails _mediumAndAboveObj;
        private LandingPageDetails _mediumAndAboveNoControlObj;
        private LandingPageDetails _voidObj;
        private LandingPageDetails _updatedInLast30DaysObj;
        #endregion

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            // Each tile is cleaned up and its reference dropped. The null checks allow Cleanup to
            // run more than once.
            if (_totalObj is not null)
            {
                _totalObj.Cleanup();
                _totalObj = null;
            }
            if (_overdueObj is not null)
            {
                _overdueObj.Cleanup();
                _overdueObj = null;
            }
            if (_mediumAndAboveObj is not null)
            {
                _mediumAndAboveObj.Cleanup();
                _mediumAndAboveObj = null;
            }
            if (_mediumAndAboveNoControlObj is not null)
            {
                _mediumAndAboveNoControlObj.Cleanup();
                _mediumAndAboveNoControlObj = null;
            }
            if (_updatedInLast30DaysObj is not null)
            {
                _updatedInLast30DaysObj.Cleanup();
                _updatedInLast30DaysObj = null;
            }
            if (_voidObj is not null)
            {
                _voidObj.Cleanup();
                _voidObj = null;
            }
            if (_averageObj is not null)
            {
                _averageObj.Cleanup();
                _averageObj = null;
            }

            // The parameter dictionary and the officer list are dropped, not cleared, so any other
            // holder of the same dictionary keeps its entries.
            if (_paramters is not null)
            {
                _paramters = null;
            }

            if (_onBoardSeniorOfficer is not null)
            {
                _onBoardSeniorOfficer = null;
            }
            // The base cleanup runs last, after this wrapper's own state has been released.
            base.Cleanup();
        }
    }
}
