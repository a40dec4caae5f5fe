/*
 * Tears down a ScheduleTask view model so it can be discarded. Cleanup first unregisters its
 * messenger handlers, clears its command fields and delegate fields, and calls CleanupProgess. It
 * then goes through each child list, lookup and selection: it detaches this object's handlers from
 * their events, calls their own Cleanup, or Clear for the calendar and counter lists, and nulls
 * the reference. base.Cleanup runs last.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Media;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Contracts.Custom.Document;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.Framework.Common.Module.ViewModelBase.Vessel;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Data;
using EvraTo.DataServices.Shared.Contracts.Common;
using GalaSoft.MvvmLight.Messaging;
using GalaSoft.MvvmLight.Command;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddJobs
{
    public partial class ScheduleTaskViewModel : BaseEntityWrapper<ScheduleTask>
    {
        #region Methods
        /// <summary>
        /// Messenger handlers are removed first, so later Messenger.Default sends on these tokens
        /// do not reach this instance while its collections are being cleared. base.Cleanup is
        /// called only after every member declared here has been handled.
        /// </summary>
        public override void Cleanup()
        {
            UnregisterMessengers();
            CleanupCommands();
            CleanupActions();
            CleanupProgess();

            //Cleanup RankLookup
            if (RankLookup != null)
            {
                RankLookup.Cleanup();
                RankLookup = null;
            }

            //Cleanup FuelOilParameterList/MeasurementPointList
            if (FuelOilParameterList != null)
            {
                FuelOilParameterList.Cleanup();
                // Removing RaiseValuesChanged drops the reference from the child list's event back
                // to this view model.
                FuelOilParameterList.ValuesChanged -= RaiseValuesChanged;
                FuelOilParameterList = null;
            }
            if (MeasurementPointList != null)
            {
                MeasurementPointList.Cleanup();
                MeasurementPointList = null;
            }
            if (ConditionJobList != null)
            {
                // Here the handler is detached before the child's Cleanup runs, so
                // ConditionalValuesChanged does not reach RaiseValuesChanged during that call.
                ConditionJobList.ConditionalValuesChanged -= RaiseValuesChanged;
                ConditionJobList.Cleanup();
                ConditionJobList = null;
            }
            if (JobList != null)
            {
                JobList.Cleanup();
                JobList = null;
            }
            //Cleanup Image.
            if (_previousComponentImage != null)
            {
                _previousComponentImage = null;
            }

            //Cleanup Document Details
            if (Items != null)
            {
                // OnDocumentCollectionChanged is unhooked before the per-item handlers are removed
                // and before Items.Cleanup is called.
                Items.OnDocumentCollectionChanged -= RaiseCommandChanges;

                if (Items.Any())
                {
                    // ToList takes a snapshot of the documents, and ForEach then removes
                    // Item_PropertyChanged from each one.
                    Items.ToList().ForEach(x => x.PropertyChanged -= Item_PropertyChanged);
                }

                Items.Cleanup();
                Items = null;
            }
            //Cleanup Vibration.
            if (VibrationList != null)
            {
                VibrationList.Cleanup();
                VibrationList = null;
            }

            //Cleanup ResponsibleRank
            if (_selectedResponsibility != null)
            {
                _selectedResponsibility.Cleanup();
                _selectedResponsibility = null;
            }

            //Cleanup Apporver
            if (ApproversList != null)
            {
                ApproversList.Cleanup();
                ApproversList = null;
            }

            if (ComponentImageSource != null)
            {
                ComponentImageSource = null;
            }
            if (CBMStandardList != null)
            {
                CBMStandardList.Cleanup();
                CBMStandardList = null;
            }

            //Cleanup ResourceRequired
            if (AvailableResourceRequiredList != null)
            {
                AvailableResourceRequiredList.Cleanup();
            }

            //Cleanup Required
            if (RequiredSpareList != null)
            {
                RequiredSpareList.Cleanup();
                RequiredSpareList = null;
            }

            //Clean StaffDetails.
            if (_staffList != null)
            {
                _staffList.Cleanup();
                _staffList = null;
            }

            if (CalendarBasedList != null)
            {
                // These two lists are emptied with Clear rather than Cleanup and are then dropped.
                CalendarBasedList.Clear();
                CalendarBasedList = null;
            }

            if (CounterBasedList != null)
            {
                CounterBasedList.Clear();
                CounterBasedList = null;
            }

            if (JobIntervalTypeList != null)
            {
                JobIntervalTypeList.Cleanup();
                JobIntervalTypeList = null;
            }

            if (SelectedCalendar != null)
            {               
                SelectedCalendar = null;
            }

            if (SelectedCounter != null)
            {
                SelectedCounter = null;
            }

            // The backing field is cleared directly, so no property setter logic runs for it.
            _selectedJobIntervalType = null;
            base.Cleanup();
        }

        /// <summary>
        /// Assigning null removes every subscriber of each delegate at once. This clears the
        /// callbacks that other code attached to this view model.
        /// </summary>
        private void CleanupActions()
        {
            if (ValuesChanged != null)
            {
                ValuesChanged = null;
            }
            if (OnDataLoadComplete != null)
            {
                OnDataLoadComplete = null;
            }
            if (OnPropertiesChanged != null)
            {
                OnPropertiesChanged = null;
            }
            if (RaiseItemCommandAction != null)
            {
                RaiseItemCommandAction = null;
            }
        }

        /// <summary>
        /// Only the backing fields are nulled here. The command objects themselves are not
        /// disposed.
        /// </summary>
        private void CleanupCommands()
        {
            _editCBMStandardsCommand = null;
            _getFuelParamterListCommand = null;
            _addImageCommand = null;
            _eddImageCommand = null;
            _addResourceMappingCommand = null;
            _downloadImageCommand = null;
        }

        /// <summary>
        /// MvvmLight removes a registration only when the message type, the recipient, the token
        /// and the action all match the original Register call. If any of them differ, that handler
        /// stays registered.
        /// </summary>
        private void UnregisterMessengers()
        {
            Messenger.Default.Unregister<string>(this, PtrId, SetImageLocation);
            Messenger.Default.Unregister<EntityChangedMessage<List<SearchPartResponseViewModel>>>(this, PtrId, AddAddtionalParts);
            // This registration uses ID as its token, while the other registrations here use
            // PtrId. The token must be the same value the registration used.
            Messenger.Default.Unregister<List < EvraTo.Contracts.Custom.PlannedMaintenance.TaskMappedRanks >>(this, ID, UpdateStaffDetails);

            Messenger.Default.Unregister<ImageSource>(this, PtrId, SetImage);
            Messenger.Default.Unregister<SpecialisedObservableCollection<CBMTaskConditionViewModel>>(this, PtrId, SetEditedStandards);
        }

        #endregion
    }
}
