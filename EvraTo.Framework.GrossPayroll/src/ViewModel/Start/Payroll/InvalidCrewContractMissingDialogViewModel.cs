/*
 * Shows the seafarers whose payroll cannot go ahead because they have no contract or more than one
 * contract. Refresh reads an InvalidContractsNavParameter. It picks the note text by the offsigner
 * flag, wraps each invalid contract in a wrapper view model and puts the count in the tab title.
 * Cleanup releases the wrapped list before the base cleanup runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class InvalidCrewContractMissingDialogViewModel : Common.Module.Patterns.Tabs.TabItemViewModel
    {

        /// <summary>
        /// Set from the navigation parameter on each matching Refresh and read only to choose which
        /// note text is shown.
        /// </summary>
        bool _isForOffsignerCrews;
        private SpecialisedObservableCollection<InvalidCrewContractResponseWrapperViewModel> _invalidCrewContractList;
        private string _noteText;

        public SpecialisedObservableCollection<InvalidCrewContractResponseWrapperViewModel> InvalidCrewContractList
        {
            get { return _invalidCrewContractList; }
            set { Set(() => InvalidCrewContractList, ref _invalidCrewContractList, value); }
        }

        public string NoteText
        {
            get { return _noteText; }
            set { Set(() => NoteText, ref _noteText, value); }
        }


        public InvalidCrewContractMissingDialogViewModel(INavigationContext context, string title)
            : base(context, title)
        {

        }

        public override void Refresh(object parameter)
        {
            // A null parameter or one of another type leaves the list, note and title as they were
            // and only calls base Refresh.
            if (parameter != null && parameter is InvalidContractsNavParameter)
            {
                var _param = parameter as InvalidContractsNavParameter;

                _isForOffsignerCrews = _param.IsCalledForOffsigner;

                if (_isForOffsignerCrews)
                {
                    // Only this offsigner variant tells the user they may continue with the valid
                    // seafarers.
                    NoteText = " The following seafarer(s) have either no contracts or multiple contracts available. Hence, the payroll cannot be processed further. Kindly contact the relevant crew manager to create a contract if it is missing or in case of multiple contracts, mark the irrelevant as inactive to process further. You can still process the payroll for the valid seafarers. Click on Continue to proceed further.";
                }
                else
                {
                    NoteText = " The following seafarer(s) have either no contracts or multiple contracts available. Hence, the payroll cannot be processed further. Kindly contact the relevant crew manager to create a contract if it is missing or in case of multiple contracts, mark the irrelevant as inactive to process further.";
                }

                var crewList = _param.InvalidCrewContracts;

                // A new collection is built on every matching refresh, so a null or empty input
                // list gives an empty collection and the title "Missing and Multiple Contracts
                // (0)".
                InvalidCrewContractList = new SpecialisedObservableCollection<InvalidCrewContractResponseWrapperViewModel>();

                if (crewList != null && crewList.Any())
                {
                    InvalidCrewContractList.AddRange(crewList.Select(item => new InvalidCrewContractResponseWrapperViewModel(item, NavigationContext)));
                }

                // Example: three invalid contracts in the parameter give the title "Missing and
                // Multiple Contracts (3)".
                Title = string.Format("Missing and Multiple Contracts ({0})", (InvalidCrewContractList != null ? InvalidCrewContractList.Count() : 0));
            }

            base.Refresh(parameter);

        }

        public override void Cleanup()
        {
            // Works on the backing field, so clearing it raises no property change. Nulling it
            // means a second Cleanup call skips this block.
            if (_invalidCrewContractList != null)
            {
                _invalidCrewContractList.Cleanup();
                _invalidCrewContractList = null;
            }

            base.Cleanup();
        }

    }
}
