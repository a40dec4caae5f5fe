/*
 * A view model for entering new counter readings for a vessel's components and saving them in
 * batches. RefreshAsync reads the vessel, interval type and parent ids from a parameter dictionary
 * and loads the vessel's batch-size attribute. It then builds a VesselComponentDetailsViewModel
 * and subscribes to its events. Save validates the input, clears meter condition ids on rows that
 * have a reading, and starts UpdateComponentCounterReadings, which sends those rows batch by
 * batch, marks the rows of each successful batch and advances a progress value. When the marked
 * rows match the rows with a reading, it reports success, notifies the parent through the
 * messenger and closes; Cleanup unsubscribes from the child and releases it.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.Framework.Common.Model.VesselDetails;
using VesselSpecificAttributeType = EvraTo.DataServices.Shared.Enumerations.Vessel.VesselSpecificAttributeType;
using EvraTo.Framework.PlannedMaintenance.Properties;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.ComponentCounter
{
    public class ComponentCounterUpdateReadingsViewModel : BaseNavigationViewModel
    {
        #region Private Member

        /// <summary>
        /// Set from the RefreshAsync parameter dictionary; _parentId is also used as the messenger
        /// token after a successful save.
        /// </summary>
        private string _vesselId;
        private string _intervalTypeId;
        private string _parentId;
        /// <summary>
        /// Parsed from the vessel attribute; stays 0 when the attribute is absent or unparsable,
        /// and at 0 UpdateComponentCounterReadings sends nothing.
        /// </summary>
        private int _updateComponentCounterBatchSize;
        /// <summary>
        /// True when every row with a reading was marked as updated; decides whether the success
        /// dialog and close happen.
        /// </summary>
        private bool _isComponentCounterUpdated;
        /// <summary>
        /// Ceiling of row count over batch size, e.g. 25 rows with batch size 10 gives (25 + 9) /
        /// 10 = 3.
        /// </summary>
        private int _numberOfBatches;
        private DateTime? _newReadingDate;
        private VesselComponentDetailsViewModel _vesselComponentDetails;
        /// <summary>
        /// Has no setter, so the change notification is raised by hand when a batched save starts.
        /// </summary>
        private bool _showUpdateStatusColumn;
        private int _totalComponentCountersToUpdate;
        /// <summary>
        /// Percentage of batches processed so far, not of rows.
        /// </summary>
        private double _progressBarValue;
        private RelayCommand _saveCommand;

        #endregion

        #region Public Properties

        public DateTime? NewReadingDate
        {
            get { return _newReadingDate; }
            set
            {
                // Runs only when the value actually changes; ResetNewReadingDate writes the field
                // directly and so skips this row enabling.
                if (Set(() => NewReadingDate, ref _newReadingDate, value))
                {
                    VesselComponentDetails.EnableRowsForEdit(NewReadingDate);
                    RaiseCommandChanges();
                }
            }
        }

        public VesselComponentDetailsViewModel VesselComponentDetails
        {
            get { return _vesselComponentDetails; }
            set
            {
                Set(() => VesselComponentDetails, ref _vesselComponentDetails, value);
            }
        }

        public bool ShowUpdateStatusColumn
        {
            get { return _showUpdateStatusColumn; }
        }

        public int TotalComponentCountersToUpdate
        {
            get { return _totalComponentCountersToUpdate; }
        }

        public double ProgressBarValue
        {
            get { return _progressBarValue; }
            set { Set(() => ProgressBarValue, ref _progressBarValue, value); }
        }

        public RelayCommand SaveCommand
        {
            // Created lazily; RaiseCommandChanges checks the backing field so it never creates the
            // command just to notify it.
            get { return _saveCommand ?? (_saveCommand = new RelayCommand(Save, CanSave)); }
        }

        #endregion

        #region Constructor

        public ComponentCounterUpdateReadingsViewModel() : base("Update Readings", "Update Readings", new ResourceIcon(Resources.Icon_UpdateReadings))
        {
            AddValidation();

            if (IsInDesignMode)
            {
                NewReadingDate = DateTime.Now;                
                VesselComponentDetails = new VesselComponentDetailsViewModel();
            }
        }

        #endregion

        #region Abstract Overrides

        public override async Task RefreshAsync(object parameter)
        {
            // The as cast yields null for any other parameter type, so the ids keep their earlier
            // values and the title is left unchanged.
            var filterParameter = parameter as Dictionary<string, object>;

            if (filterParameter != null)
            {
                // The Dictionary indexer throws KeyNotFoundException if any of these three keys is
                // missing.
                _vesselId = filterParameter["VesselId"].ToString();
                _intervalTypeId = filterParameter["IntervalTypeId"].ToString();
                _parentId = filterParameter["ParentId"].ToString();

                var intervalType = (CounterIntervalTypes)Enum.Parse(typeof(CounterIntervalTypes), EnumsHelper.GetEnumItemFromKeyValue(typeof(CounterIntervalTypes), _intervalTypeId));
                Title = string.Format("Update {0} Readings", EnumsHelper.GetDescription(intervalType));
            }

            // Awaited first so the batch size is known before any save can run.
            await GetVesselSpecificAttributes();
            VesselComponentDetails = new VesselComponentDetailsViewModel(NavigationContext, _vesselId, _intervalTypeId);

            // Handlers are attached to the newly created child; Cleanup detaches them.
            VesselComponentDetails.RaiseCommandChange += RaiseCommandChanges;
            VesselComponentDetails.ResetNewReadingDate += ResetNewReadingDate;

            VesselComponentDetails.Refresh();
        }

        public override bool CanClose()
        {
            // Blocks closing while the attribute load or a batched save holds the busy state.
            return !IsBusy;
        }

        public override void RaiseCommandChanges()
        {
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Restores the date without going through the setter, so rows are not re-enabled and
        /// commands are not re-evaluated; the notification still updates the UI.
        /// </summary>
        private void ResetNewReadingDate(DateTime? previousdate)
        {
            _newReadingDate = previousdate;
            RaisePropertyChanged(() => NewReadingDate);
        }

        private bool CanSave()
        {
            // Enabled when any row is new, dirty, or has a dirty fuel mode.
            return
                   VesselComponentDetails != null
                && VesselComponentDetails.Any(x => (x.IsNew || x.IsDirty || (x.ComponentFuelModes != null && x.ComponentFuelModes.Any(f => f.IsDirty))));
        }

        private void Save()
        {
            if (Validate())
            {
                // Only RunningHours is checked here, so a date with meter readings but no running
                // hours on any row still raises this error.
                if (NewReadingDate.HasValue && VesselComponentDetails != null && VesselComponentDetails.All(x => x.RunningHours == null))
                {
                    VMService.DialogService.AlertOnUI(MessageType.Error, "At least one Component Reading should be entered.");
                }
                else if (Validate())
                {
                    // ToList materializes the filtered rows before they are changed; every row
                    // with a reading loses its meter condition before sending.
                    VesselComponentDetails.Where(y => (y.RunningHours.HasValue || y.MeterTotalReading.HasValue) && !string.IsNullOrWhiteSpace(y.MeterConditionId)).ToList().ForEach(x => x.MeterConditionId = null);
                    // Not awaited, so Save returns at once while the batches run under the busy
                    // state.
                    var updateComponentReadings = UpdateComponentCounterReadings();
                }
            }
        }

        private void AddValidation()
        {
            AddPropertyValidation(() => NewReadingDate, () =>
            {
                if (!NewReadingDate.HasValue)
                {
                    return "New counter reading date cannot be blank.";
                }
                return string.Empty;
            });
        }

        private async Task UpdateComponentCounterReadings()
        {
            // Cancels any earlier operation; the new token is checked before each batch and passed
            // to the service call.
            ReleaseCurrentCancelationToken();
            var cancelToken = CreateCurrentCancelationToken();

            UpdateResponse<CounterComponentReading> response = null;

            try
            {
                AddIsBusy();

                if (VesselComponentDetails != null && VesselComponentDetails.Any())
                {
                    // With a batch size of 0 or less nothing is sent and
                    // _isComponentCounterUpdated keeps its previous value.
                    if (_updateComponentCounterBatchSize > 0)
                    {
                        _showUpdateStatusColumn = true;
                        RaisePropertyChanged(() => ShowUpdateStatusColumn);

                        var counter = 1;
                        var fromIndex = 0;
                        var toIndex = 0;

                        var totalComponentCountersUpdated = 0;
                        // The target count for success covers only rows with running hours or a
                        // meter reading.
                        _totalComponentCountersToUpdate = VesselComponentDetails.Count(y => y.RunningHours.HasValue || y.MeterTotalReading.HasValue);
                        RaisePropertyChanged(() => TotalComponentCountersToUpdate);

                        _numberOfBatches = (VesselComponentDetails.Count + (_updateComponentCounterBatchSize - 1)) / _updateComponentCounterBatchSize;

                        while (counter <= _numberOfBatches && !cancelToken.IsCancellationRequested)
                        {                            
                            // Index ranges are 1-based: with batch size 10, batch 1 covers 1..10
                            // and batch 2 covers 11..20.
                            fromIndex = toIndex + 1;
                            toIndex = _updateComponentCounterBatchSize * counter;

                            // A deferred query, evaluated again at Any, Select and the ToList used
                            // for marking.
                            var componentCountersToBeUpdated = VesselComponentDetails
                                .Where(y => y.Index >= fromIndex && y.Index <= toIndex && (y.RunningHours.HasValue || y.MeterTotalReading.HasValue));
                                
                            if (componentCountersToBeUpdated != null && componentCountersToBeUpdated.Any())
                            {
                                var counterComponent = new CounterComponentReading()
                                {
                                    ReadingDate = Convert.ToDateTime(NewReadingDate),
                                    VesselId = _vesselId,
                                    IntervalTypeId = _intervalTypeId,
                                    ComponentDetails = componentCountersToBeUpdated.Select(x => x.Entity).ToList().ToList()
                                };

                                if (counterComponent != null)
                                {
                                    response = await VMService.DataService.VesselPMSService.UpdateVesCompCounterReading(counterComponent, false, cancelToken);
                                }
                            }

                            // A batch with no rows leaves response null, so no rows are marked for
                            // it.
                            if (response != null && response.OperationSuccess)
                            {
                                componentCountersToBeUpdated.ToList().ForEach(x => x.IsCounterReadingUpdated = true);
                            }

                            // For example, after batch 2 of 3 this gives 66.
                            ProgressBarValue = (int)((counter / (double)_numberOfBatches) * 100);
                            // Cleared so a later batch that sends nothing does not reuse this
                            // batch's success.
                            response = null;

                            counter = counter + 1;
                        }

                        totalComponentCountersUpdated = VesselComponentDetails.Count(y => y.IsCounterReadingUpdated);
                        // For example, 12 rows with readings but only 10 marked leaves this false,
                        // so the view stays open.
                        _isComponentCounterUpdated = (_totalComponentCountersToUpdate == totalComponentCountersUpdated);
                    }
                }
            }
            catch (OperationCanceledException)
            {
                // Rows from batches that finished before cancellation stay marked, but no success
                // is reported.
                _isComponentCounterUpdated = false;
            }
            finally
            {
                RemoveIsBusy();
            }

            // Evaluated after the busy state is removed, so CanClose allows CloseAfterSave.
            if (_isComponentCounterUpdated)
            {
                VMService.DialogService.AlertOnUI(MessageType.Success, "Component counter reading updated successfully.");
                // The message body is empty; recipients registered with the parent id as token are
                // the ones notified.
                Messenger.Default.Send(string.Empty, _parentId);
                CloseAfterSave();
            }
        }

        private async Task GetVesselSpecificAttributes()
        {
            AddIsBusy();
            // Cancels any running operation before creating the token for this request.
            ReleaseCurrentCancelationToken();

            var token = CreateCurrentCancelationToken();

            List<VesselAttributeSpecificValue> attributes = null;
            // Only the batch-size attribute is requested.
            var vlkIds = new List<string>() { EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UpdateComponentCounterBatchSize) };

            try
            {
                attributes = await VMService.DataService.VesselServiceCoreAPI.GetVesselSpecificAttributeValues(new GetVesselSpecificAttributeValuesRequest() { VesselId = _vesselId, VlkIds = vlkIds }, token);
            }
            catch (OperationCanceledException)
            {
            }
            finally
            {
                RemoveIsBusy();
            }

            if (attributes != null)
            {
                var updateComponentCounterBatchSizeAttribute = attributes.FirstOrDefault(x => x.VlkId == EnumsHelper.GetKeyValue(VesselSpecificAttributeType.UpdateComponentCounterBatchSize));
                if (updateComponentCounterBatchSizeAttribute != null)
                {
                    // The vessel-specific value is preferred over the global one; a value that
                    // fails to parse, such as "abc", sets the batch size to 0.
                    int.TryParse(updateComponentCounterBatchSizeAttribute.VesselSpecificValue ?? updateComponentCounterBatchSizeAttribute.GlobalValue, out _updateComponentCounterBatchSize);
                }
            }
        }

        #endregion

        #region Cleanup

        public override void Cleanup()
        {
            if (_vesselComponentDetails != null)
            {
                // Detached before the child is cleaned up so it no longer holds references to this
                // view model.
                _vesselComponentDetails.RaiseCommandChange -= RaiseCommandChanges;                
                _vesselComponentDetails.ResetNewReadingDate -= ResetNewReadingDate;
                _vesselComponentDetails.Cleanup();
                _vesselComponentDetails = null;
            }

            // Dropped so the SaveCommand getter would create a new command if it were asked for
            // again.
            _saveCommand = null;
            
            base.Cleanup();
        }

        #endregion
    }
}
