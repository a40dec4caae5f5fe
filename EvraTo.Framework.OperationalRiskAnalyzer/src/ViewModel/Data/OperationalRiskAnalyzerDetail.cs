/*
 * Holds one vessel's detail for the analyzer: its name, id, next-position flag and the nested
 * ORALandingPageDetails figures. VesselMasterCommand fetches the senior officers for VesselId and
 * sets the master and chief engineer names. The fetch uses the base class's busy counter and
 * cancellation token. Cleanup cleans and drops General and the cached command before calling the
 * base cleanup.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.ViewModel;
using KPI = EvraTo.Framework.Common.Model.KPI;

namespace EvraTo.Framework.OperationalRiskAnalyzer.ViewModel.Data
{
    public class OperationalRiskAnalyzerDetail : BaseViewModel
    {
        #region Private Member

        string _vesselMasterName;
        string _chiefEnggName;
        bool _isActionsOpen;

        RelayCommand _vesselMasterCommand;

        #endregion

        #region Public Properties

        public string VesselName { get; set; }
        public string VesselId { get; set; }
        /// <summary>
        /// This is a plain auto-property, so VesselPosition is read fresh each time and raises no
        /// notification when this flag changes.
        /// </summary>
        public bool IsNextPositionAvailable { get; set; }
        public KPI VesselPosition
        {
            // true gives Increase, and false gives Decrease.
            get => IsNextPositionAvailable == true ? KPI.Increase : KPI.Decrease;
        }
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
        public bool IsActionsOpen
        {
            get => _isActionsOpen;
            set => Set(() => IsActionsOpen, ref _isActionsOpen, value);
        }
        /// <summary>
        /// This is set from outside and is owned here, because Cleanup cleans it and clears it.
        /// </summary>
        public ORALandingPageDetails General { get; set; }

        public RelayCommand VesselMasterCommand
        {
            get
            {
                // The command is created lazily and cached until Cleanup nulls the field.
                return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }

        #endregion

        #region Private Methods

        private async void GetVesselMaster()
        {
            AddIsBusy();
            // Releases the previous token and then creates a fresh one for this fetch.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();
            System.Collections.Generic.List<DataServices.Shared.Contracts.Vessel.OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // An empty or whitespace VesselId skips the service call, and both names end up
                // null.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);

                }
            }
            catch (OperationCanceledException)
            { }
            finally
            {
                RemoveIsBusy();
            }
            // A cancelled, skipped or empty fetch clears both names, so stale names from a
            // previous vessel are not kept.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.Master.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                // If no officer holds the ChiefEngineer rank key, this name becomes null.
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }
        #endregion


        #region Cleanup


        public override void Cleanup()
        {
            // General is cleaned before it is nulled so that its own resources are released, and a
            // second Cleanup then skips it.
            if (General != null)
            {
                General.Cleanup();
                General = null;
            }
            _vesselMasterCommand = null;
            base.Cleanup();
        }
        #endregion
    }
}
