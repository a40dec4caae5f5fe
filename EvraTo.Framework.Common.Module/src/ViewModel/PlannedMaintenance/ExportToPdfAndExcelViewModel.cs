/*
 * Drives a small export dialog. Refresh reads a dictionary holding the offered report formats, a
 * callback and a title, wraps each format in a selectable row and selects the first row.
 * PrintCommand passes the selected row's format to that callback and then closes the dialog
 * through CloseAfterSave. Cleanup releases the row collection and the cached command before the
 * base cleanup runs.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.DataServices.Shared.Enumerations.Common;
using EvraTo.Framework.Common.Module.ViewModel.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System.Linq;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public partial class ExportToPdfAndExcelViewModel : BaseNavigationViewModel
    {
        #region Action
        /// <summary>
        /// Callback supplied through the Refresh parameter under the key "ActionToBePerformed".
        /// Print invokes it with the chosen format and skips the call when it is null.
        /// </summary>
        public Action<ReportExportTypes> PrintAction;
        #endregion Action

        #region Property
        SpecialisedObservableCollection<ReportExportTypesViewModel> _reportExportTypesList;
        public SpecialisedObservableCollection<ReportExportTypesViewModel> ReportExportTypesList
        {
            get { return _reportExportTypesList; }
            set { Set(() => ReportExportTypesList, ref _reportExportTypesList, value); }
        }
        #endregion Property

        #region Command
        private RelayCommand _printCommand;
        public RelayCommand PrintCommand
        {
            get
            {
                // Built on first read and cached. Cleanup clears the cache, so a later read would
                // build a new command.
                return _printCommand ?? (_printCommand = new RelayCommand(Print));
            }
        }
        #endregion Command

        #region Action

        /// <summary>
        /// Hands the chosen format to the caller, then closes the dialog.
        /// </summary>
        private void Print()
        {
            // The callback runs first, and the dialog closes only after it returns.
            RaisePrintAction();
            CloseAfterSave();
        }

        private void RaisePrintAction()
        {
            // Takes the first row flagged IsSelected. Refresh flags the first row, so a selection
            // exists from the start.
            if (PrintAction != null)
                PrintAction(ReportExportTypesList.FirstOrDefault(x => x.IsSelected).ReportFormat);
        }

        #endregion Action

        #region Methods
        protected override void Initialise()
        {
            // Refresh adds rows to this collection, so it has to exist before Refresh runs.
            ReportExportTypesList = new SpecialisedObservableCollection<ReportExportTypesViewModel>(NavigationContext);
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                var objectDict = parameter as Dictionary<string, object>;
                // The dictionary must carry the keys ReportTypeList, ActionToBePerformed and
                // Title, and ReportTypeList must hold a List of ReportExportTypes.
                var reportTypeList = (List<ReportExportTypes>)objectDict["ReportTypeList"];
                PrintAction = objectDict["ActionToBePerformed"] as Action<ReportExportTypes>;
                ReportExportTypesList.AddRange(reportTypeList.Select(x => new ReportExportTypesViewModel()
                {
                    ReportFormat = x,
                }));
                // With formats A and B offered, A is selected, so Print with no user change hands
                // A to the callback.
                ReportExportTypesList.FirstOrDefault().IsSelected = true;
                Title = objectDict["Title"] as string;
            }
        }

        #endregion Methods

        public override void Cleanup()
        {
            if (_reportExportTypesList != null)
            {
                _reportExportTypesList.Cleanup();
                _reportExportTypesList = null;
            }
            _printCommand = null;
            base.Cleanup();
        }
    }
}
