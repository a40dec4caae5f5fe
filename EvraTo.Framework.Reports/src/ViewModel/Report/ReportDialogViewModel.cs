/*
 * Loads a single report for a dialog, lets the user run it, and then closes the dialog. Refresh
 * reads an "Id" from a dictionary parameter, fetches the report and its export types, and
 * preselects an export type. Assigning Report updates the dialog title. RunReportCommand is
 * enabled only when every required parameter has a value and the selected export type matches the
 * report's format. The loaded report view model gets RaiseCommandChanges as a callback, so edits
 * inside it re-check whether the command can run.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Reports.Input;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Images;
using EvraTo.Framework.Resource.Lang;
using EvraTo.Framework.Resource.Models;

namespace EvraTo.Framework.Reports.ViewModel.Report
{
    public class ReportDialogViewModel : BaseNavigationViewModel
    {
        #region Properties

        private ReportLightViewModel _report;
        public ReportLightViewModel Report
        {
            get
            {
                return _report;
            }
            set
            {
                // Title is updated only when Set reports an actual change, so assigning the same
                // instance again leaves the title alone.
                if (Set(() => Report, ref _report, value))
                {
                    OnReportChanged();
                }
            }
        }

        #endregion Properties

        #region Commands

        private RelayCommand _runReportCommand;
        public RelayCommand RunReportCommand
        {
            get
            {
                // The command is created on first access and reused. CanRunReport is evaluated
                // again each time RaiseCommandChanges fires.
                return _runReportCommand ?? (_runReportCommand = new RelayCommand(RunReport, CanRunReport));
            }
        }

        #endregion Commands

        #region Constructor

        public ReportDialogViewModel() : base("Report", "Report", new ResourceIcon("ReportGeometry"))
        {
            ShowTransparentBackground = true;
        }

        #endregion Constructor

        protected override async void Refresh(object parameter)
        {
            AddIsBusy();

            // Each load gets a fresh token. If a load is cancelled, OperationCanceledException is
            // swallowed below and the assignment to Report is never reached, so the current report
            // stays as it was.
            ReleaseCurrentCancelationToken();
            CancellationToken token = CreateCurrentCancelationToken();

            try
            {
                if (parameter is Dictionary<string, object> keyValuePairs)
                {
                    // The dictionary must contain "Id", because the indexer throws if it is
                    // absent. A value that is not a string skips the load entirely.
                    if (keyValuePairs["Id"] is string id)
                    {
                        ReportLight entity = await VMService.DataService.ReportMaintainerService.GetReportLightById(id, token);

                        ReportLightViewModel report = new ReportLightViewModel(entity, NavigationContext, RaiseCommandChanges);
                        report.ExportTypes = await VMService.DataService.ReportMaintainerService.GetReportExportTypeFiles(new GetReportExportTypeFilesRequest { ReportId = entity.RptId }, token);
                        // An export type stored on the entity is matched by identifier; otherwise
                        // the "PDF" entry is used. FirstOrDefault yields null when nothing
                        // matches, which keeps the run command disabled.
                        if (!string.IsNullOrWhiteSpace(entity.ExportType))
                        {
                            report.SelectedExportType = report.ExportTypes.Where(x => x.ExportTypeIdentifier == entity.ExportType).FirstOrDefault();
                        }
                        else
                        {
                            report.SelectedExportType = report.ExportTypes.Where(x => x.ExportType == "PDF").FirstOrDefault();
                        }

                        // The previous report is cleaned up before it is replaced. The assignment
                        // then retitles the dialog through OnReportChanged.
                        CleanupReport();
                        Report = report;
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
            // This runs after the busy marker is removed, including after a cancelled load.
            base.Refresh(parameter);
        }

        private void OnReportChanged()
        {
            Title = Report != null ? Report.Name : LangEngineRes.REPORTING.REPORT;
        }

        private async void RunReport()
        {
            if (Report != null)
            {
                AddIsBusy();
                // Close runs only after the report finishes; the busy marker is removed even if
                // RunReport throws.
                try
                {
                    await Report.RunReport();
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Close is reached only if RunReport completes. An exception from it propagates
                // out of this async void method and skips closing.
                Close();
            }
        }

        private bool CanRunReport()
        {
            bool canExecute = false;

            if (Report != null && Report.Parameters != null )
            {
                // Only parameters that are visible and not nullable must be filled in.
                IEnumerable<ReportInput> parametersToCheck = Report.Parameters.Where(x => x.Entity != null && !x.Entity.Hidden && !x.Entity.IsNullable).ToList();

                // ToList never returns null, so this reduces to two checks. Every required
                // parameter must have a non-empty ValueToSet, which is vacuously true when there
                // are none. An export type must also be selected.
                if ((parametersToCheck == null
                    || (parametersToCheck != null && !parametersToCheck.Any())
                    || (parametersToCheck != null && parametersToCheck.Any() && parametersToCheck.All(x => x.Entity != null && x.Entity.ValueToSet != null && x.Entity.ValueToSet.Any()))) && Report.SelectedExportType != null)
                {
                    // Even then, the command runs only when the description of the report's format
                    // equals the selected ExportType. For example, a report whose format describes
                    // as "PDF" can run only with the PDF entry selected.
                    canExecute = Report.Entity.ReportFormat.GetDescription<ReportExportTypes>() == Report.SelectedExportType.ExportType;
                }
            }

            return canExecute;
        }

        private void CleanupReport()
        {
            // The null check makes repeated cleanup harmless. Setting Report to null resets the
            // title to the default text.
            if (Report != null)
            {
                Report.Cleanup();
                Report = null;
            }
        }

        #region Methods

        #region Commands Methods

        public override void RaiseCommandChanges()
        {
            // This is also the callback handed to the report view model, so parameter edits there
            // re-evaluate CanRunReport.
            if (RunReportCommand != null) RunReportCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        #endregion Commands Methods

        #region IDisposable Support

        public override void Cleanup()
        {
            // Cleaning up the dialog also cleans up the loaded report.
            CleanupReport();

            base.Cleanup();
        }
        #endregion IDisposable Support

        #endregion Methods
    }
}
