/*
 * Wraps an InspRisk entity for binding and adds officer names, flags and a color that the entity
 * does not carry. The constructor sets the negative-score flag from the entity's RiskScore.
 * VesselMasterCommand fetches the senior officers for the entity's vesId and fills the master and
 * chief engineer names. The fetch uses the base class's busy counter and its current cancellation
 * token. Cleanup drops the cached command.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model.Analysis;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common;
using KPI = EvraTo.Framework.Common.Model.KPI;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Data
{
    public class InspRiskWrapperViewModel : BaseWrapper<InspRisk>
    {
        #region Private Members

        string _vesselMasterName;
        string _chiefEnggName;
        /// <summary>
        /// True when the entity's RiskScore is zero or below. For example, a score of 0 or -2 gives
        /// true and a score of 3 gives false.
        /// </summary>
        bool _isRiskScoreNegative;
        bool _isActionsOpen;
        string _omvRiskScoreColor;

        RelayCommand _vesselMasterCommand;

        #endregion

        #region Public Properties

        public string VesselMasterName
        {
            get => _vesselMasterName;
            set => Set(() => VesselMasterName, ref _vesselMasterName, value);
        }
        public string ChiefEnggName
        {
            get => _chiefEnggName;
            set => Set(() => ChiefEnggName, ref _chiefEnggName, value);
        }
        public bool IsRiskScoreNegative
        {
            get => _isRiskScoreNegative;
            set => Set(() => IsRiskScoreNegative, ref _isRiskScoreNegative, value);
        }

        /// <summary>
        /// This is a plain auto-property, so setting it raises no change notification for itself or
        /// for VesselPosition. VesselPosition reads it at the moment it is read.
        /// </summary>
        public bool IsNextPositionAvailable { get; set; }
        public KPI VesselPosition
        {
            // true maps to Increase, and false maps to Decrease.
            get => IsNextPositionAvailable == true ? KPI.Increase : KPI.Decrease;
        }
        public bool IsActionsOpen
        {
            get => _isActionsOpen;
            set => Set(() => IsActionsOpen, ref _isActionsOpen, value);
        }
        public string OmvRiskScoreColor
        {
            get => _omvRiskScoreColor;
            set => Set(() => OmvRiskScoreColor, ref _omvRiskScoreColor, value);
        }

        public RelayCommand VesselMasterCommand
        {
            get
            {
                // The command is built on first access and then reused. Cleanup nulls the field,
                // so a later access builds a fresh one.
                return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }
        #endregion

        #region CTor

        /// <summary>
        /// Chains to the main constructor with no navigation context.
        /// </summary>
        public InspRiskWrapperViewModel(InspRisk entity) : this(entity, null)
        { }
        public InspRiskWrapperViewModel(InspRisk entity, INavigationContext context ) : base(entity, context)
        {
            // With a null entity, IsRiskScoreNegative stays false and OmvRiskScoreColor stays
            // null.
            if (entity != null)
            {
                IsRiskScoreNegative = entity.RiskScore >0 ? false : true;             
                // The color is the same for every entity and does not depend on the score.
                OmvRiskScoreColor = "GREEN";               
            }
        }
        #endregion

        #region Private Methods
        private async void GetVesselMaster()
        {
            // Each AddIsBusy is matched by the RemoveIsBusy in finally, so the busy state is
            // released even when the fetch is cancelled.
            AddIsBusy();
            // The previous token is released before a new one is made, so each run of the command
            // uses its own token.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            System.Collections.Generic.List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // A null or blank vesId skips the fetch. seniorOfficer then stays null and both
                // names are cleared below.
                if (!string.IsNullOrWhiteSpace(Entity.vesId))
                {
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(Entity.vesId, cancelToken);                  

                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // This runs after finally. A cancelled fetch leaves the list null, so the names are
            // set to null rather than left as they were.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // Takes the first officer whose Rank equals the Master key. If no officer matches,
                // FirstOrDefault yields null.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else {
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }
        public override void Cleanup()
        {
            _vesselMasterCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
