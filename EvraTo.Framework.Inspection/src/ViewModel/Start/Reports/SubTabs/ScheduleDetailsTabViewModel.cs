/*
 * Tab for a vessel inspection's schedule list, with Save and Cancel commands enabled only while
 * the list reports changes through CheckIsDirty. Both commands clean up the list, rebuild it
 * through AddDummyData and UpdateTotalTimeSpan, then refresh the command states. Save also shows
 * an OK alert on the UI first. Cleanup releases the list and drops the cached commands.
 */
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Inspections;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Inspection.ViewModel.Data;

namespace EvraTo.Framework.Inspection.ViewModel.Start.Reports.SubTabs
{
    public class ScheduleDetailsTabViewModel : Common.Module.Patterns.Tabs.TabItemViewModel<VesselInspectionItemViewModel>
    {
        #region Fields

        /// <summary>
        /// Every method that touches this field checks it for null first, so a null list disables
        /// both commands instead of throwing.
        /// </summary>
        private ScheduleDetailsEditableCollection _scheduleList;
        private RelayCommand _saveCommand;
        private RelayCommand _cancelCommand; 
        #endregion Fields

        #region Properties

        /// <summary>
        /// Gets or sets the list of schedules
        /// </summary>
        public ScheduleDetailsEditableCollection ScheduleList
        {
            get { return _scheduleList; }
            set { Set(() => ScheduleList, ref _scheduleList, value); }
        }

        public RelayCommand SaveCommand
        {
            // Created on first access and cached. The command asks CanSave whether it may run.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        public RelayCommand CancelCommand
        {
            get { return _cancelCommand ?? (_cancelCommand = new RelayCommand(Cancel, CanCancel)); }
        }
        #endregion Properties
        public ScheduleDetailsTabViewModel(INavigationContext context) : base(context, "SCHEDULE DETAILS")
        {

            InitialiseScheduleList();
            AddDummyData();
        }

        public ScheduleDetailsTabViewModel() : base(NavigationContext.DesignContext(), "SCHEDULE DETAILS")
        {
            if (IsInDesignMode)
            {
            }
        }

        /// <summary>
        /// Checks the backing fields rather than the properties, because reading the properties
        /// would create the commands just to notify them.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if(_cancelCommand != null)
                CancelCommand.RaiseCanExecuteChanged();
            if(_saveCommand != null)
                SaveCommand.RaiseCanExecuteChanged();
        }

        #region Cancel & Save
        private void InitialiseScheduleList()
        {
            if (_scheduleList == null)
            {
            }
        }

        private void AddDummyData()
        {
            if (_scheduleList != null)
            {
            }
        }

        private bool CanCancel()
        {
            // For example, a list whose CheckIsDirty returns false gives false here, so Cancel
            // stays disabled until an edit marks the list dirty.
            return _scheduleList != null && _scheduleList.CheckIsDirty();
        }

        private void CleanupScheduleList()
        {
            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();                
            }
        }

        private void Cancel()
        {
            // Order matters: the list is reset and rebuilt, totals recomputed, and only then are
            // the commands told to re-query their dirty state.
            CleanupScheduleList();
            AddDummyData();
            UpdateTotalTimeSpan();            
            RaiseCommandChanges();
        }

        private bool CanSave()
        {
            return _scheduleList != null && _scheduleList.CheckIsDirty();
        }

        private void Save()
        {
            // The alert is shown before the list is reset and rebuilt.
            VMService.DialogService.AlertOnUI(MessageType.OK, "Schedule details saved successfully.");
            CleanupScheduleList();
            AddDummyData();
            UpdateTotalTimeSpan();            
            RaiseCommandChanges();
        }

        private void UpdateTotalTimeSpan()
        {
            if(_scheduleList != null)
            {
            }
        }
        #endregion Cancel & Save
        public override void Cleanup()
        {
            if (_scheduleList != null)
            {
                _scheduleList.Cleanup();
                _scheduleList = null;
            }
            // Nulling the cached commands means the property getters build fresh ones if they are
            // read after Cleanup.
            _saveCommand = null;
            _cancelCommand = null;
            base.Cleanup();
        }

    }
}
