/*
 * Confirmation dialog shown when vessels were added to or removed from a HOB group, asking whether
 * the group's report records should be synced. Refresh pulls the group reports, a save callback,
 * the group detail object and the added and removed vessel texts from a keyed dictionary, and
 * preselects each option when its text is not blank. Yes copies both choices onto the
 * CrewPoolDetail, sets the sync flag when either choice is on, and hands the object to the
 * callback. No clears all three flags and calls the same callback, so the group is saved either
 * way. Both commands close the dialog only when the callback and the detail object are present.
 */
using System;
using System.Collections.Generic;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.Custom.Crew;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ViewModel;
namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBSystemMaintainer
{
    public class SyncActiveHobGroupDetailsUserConfirmationViewModel : BaseNavigationViewModel
    {
        #region Variables
        /// <summary>
        /// Supplied by the caller through the parameter dictionary and invoked by both Yes and No.
        /// </summary>
        private Action<CrewPoolDetail> _userSaveAction;
        /// <summary>
        /// Receives the sync flags before it is passed to the callback.
        /// </summary>
        private CrewPoolDetail _crewPoolDetails;

        private string _userConfirmationMessage;

        private List<HobReportsVesselDetailsResponse> _hobGroupReports;

        private string _addedVessels;
        private string _removedVessels;
        /// <summary>
        /// Preset by Refresh: true when AddedVessels is not blank; the user may then change it.
        /// </summary>
        private bool _createReportForAddedVessel;
        private bool _markReportAsInactiveForRemovedVessel;

        private RelayCommand _yesCommand;
        private RelayCommand _noCommand;
        #endregion Variables

        #region Constructors
        public SyncActiveHobGroupDetailsUserConfirmationViewModel() : base("HOB Group", "HOB Group", null)
        {
        }
        #endregion Constructors

        #region Properties

        public string UserConfirmationMessage
        {
            get
            {
                return _userConfirmationMessage;
            }
            set
            {
                Set(() => this.UserConfirmationMessage, ref _userConfirmationMessage, value);
            }
        }

        public List<HobReportsVesselDetailsResponse> HobGroupReports
        {
            get
            {
                return _hobGroupReports;
            }
            set
            {
                Set(() => this.HobGroupReports, ref _hobGroupReports, value);
            }
        }

        public string AddedVessels
        {
            get
            {
                return _addedVessels;
            }
            set
            {
                Set(() => this.AddedVessels, ref _addedVessels, value);
            }
        }

        public string RemovedVessels
        {
            get
            {
                return _removedVessels;
            }
            set
            {
                Set(() => this.RemovedVessels, ref _removedVessels, value);
            }
        }

        public bool CreateReportForAddedVessel
        {
            get
            {
                return _createReportForAddedVessel;
            }
            set
            {
                Set(() => this.CreateReportForAddedVessel, ref _createReportForAddedVessel, value);
            }
        }

        public bool MarkReportAsInactiveForRemovedVessel
        {
            get
            {
                return _markReportAsInactiveForRemovedVessel;
            }
            set
            {
                Set(() => this.MarkReportAsInactiveForRemovedVessel, ref _markReportAsInactiveForRemovedVessel, value);
            }
        }

        public RelayCommand YesCommand
        {
            get
            {
                // No CanExecute is given, so the command is always enabled; with a missing
                // callback or detail, clicking does nothing and the dialog stays open.
                return _yesCommand ?? (_yesCommand = new RelayCommand(SyncHobGroupReportDetails));
            }
        }

        public RelayCommand NoCommand
        {
            get
            {
                return _noCommand ?? (_noCommand = new RelayCommand(DoNotSyncHobGroupReportDetails));
            }
        }
        #endregion Properties

        #region Methods

        /// <summary>
        /// Sync group report details
        /// </summary>
        private void SyncHobGroupReportDetails()
        {
            if (_userSaveAction != null && _crewPoolDetails != null)
            {
                _crewPoolDetails.CreateReportForAddedVessel = CreateReportForAddedVessel;
                _crewPoolDetails.MarkReportAsInactiveForRemovedVessel = MarkReportAsInactiveForRemovedVessel;
                // The sync flag is the OR of the two choices: create on and inactive off gives
                // true, while both off gives the same flags as No.
                _crewPoolDetails.SyncHOBReportVesselDetails = CreateReportForAddedVessel || MarkReportAsInactiveForRemovedVessel;
                _userSaveAction.Invoke(_crewPoolDetails);
                // The dialog closes only after the callback has returned.
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Save group details without syncing report details
        /// </summary>
        private void DoNotSyncHobGroupReportDetails()
        {
            if (_userSaveAction != null && _crewPoolDetails != null)
            {
                // All three flags are cleared regardless of the checkbox state.
                _crewPoolDetails.CreateReportForAddedVessel = false;
                _crewPoolDetails.MarkReportAsInactiveForRemovedVessel = false;
                _crewPoolDetails.SyncHOBReportVesselDetails = false;
                _userSaveAction.Invoke(_crewPoolDetails);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Refresh
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Keys are read with the indexer, so a missing key throws KeyNotFoundException, while
            // a value of the wrong type becomes null through as.
            if (parameter != null && parameter is Dictionary<string, object>)
            {
                var refershParameter = parameter as Dictionary<string, object>;
                HobGroupReports = refershParameter["HobGroupReportDetails"] as List<HobReportsVesselDetailsResponse>;
                _userSaveAction = refershParameter["SyncHobGroupVesselSaveAction"] as Action<CrewPoolDetail>;
                _crewPoolDetails = refershParameter["HobGroupDetails"] as CrewPoolDetail;
                AddedVessels = refershParameter["AddedVesselsToHobGroup"] as string;
                RemovedVessels = refershParameter["RemovedVesselsFromHobGroup"] as string;

                // An empty AddedVessels with a non-blank RemovedVessels preselects only the
                // inactive option.
                CreateReportForAddedVessel = !string.IsNullOrWhiteSpace(AddedVessels);
                MarkReportAsInactiveForRemovedVessel = !string.IsNullOrWhiteSpace(RemovedVessels);

                // The text is fixed and does not depend on which vessel lists are non-blank.
                UserConfirmationMessage = "Below, vessel(s) were added or removed from the HOB group. " +
                    "A report will be created for the added vessels, and an active report will be inactive for the removed vessels.";
            }

            base.Refresh(parameter);
        }

        /// <summary>
        /// Cleanup
        /// </summary>
        public override void Cleanup()
        {
            if (HobGroupReports != null)
            {
                // Clear empties the same list object taken from the parameter dictionary, so any
                // other holder of that list sees it emptied.
                HobGroupReports.Clear();
                HobGroupReports = null;
            }

            if (_userSaveAction != null)
            {
                // Delegates are immutable, so removing each entry builds new delegates for this
                // field only, and the caller's delegate is unaffected.
                Delegate[] delegList = _userSaveAction.GetInvocationList();

                if (delegList != null)
                {
                    foreach (Delegate @delegate in delegList)
                    {
                        _userSaveAction -= (Action<CrewPoolDetail>)@delegate;
                    }
                }
                _userSaveAction = null;
            }

            if (_crewPoolDetails != null)
            {
                // Only this reference is dropped; the object itself is left as the callback last
                // saw it.
                _crewPoolDetails = null;
            }

            base.Cleanup();
        }
        #endregion Methods
    }
}
