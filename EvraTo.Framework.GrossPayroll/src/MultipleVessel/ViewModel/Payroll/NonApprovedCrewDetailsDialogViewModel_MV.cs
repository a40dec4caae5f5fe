/*
 * Drives a dialog listing crew members who were not approved during validation and lets the user
 * pick some of them to process anyway. Refresh reads a list of NonApprovedCrewDetailResponse from
 * the "NonApprovedCrews" entry of a dictionary and wraps each item for display. ProcessCommand
 * closes the dialog and broadcasts the selected PPC ids with the MVVM Light Messenger under the
 * "ProcessNonApprovedCrewsToken" token. When nothing is selected, it sends null instead, so
 * listeners must treat null as "process none of them".
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.MultipleVessel.ViewModel.Payroll
{
    public class NonApprovedCrewDetailsDialogViewModel_MV : BaseNavigationViewModel
    {

        #region Private Properties

        private bool _isForOffsignerCrews;
        private Action _OnClosed;
        private SpecialisedObservableCollection<NonApprovedCrewDetailResponseWrapperViewModel_MV> _nonApprovedCrewList;
        private string _noteText;
        private RelayCommand _processCommand;
        #endregion

        #region Public Properties

        public SpecialisedObservableCollection<NonApprovedCrewDetailResponseWrapperViewModel_MV> NonApprovedCrewList
        {
            get { return _nonApprovedCrewList; }
            set
            {
                Set(() => NonApprovedCrewList, ref _nonApprovedCrewList, value);
            }
        }

        public string NoteText
        {
            get { return _noteText; }
            set
            {
                Set(() => NoteText, ref _noteText, value);
            }
        }

        public RelayCommand ProcessCommand
        {
            get
            {
                // Created lazily on first access. Cleanup clears it, so a later access builds a
                // fresh command.
                return _processCommand ?? (_processCommand = new RelayCommand(SendCrewsForProcess));
            }
        }

        #endregion

        #region Constructor
        public NonApprovedCrewDetailsDialogViewModel_MV()
            : base("Non Approved Crew", "Non Approved Crew", null)
        {
        }

        protected override void Refresh(object parameter)
        {
            // Expects a dictionary whose "NonApprovedCrews" entry is a
            // List<NonApprovedCrewDetailResponse>.
            if (parameter != null)
            {
                var input = parameter as Dictionary<string, object>;
                NoteText = " Following seafarer(s) are not approved in validation screen, hence payroll cannot be process for these seafarer(s). Select the non approved seafarer(s) if you wish to include them for process.";
                var nonApprovedCrewLists = input["NonApprovedCrews"] as List<NonApprovedCrewDetailResponse>;

                // Each refresh replaces the collection with a new one rather than appending to the
                // previous list.
                this.NonApprovedCrewList = new SpecialisedObservableCollection<NonApprovedCrewDetailResponseWrapperViewModel_MV>();
                this.NonApprovedCrewList.AddRange(nonApprovedCrewLists.Select(item => new NonApprovedCrewDetailResponseWrapperViewModel_MV(item, NavigationContext)));
            }
        }

        private async void SendCrewsForProcess()
        {
            // The selection comes from the collection's SelectedItems. A null collection, null
            // selection or empty selection all take the else branch.
            if (NonApprovedCrewList != null && NonApprovedCrewList.SelectedItems!=null && NonApprovedCrewList.SelectedItems.Any())
            {
                // ToList copies the ids into a fixed list, so the message carries them unchanged
                // even after the dialog closes.
                var nonApprovedPpcids = NonApprovedCrewList.SelectedItems.Select(na => na.PPCId).ToList();
                CloseAfterSave();
                Messenger.Default.Send<List<string>>(nonApprovedPpcids, "ProcessNonApprovedCrewsToken");
            }
            else
            {
                CloseAfterSave();
                // Sends null rather than an empty list when nothing was selected.
                Messenger.Default.Send<List<string>>(null, "ProcessNonApprovedCrewsToken");
            }
        }

        /// <summary>
        /// Runs the optional close callback, if one is set, before the base close.
        /// </summary>
        public override void Close()
        {
            if (_OnClosed != null)
                _OnClosed();

            base.Close();
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Releases the crew list and clears the command and callback before the base cleanup.
        /// </summary>
        public override void Cleanup()
        {
            if (_nonApprovedCrewList != null)
            {
                _nonApprovedCrewList.Cleanup();
                _nonApprovedCrewList = null;
            }
            _processCommand = null;
            _OnClosed = null;
            base.Cleanup();
        }

        #endregion
    }
}
