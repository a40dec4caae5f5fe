/*
 * Lets the user pick an export format and passes that choice to a callback supplied by the caller.
 * Refresh reads an InspectionNavigationParameter. It stores the parameter's ActionToBePerformed as
 * PrintAction, sets the title, fills the format list from ReportTypeList and preselects the first
 * entry. PrintCommand passes the format of the first selected entry to PrintAction and then closes
 * the view through CloseAfterSave. Refresh appends to the list that Initialise creates, so it
 * relies on Initialise having run first.
 */
using GalaSoft.MvvmLight.Command;

using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.ModuleNavigation;
using EvraTo.Framework.Common.ModuleNavigation.Inspection;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports
{
    public class InspectionReportPrintViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Assigned in Refresh from the navigation parameter. If it is still null when Print runs,
        /// the view only closes and no format is reported.
        /// </summary>
        public Action<ReportExportTypes> PrintAction;

        private SpecialisedObservableCollection<ReportExportTypesViewModel> _reportExportTypesList;
        /// <summary>
        /// Initialise sets this to true.
        /// </summary>
        private bool _isPrintSummaryReport;
        private bool _isPrintDetailReport;

        private RelayCommand _printCommand;

        public SpecialisedObservableCollection<ReportExportTypesViewModel> ReportExportTypesList
        {
            get
            {
                return _reportExportTypesList;
            }

            set
            {
                Set(() => ReportExportTypesList, ref _reportExportTypesList, value);
            }
        }

        public bool IsPrintSummaryReport
        {
            get
            {
                return _isPrintSummaryReport;
            }
            set
            {
                Set(() => IsPrintSummaryReport, ref _isPrintSummaryReport, value);
            }
        }

        public bool IsPrintDetailReport
        {
            get
            {
                return _isPrintDetailReport;
            }
            set
            {
                Set(() => IsPrintDetailReport, ref _isPrintDetailReport, value);
            }
        }

        public RelayCommand PrintCommand
        {
            get
            {
                // Created on first access and has no CanExecute guard, so the command is always
                // enabled. Cleanup nulls the field, so a later access builds a new command.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }

        public InspectionReportPrintViewModel()
            : base("Print Report", "Export To Pdf And Excel", null)
        {
            if (IsInDesignMode)
            {
                List<ReportExportTypes> reportExportTypes = new List<ReportExportTypes>()
                {
                    ReportExportTypes.PDF,
                    ReportExportTypes.Excel,
                };
                // Design-time sample with one PDF row and one Excel row, so the designer has two
                // entries to render.
                ReportExportTypesList = new SpecialisedObservableCollection<ReportExportTypesViewModel>(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(), reportExportTypes.Select(x => new ReportExportTypesViewModel() { ReportFormat = x }));
            }
        }

        protected override void Initialise()
        {
            IsPrintSummaryReport = true;
            // Starts each navigation with an empty list tied to the live navigation context.
            // Refresh fills it.
            ReportExportTypesList = new SpecialisedObservableCollection<ReportExportTypesViewModel>(NavigationContext);
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                InspectionNavigationParameter paramDictionary = parameter as InspectionNavigationParameter;

                PrintAction = paramDictionary.ActionToBePerformed;
                Title = paramDictionary.Title;

                var reportTypeList = paramDictionary.ReportTypeList;

                // Wraps each format in its own row view model, so a ReportTypeList of [PDF, Excel]
                // produces two rows.
                ReportExportTypesList.AddRange(reportTypeList.Select(x => new ReportExportTypesViewModel() { ReportFormat = x}));

                // Preselects the first row so that a selected format exists when Print runs.
                ReportExportTypesList.FirstOrDefault().IsSelected = true;
            }
        }

        private void Print()
        {
            RaisePrintAction();

            // Runs after the callback, so the caller receives the format before the view closes.
            CloseAfterSave();
        }

        private void RaisePrintAction()
        {
            if (PrintAction != null)
            {
                // Only the first row with IsSelected set is used. If several rows are selected,
                // the later ones are ignored.
                PrintAction(ReportExportTypesList.FirstOrDefault(x => x.IsSelected).ReportFormat);
            }
        }

        public override void Cleanup()
        {
            if (_reportExportTypesList != null)
            {
                // Releases the list's own resources before dropping the reference.
                _reportExportTypesList.Cleanup();
                _reportExportTypesList = null;
            }
            _printCommand = null;

            base.Cleanup();
        }
    }
}
