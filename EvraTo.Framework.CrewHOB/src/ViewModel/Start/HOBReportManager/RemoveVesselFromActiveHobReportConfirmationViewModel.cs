/*
 * Confirmation dialog that asks whether a vessel's other active HOB reports should be marked
 * inactive when the vessel is removed. Refresh takes the report list, the selected row, a callback
 * and the vessel name from a parameter dictionary, and builds the prompt text. Each command passes
 * the selected row and a flag to the callback, true to mark the reports inactive and false to
 * leave them, then closes the dialog. Cleanup detaches the callback and drops the held references.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.Framework.Common.Model.CrewHOB;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.CrewHOB.ViewModel.Start.HOBReportManager
{
    public class RemoveVesselFromActiveHobReportConfirmationViewModel : BaseNavigationViewModel
    {
        private HobReportsVesselDetailsResponse _selectedVesselHobReports;
        /// <summary>
        /// Set in Refresh. MarkActiveHobReportVesselAsInactive calls it with true, and
        /// MarkActiveHobReportVesselAsActive calls it with false.
        /// </summary>
        private Action<HobReportsVesselDetailsResponse, bool> _userSaveAction;
        /// <summary>
        /// Only exposed for display; the commands send the single selected row, not this list, to
        /// the callback.
        /// </summary>
        private List<HobReportsVesselDetailsResponse> _activeVesselHobReports;
        private string _userConfirmationMessage;

        public List<HobReportsVesselDetailsResponse> ActiveVesselHobReports
        {
            get { return _activeVesselHobReports; }
            set { Set(() => ActiveVesselHobReports, ref _activeVesselHobReports, value); }
        }

        public string UserConfirmationMessage
        {
            get { return _userConfirmationMessage; }
            set { Set(() => UserConfirmationMessage, ref _userConfirmationMessage, value); }
        }

        private RelayCommand _markActiveHobReportVesselAsInactiveCommand;
        public RelayCommand MarkActiveHobReportVesselAsInactiveCommand => _markActiveHobReportVesselAsInactiveCommand ?? (_markActiveHobReportVesselAsInactiveCommand = new RelayCommand(MarkActiveHobReportVesselAsInactive));

        private RelayCommand _markActiveHobReportVesselAsActiveCommand;

        public RelayCommand MarkActiveHobReportVesselAsActiveCommand => _markActiveHobReportVesselAsActiveCommand ?? (_markActiveHobReportVesselAsActiveCommand = new RelayCommand(MarkActiveHobReportVesselAsActive));
            

        /// <summary>
        /// Passes the same text as both titles; the third base argument is null.
        /// </summary>
        public RemoveVesselFromActiveHobReportConfirmationViewModel() : base("Active HOB Group Vessel Report",
            "Active HOB Group Vessel Report", null)
        {

        }


        /// <summary>
        /// When no callback was supplied, this does nothing and the dialog stays open; otherwise
        /// the callback runs before CloseAfterSave.
        /// </summary>
        private void MarkActiveHobReportVesselAsInactive()
        {
            if(_userSaveAction != null)
            {
                _userSaveAction(_selectedVesselHobReports, true);
                CloseAfterSave();
            }
        }

        private void MarkActiveHobReportVesselAsActive()
        {
            if (_userSaveAction != null)
            {
                _userSaveAction(_selectedVesselHobReports, false);
                CloseAfterSave();
            }
        }

        /// <summary>
        /// Each indexer lookup throws if its key is missing, while a value of the wrong type turns
        /// into null through as. base.Refresh runs even when the parameter is not a dictionary, and
        /// then the earlier field values are kept.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if(parameter != null && parameter is Dictionary<string,object>)
            {
                Dictionary<string, object> param = parameter as Dictionary<string, object>;
                
                ActiveVesselHobReports = param["AvailableActiveVesselHobReportDetailsList"] as List<HobReportsVesselDetailsResponse>;
                _selectedVesselHobReports = param["SelectedVesselHobReportDetails"] as HobReportsVesselDetailsResponse;
                _userSaveAction = param["RemoveVesselFromActiveHobReportUserSaveAction"] as Action<HobReportsVesselDetailsResponse, bool>;
                UserConfirmationMessage = string.Format("Active reports are present for the vessel {0}. Do you want to mark all the reports as inactive?", param["RemovedVesselNameFromHobGroup"]);
            }
            base.Refresh(parameter);
        }


        /// <summary>
        /// The report list is cleared only when it has items. Every delegate is removed from the
        /// callback's invocation list before the field is set to null.
        /// </summary>
        public override void Cleanup()
        {
            if(ActiveVesselHobReports != null && ActiveVesselHobReports.Any())
            {
                ActiveVesselHobReports.Clear();
                ActiveVesselHobReports = null;
            }
            if(_selectedVesselHobReports != null)
            {
                _selectedVesselHobReports = null;
            }
            if(_userSaveAction != null)
            {
                foreach(var item in _userSaveAction.GetInvocationList())
                {
                    _userSaveAction -= (Action<HobReportsVesselDetailsResponse, bool>)item;
                }
                _userSaveAction = null;
            }
            // With these fields nulled, a later read of either command builds a new one through
            // its lazy getter.
            _markActiveHobReportVesselAsInactiveCommand = null;
            _markActiveHobReportVesselAsActiveCommand = null;
            base.Cleanup();
        }

    }
}
