/*
 * Drives a screen for mapping a report's parameters and saving them. RefreshAsync reads the report
 * id and name from its parameter, fetches the control, fetch and filter implementation lists, then
 * builds a ParameterCollectionViewModel from them with RaiseCommandChanges as a callback. Save
 * validates every parameter and then sends their entities to the report maintainer service,
 * closing the screen on success. Cleanup releases the collection and the cached command.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels
{
    public class ReportMaintainerMapParametersViewModel : BaseNavigationViewModel
    {
        public ReportMaintainerMapParametersViewModel() : base("Map Parameters", "Map Parameters", null)
        {

        }
        string _reportName;
        public string ReportName
        {
            get
            {
                return _reportName;
            }
            set
            {
                Set(() => ReportName, ref _reportName, value);
            }
        }

        ParameterCollectionViewModel _parameterList;
        public ParameterCollectionViewModel ParameterList
        {
            get
            {
                return _parameterList;
            }
            set
            {
                Set(() => ParameterList, ref _parameterList, value);
            }
        }

        RelayCommand _saveCommand;
        public RelayCommand SaveCommand
        {
            get
            {
                // Created lazily on first access so that CanSave is bound to this instance;
                // Cleanup clears the field, and a later access builds a new command.
                return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave));
            }
        }

        public override async Task RefreshAsync(object parameter)
        {
            try
            {
                // Any other parameter type yields null and the refresh does nothing; a dictionary
                // missing "ReportId" or "ReportName" throws KeyNotFoundException, which the outer
                // catch turns into the warning alert.
                var reportCredentials = parameter as Dictionary<string, string>;
                if (reportCredentials != null)
                {
                    var reportId = reportCredentials["ReportId"];
                    ReportName = reportCredentials["ReportName"];

                    List<ReportStandardControl> reportControlList = null;
                    List<ReportFetchFilterImplementation> reportFetchImplementation = null;
                    List<ReportFetchFilterImplementation> reportFilterImplementation = null;

                    var token = CreateCurrentCancelationToken();
                    AddIsBusy();

                    // On cancellation the lists not yet fetched stay null and are passed on as
                    // null to the collection built below.
                    try
                    {
                        reportControlList = await VMService.DataService.ReportMaintainerService.GetReportControlList(token);
                        reportFetchImplementation = await VMService.DataService.ReportMaintainerService.GetReportFetchImplementation(token);
                        reportFilterImplementation = await VMService.DataService.ReportMaintainerService.GetReportFilterImplementation(token);
                    }
                    catch (OperationCanceledException)
                    {
                    }
                    finally
                    {
                        RemoveIsBusy();
                    }
                    // A new collection replaces the old one on every refresh; the previous one is
                    // not cleaned up here.
                    ParameterList = new ParameterCollectionViewModel(NavigationContext, RaiseCommandChanges, reportId, reportControlList, reportFetchImplementation, reportFilterImplementation);
                    ParameterList.Refresh();
                }
            }
            catch (Exception)
            {
                VMService.DialogService.AlertOnUI(MessageType.Warning, "An error occured while Refreshing. Please refresh the page again.");
            }

        }
        public override void RaiseCommandChanges()
        {
            // Raising CanExecuteChanged makes bound controls query CanSave again.
            if (SaveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        bool CanSave()
        {
            // Save is enabled when this view model is dirty or any parameter is dirty; with no
            // collection loaded, only the view model's own flag counts.
            return IsDirty || (ParameterList != null && ParameterList.Any(x => x.IsDirty));
        }

        void Save()
        {
            // All stops at the first parameter whose Validate returns false, so the parameters
            // after it are not validated on that attempt.
            if (ParameterList.All(x => x.Validate()))
            {
                // The task is not awaited; SaveParameterDetails reports its own outcome through
                // alerts.
                var ignore = SaveParameterDetails();
            }

        }
        async Task SaveParameterDetails()
        {
            var reportParameters = ParameterList.Select(x => x.Entity).ToList();

            bool? result = null;
            // The current token is reused here, whereas RefreshAsync creates a new one.
            var token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                result = await VMService.DataService.ReportMaintainerService.SaveReportParameterDetails(reportParameters, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }
            // result stays null when the save is cancelled, so a cancelled save shows the failure
            // alert.
            if (result == true)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Report parameters are saved succesfully.");
                CloseAfterSave();
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Error, "Save failed for report parameters");
            }
        }

        public override void Cleanup()
        {
            if (ParameterList != null)
            {
                ParameterList.Cleanup();
                // Clearing the property raises a change notification, and CanSave then falls back
                // to IsDirty alone.
                ParameterList = null;
            }
            _saveCommand = null;

            base.Cleanup();
        }

    }
}
