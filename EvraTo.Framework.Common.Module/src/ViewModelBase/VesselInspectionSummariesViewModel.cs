/*
 * Wraps a vessel inspection summary entity for a landing page, exposing clickable count tiles and
 * the vessel's senior officer names. OnInitialised builds three LandingPageDetails tiles from
 * InspectionsOverdue, FindingsOutstanding and FindingsOverdue, each routing its command through
 * ActionMethod to the ActionCommandMethod delegate a host assigns. VesselMasterCommand loads the
 * senior officers for VesselId and picks the master and chief engineer names by rank. Cleanup
 * drops the command, the delegate and the tiles before the base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared.Contracts.Vessel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class VesselInspectionSummariesViewModel : BaseEntityWrapper<VesselInspectionSummaries>
    {
        #region PrivateFields

        /// <summary>
        /// Host callback for tile clicks; while it is null, clicks do nothing.
        /// </summary>
        public Action<LandingPageDetails> ActionCommandMethod;

        private bool _isTotalSelected;

        private bool _isDueSelected;

        private bool _isOverDueSelected;

        private bool _isOutStandingSelected;

        private bool _isOverDueWithFindingSelected;

        private bool _isTotalFindingSelected;

        private bool _isOutstandingFindingSelected;

        private bool _isOverDueFindingSelected;

        private bool _istotalActionSelected;

        private bool _isNewActionSelected;
        private string _vesselMasterName;
        private string _chiefEnggName;
        private RelayCommand _vesselMasterCommand;
        #endregion

        #region RelayCommands

        #region VesselMasterCommand

        public RelayCommand VesselMasterCommand
        {
            get
            {
                // Created on first access and reused; once Cleanup clears the field, the next
                // access builds a fresh command.
                return _vesselMasterCommand ?? (_vesselMasterCommand = new RelayCommand(GetVesselMaster));
            }
        }
        #endregion
        #endregion

        #region Methods

        #region ProcessCommand

        /// <summary>
        /// Each tile holds this method rather than the delegate itself, so the field is read at
        /// click time and a callback assigned after OnInitialised still receives clicks.
        /// </summary>
        public void ActionMethod(LandingPageDetails details)
        {
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod(details);
            }
        }

        #endregion
       

        private async void GetVesselMaster()
        {
            AddIsBusy();

            // Cancels any earlier request before a new token is created, so a repeated click
            // replaces the previous load instead of racing it.
            ReleaseCurrentCancelationToken();

            var cancelToken = CreateCurrentCancelationToken();
            List<OnboardSeniorOfficer> seniorOfficer = null;
            try
            {
                // A blank VesselId skips the call and leaves the list null, which clears both
                // names below.
                if (!string.IsNullOrWhiteSpace(VesselId))
                {
                    seniorOfficer = await VMService.DataService.VesselServiceCoreAPI.GetVesselSeniorOfficer(VesselId, cancelToken);
                }

            }
            catch (OperationCanceledException)
            {
                //do nothing
            }
            finally
            {


                // Runs whether the load completes, is canceled or throws, so the busy count is
                // always balanced against AddIsBusy.
                RemoveIsBusy();
            }

            // A canceled, skipped or empty result clears both names; for example, a list holding
            // only a master sets VesselMasterName and leaves ChiefEnggName null through
            // FirstOrDefault.
            if (seniorOfficer != null && seniorOfficer.Any())
            {
                // If several officers share a rank, only the first one's name is kept.
                VesselMasterName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.VesselMaster.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
                ChiefEnggName = seniorOfficer.Where(x => x.Rank == OnBoardCrewRank.ChiefEngineer.GetKeyValue()).Select(x => x.FullName).FirstOrDefault();
            }
            else
            {
                VesselMasterName = null;
                ChiefEnggName = null;
            }
        }
        public override void Cleanup()
        {

            if (_vesselMasterCommand != null)
            {
                _vesselMasterCommand = null;
            }
          
            if (ActionCommandMethod != null)
            {
                ActionCommandMethod = null;
            }
            // Each tile is cleaned up before its reference is dropped.
            if (InspectionsOverdueCount != null)
            {
                InspectionsOverdueCount.Cleanup();
                InspectionsOverdueCount = null;
            }
            if (AllOutStandingCount != null)
            {
                AllOutStandingCount.Cleanup();
                AllOutStandingCount = null;
            }
            if (AllOverDueCount != null)
            {
                AllOverDueCount.Cleanup();
                AllOverDueCount = null;
            }

            base.Cleanup();
        }

        #endregion

        #region Properties Wrappers

        public DateTime? VesselBuilt
        {
            // With no entity, reads return null and writes are ignored.
            get { return Entity == null ? null : Entity.VesselBuilt; }
            set
            {
                if (Entity != null)
                {
                    // Only a real change marks the wrapper dirty, but the change notification is
                    // raised on every set while an entity exists.
                    if (!Equals(Entity.VesselBuilt, value))
                    {
                        Entity.VesselBuilt = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesselBuilt);
                }
            }
        }

        #endregion
        private void OnInitialised()
        {
            // Counts are copied into the tiles once, so later changes to the source values do not
            // reach them until this runs again.
            InspectionsOverdueCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(InspectionsOverdue),
                CommandData = ActionMethod,
                Type = InspectionsFilter.OverDue
            };
            AllOutStandingCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(FindingsOutstanding),
                CommandData = ActionMethod,
                Type = InspectionsFilter.Outstanding
            };
            AllOverDueCount = new LandingPageDetails()
            {
                ValueData = Convert.ToInt32(FindingsOverdue),
                CommandData = ActionMethod,
                Type = InspectionsFilter.FindingsOverdue
            };

        }
    }
}
