/*
 * Lists overdue crew contracts in a tab. The list comes either from the navigation parameter or
 * from the gross payroll service. Refresh stores the pay IDs and uses the overdue list carried by
 * the parameter when it has items. Otherwise it starts GetOverdueContracts, which requests details
 * for those stored pay IDs and fills the list when the response arrives. Both paths set the tab
 * title to the number of listed contracts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Payroll
{
    public class InvalidCrewContractOverdueDialogViewModel : Common.Module.Patterns.Tabs.TabItemViewModel
    {

        /// <summary>
        /// Written by Refresh before GetOverdueContracts is started, and read by it to build the
        /// request.
        /// </summary>
        private List<string> _payIds;

        private SpecialisedObservableCollection<Common.Module.ViewModelBase.OverdueContractResponseViewModel> _invalidCrewContractList;
        public SpecialisedObservableCollection<Common.Module.ViewModelBase.OverdueContractResponseViewModel> InvalidCrewContractList
        {
            get { return _invalidCrewContractList; }
            set { Set(() => InvalidCrewContractList, ref _invalidCrewContractList, value); }
        }


        public InvalidCrewContractOverdueDialogViewModel(INavigationContext context, string title)
            : base(context, title)
        {

        }

        public override void Refresh(object parameter)
        {
            if (parameter != null && parameter is InvalidContractsNavParameter)
            {
                var _param = parameter as InvalidContractsNavParameter;

                _payIds = _param.PayIds;

                var crewList = _param.OverdueCrewContractsList;

                // A preloaded list takes priority, and the service is called only when the
                // parameter carries no overdue items.
                if (crewList != null && crewList.Any())
                {
                    InvalidCrewContractList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.OverdueContractResponseViewModel>();

                    InvalidCrewContractList.AddRange(crewList.Select(item => new Common.Module.ViewModelBase.OverdueContractResponseViewModel(item, NavigationContext)));

                    Title = string.Format("Overdue Contracts ({0})", (InvalidCrewContractList != null ? InvalidCrewContractList.Count() : 0));
                }
                else
                {
                    // Not awaited because the method is async void, so base Refresh below runs
                    // before the response arrives and the list and title are filled in later.
                    GetOverdueContracts();
                }
            }

            base.Refresh(parameter);

        }

        async private void GetOverdueContracts()
        {
            // With null or empty pay IDs no request is sent and the list is left untouched. The
            // title is then recomputed from whatever list exists, or 0 if none.
            if (_payIds != null && _payIds.Any())
            {
                List<OverdueContractResponse> response = new List<OverdueContractResponse>();

                // Created before the await, so the view has an empty list to bind to while the
                // request is in progress.
                InvalidCrewContractList = new SpecialisedObservableCollection<Common.Module.ViewModelBase.OverdueContractResponseViewModel>();

                // Paired with RemoveIsBusy in the finally block, so the busy state is cleared
                // after success, cancellation or any other exception.
                AddIsBusy();
                try
                {
                    var request = new OverdueContractRequest
                    {
                        PayIds = _payIds
                    };

                    // If the call is cancelled, the exception is swallowed and response keeps its
                    // empty list, so the tab ends with no rows and a count of 0.
                    response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetOverdueContractDetails(request, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                // Example: two overdue contracts returned give the title "Overdue Contracts (2)".
                if (response != null && response.Any())
                {
                    InvalidCrewContractList.AddRange(response.Select(x => new Common.Module.ViewModelBase.OverdueContractResponseViewModel(x, NavigationContext)));
                }
            }

            Title = string.Format("Overdue Contracts ({0})", (InvalidCrewContractList != null ? InvalidCrewContractList.Count() : 0));
        }

        public override void Cleanup()
        {
            // Goes through the property, so setting it to null raises a change notification for
            // bound views.
            if (InvalidCrewContractList != null)
            {
                InvalidCrewContractList.Cleanup();
                InvalidCrewContractList = null;
            }

            base.Cleanup();
        }

    }
}
