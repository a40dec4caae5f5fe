/*
 * Adds the two due-date properties, the trigger-date lock and the work-order command to the
 * JobsToTrigger wrapper. The constructors in the other part call OnInitialised, which fills a
 * missing trigger date for Open or Due rows; SetTriggerDueDateReadOnly later sets the lock from
 * the caller's flag and StatusId. ViewWorkOrderCommand builds its navigation parameter from the
 * row's ids and the vessel held in _selectedVessel, and Cleanup drops both that vessel and the
 * cached command before the base cleanup.
 */
using System;
using System.Linq.Expressions;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Vessel;
using EvraTo.DataServices.Shared;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ModuleNavigation.PlannedMaintenance;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class JobsToTriggerViewModel : BaseEntityWrapper<JobsToTrigger>
    {
        #region Properties

        #region Mapped Properties

        public DateTime? OriginalDueDate
        {
            get { return Entity == null ? null : Entity.OriginalDueDate; }
            set
            {
                if (Entity != null)
                {
                    // DateTime equality compares ticks only, so a value that differs just in Kind
                    // counts as unchanged and is not stored; null against null is also unchanged.
                    if (!object.Equals(Entity.OriginalDueDate, value))
                    {
                        Entity.OriginalDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => OriginalDueDate);
                }
            }
        }

        public DateTime? TriggerDueDate
        {
            get { return Entity == null ? null : Entity.TriggerDueDate; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.TriggerDueDate, value))
                    {
                        // The default written by OnInitialised goes straight to the entity and
                        // skips this setter, so bound controls get no PropertyChanged for it.
                        Entity.TriggerDueDate = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => TriggerDueDate);
                }
            }
        }

        #endregion

        #region Unmapped Properties

        /// <summary>
        /// Stays false until SetTriggerDueDateReadOnly is called, so a row of any status is
        /// editable before then.
        /// </summary>
        private bool _isTriggerDateReadOnly;
        private UserMenuItem _selectedVessel;

        #endregion

        #region Commands

        private RelayCommand _viewWorkOrderCommand;
        public RelayCommand ViewWorkOrderCommand
        {
            // Created on first read; with no CanExecute the command is always enabled.
            get { return _viewWorkOrderCommand ?? (_viewWorkOrderCommand = new RelayCommand(NavigateViewWorkOrder)); }
        }

        #endregion

        #endregion

        #region Methods

        #region Events

        /// <summary>
        /// Open or Due jobs with no trigger date default to today at midnight. The date is written
        /// to the entity directly, so it is not marked dirty.
        /// </summary>
        void OnInitialised()
        {
            if (!Entity.TriggerDueDate.HasValue)
            {
                // Any other status, including a null StatusId, keeps a null trigger date.
                if (StatusId == EnumsHelper.GetKeyValue(JobStatus.Open) || StatusId == EnumsHelper.GetKeyValue(JobStatus.Due))
                {
                    // The three-argument DateTime constructor gives a midnight value with Kind
                    // Unspecified.
                    Entity.TriggerDueDate = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
                }
            }
        }

        #endregion

        #region Functions
        /// <summary>
        /// The caller's flag applies only to Open jobs. Any other status is always read-only.
        /// </summary>
        public void SetTriggerDueDateReadOnly(bool isReadOnly)
        {
            _isTriggerDateReadOnly = isReadOnly;
            // For example, a Due row called with false ends up read-only; only an Open row can end
            // up editable.
            if (StatusId != EnumsHelper.GetKeyValue(JobStatus.Open))
            {
                _isTriggerDateReadOnly = true;
            }          
            RaisePropertyChanged(() => IsTriggerDateReadOnly);
        }

        #endregion

        #region Private Methods

        #region Forms Navigation 

        /// <summary>
        /// Opens the work order with this row as the parent and the vessel that was selected.
        /// </summary>
        void NavigateViewWorkOrder()
        {
            // ParentId takes this row's ID from the base wrapper; a null _selectedVessel is passed
            // on as null.
            PMSNavigationParameter arg = new PMSNavigationParameter
            {
                WorkOrderId = PwoId,
                ScheduleTaskId = PstId,
                ComponentId = ComponentId,
                ParentId = ID,
                ShowBlueRibbonActions = true,
                SelectedVessel = _selectedVessel
            };
            VMService.ModuleNavigationService.PlannedMaintenance.NavigateWorkOrder(arg);
        } 
        #endregion
        #endregion


        #endregion

        #region Cleanup
        /// <summary>
        /// Releases the vessel reference and the cached command. Reading the command again will
        /// create a new one.
        /// </summary>
        public override void Cleanup()
        {
            if (_selectedVessel != null)
            {
                _selectedVessel = null;
            }

            _viewWorkOrderCommand = null;
            base.Cleanup();
        } 
        #endregion
    }
}
