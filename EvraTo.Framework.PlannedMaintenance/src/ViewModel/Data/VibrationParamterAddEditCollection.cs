using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    /// <summary>
    /// Represents a view model class to manage a collection of VibrationMeasurementPoints objects.
    /// </summary>
    public class VibrationParamterAddEditCollection : BaseEditableCollection<VibrationMeasurementPoints>
    {
        /// <summary>
        /// Represents the maximum number of measurement points allowed.
        /// </summary>
        private const int _maxMeasurementPoints = 5;

        /// <summary>
        /// Represents the count of measurement points for vibration.
        /// </summary>
        private int _measurementPointsCount;

        /// <summary>
        /// Represents the Frequency variable of type nullable decimal.
        /// </summary>
        /// <value>
        /// The Frequency variable can store a decimal value or a null value.
        /// </value>
        private decimal? _frequency;

        /// <summary>
        /// Represents a flag indicating whether measurement points can be added.
        /// </summary>
        private bool _canAddMeasurementPoints;

        /// <summary>
        /// Action to be performed when the parameter checked value is changed.
        /// </summary>
        public System.Action ParamterCheckedValueChanged;

        /// <summary>
        /// Represents the action to be performed when the frequency changes.
        /// </summary>
        public System.Action OnFrequencyChange;

        /// <summary>
        /// Represents a boolean value indicating whether the edit mode is active or not.
        /// </summary>
        private bool _isInEditMode;

        /// <summary>
        /// Represents a boolean value indicating whether the work is done or not.
        /// </summary>
        private bool _isReportWorkDone;

        #region ViewModel Properties

        /// <summary>
        /// Gets or sets the count of measurement points.
        /// </summary>
        /// <value>The count of measurement points.</value>
        public int MeasurementPointsCount
        {
            get
            {
                return _measurementPointsCount;
            }
            set
            {
                Set(() => MeasurementPointsCount, ref _measurementPointsCount, value);
            }
        }

        /// <summary>
        /// Gets or sets the frequency.
        /// </summary>
        /// <returns>The frequency.</returns>
        public decimal? Frequency
        {
            get { return _frequency; }
            set
            {
                // Set returns true only when the value actually differs, so assigning the same
                // frequency does not recalculate velocities or raise OnFrequencyChange.
                if (Set(() => Frequency, ref _frequency, value))
                {
                    OnFrequencyChanged();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether measurement points can be added.
        /// </summary>
        public bool CanAddMeasurementPoints
        {
            get
            {
                return _canAddMeasurementPoints;
            }
            set
            {
                Set(() => CanAddMeasurementPoints, ref _canAddMeasurementPoints, value);
            }
        }

        #endregion

        public VibrationParamterAddEditCollection(INavigationContext context, bool isReportWorkDone) : base(context)
        {
            _isReportWorkDone = isReportWorkDone;
            // Runs once, before any item is added, so at construction Items holds no live rows and
            // CanAddMeasurementPoints starts true as long as the base has created Items. It is
            // recomputed against the limit of five whenever the count is refreshed.
            CheckMaximumRows();
        }

        /// <summary>
        /// Creates a new instance of the VibrationMeasurementPoints class and returns it.
        /// </summary>
        /// <returns>A new instance of the VibrationMeasurementPoints class.</returns>
        public override object Create()
        {
            // The true flag marks the point as newly created here. Points loaded through
            // SetVibrationList pass false.
            VibrationMeasurementPoints item = new VibrationMeasurementPoints(NavigationContext, true)
            {
                ParamterCheckedValuesChanged =
                 new System.Action(RaiseParameterValueChanged),
                ParamterValuesChanged = new System.Action(RaiseParameterValueChanged)
            };

            // Validation rules are built before the item is returned, so ValidateItem can call
            // item.Validate on any row created from the grid.
            item.CreateValidations();
            return item;
        }

        /// <summary>
        /// Executes the delete operation on the selected item in the collection.
        /// </summary>
        protected override void ExecuteDelete()
        {
            if (SelectedItem != null)
            {
                // A point that already has a stored key stays in the list flagged as deleted, so
                // the deletion is kept for saving. A point with no key was never stored and is
                // removed outright.
                SelectedItem.IsDeleted = true;

                if (!SelectedItem.HasPrimaryKeyId)
                {
                    base.Remove(SelectedItem);
                }
            }

            // Add is re-enabled only while fewer than five live rows remain. The count is then
            // refreshed so that deleted rows are excluded.
            CheckMaximumRows();
            SetMeasurementPointCount();
        }

        /// <summary>
        /// Checks whether the deletion operation can be performed.
        /// </summary>
        /// <returns>True if the deletion operation can be performed; otherwise, false.</returns>
        protected override bool CanDelete()
        {
            // Once SetVibrationList has loaded existing points, the collection counts as being in
            // edit mode and no row can be deleted.
            return (base.CanDelete() && _isInEditMode == false);
        }

        /// <summary>
        /// Initializes the context menu for the vibration parameter view.
        /// </summary>
        /// <returns>A list of MenuItem objects representing the context menu items.</returns>
        protected override List<MenuItem> InitialiseContextMenu()
        {
            return new List<MenuItem>
            {
                   new MenuItem
                    {
                        Label = "Remove Measurement Point",
                        Command = DeleteCommand,
                        Icon = new EvraTo.Framework.Common.Model.Icons.ResourceIcon("RemoveGeometry")
                    }
            };
        }

        /// <summary>
        /// Updates the specified item in the collection.
        /// </summary>
        /// <param name="item">The item to be updated.</param>
        protected override void UpdateItem(VibrationMeasurementPoints item)
        {
            // Refreshing the count on every update keeps MeasurementPointsCount equal to the
            // number of rows not flagged as deleted.
            SetMeasurementPointCount();
            if (_isReportWorkDone)
            {
                // When work done is being reported, any updated row is treated as holding readings
                // and its threshold colour is recalculated from them.
                item.HasValue = true;
                item.SetThresholdColor();
            }

        }

        /// <summary>
        /// Validates the given item and its old values based on certain conditions.
        /// </summary>
        /// <param name="item">The item to validate.</param>
        /// <param name="oldValues">The old values of the item.</param>
        /// <returns>
        /// <c>true</c> if the item is valid; otherwise, <c>false</c>.
        /// </returns>
        protected override bool ValidateItem(VibrationMeasurementPoints item, System.Collections.Generic.IDictionary<string, object> oldValues)
        {
            bool isValid = true;

            // In work-done mode only the ten reading values are validated. Duplicate locations and
            // checked selections are not tested here.
            if (_isReportWorkDone)
            { isValid = item.AxialDisp.Validate() && item.AxialAcce.Validate() && item.AxialVelocity.Validate() && item.HorizontalDisp.Validate() && item.HorizontalAcce.Validate() && item.HorizontalVelocity.Validate() && item.VerticalDisp.Validate() && item.VerticalAcce.Validate() && item.VerticalVelocity.Validate() && item.RmsVelocity.Validate(); }
            else
            {
                // Rows flagged as deleted skip all checks and always count as valid.
                if (!item.IsDeleted)
                {
                    if (((Items != null && Items.Any()) && item.Validate()))
                    {
                        // The item is itself in Items, so exactly one match means it is unique.
                        // For example, two rows with section name " Pump " and "Pump" and the same
                        // SectionNo give a count of 2 and fail. Blank names never match, so an
                        // item with a blank name gives a count of 0 and also fails.
                        isValid = Items.Count(x =>
                                    !string.IsNullOrWhiteSpace(x.SectionName)
                                    && !string.IsNullOrWhiteSpace(item.SectionName)
                                    && x.SectionName.Trim() == item.SectionName.Trim() && x.SectionNo == item.SectionNo) == 1;

                        if (!isValid)
                        {
                            VMService.DialogService.AlertOnUI(MessageType.Error, "Combination of Location and Description already exist.");
                        }
                        else
                        {
                            // Valid if any of the nine axis readings is checked, or if RMS
                            // velocity is checked. Only a row with all ten unchecked fails.
                            isValid = !(!item.AxialDisp.IsParamterChecked && !item.AxialAcce.IsParamterChecked
                                          && !item.AxialVelocity.IsParamterChecked && !item.HorizontalDisp.IsParamterChecked
                                          && !item.HorizontalAcce.IsParamterChecked && !item.HorizontalVelocity.IsParamterChecked
                                          && !item.VerticalDisp.IsParamterChecked && !item.VerticalAcce.IsParamterChecked
                                          && !item.VerticalVelocity.IsParamterChecked) || item.RmsVelocity.IsParamterChecked;

                            if (!isValid)
                            {
                                VMService.DialogService.AlertOnUI(MessageType.Error, "At least one measurement point should be selected.");
                            }

                        }
                    }
                }
            }

            return isValid;
        }

        /// <summary>
        /// Refreshes the items in the collection.
        /// </summary>
        /// <param name="token">A CancellationToken used to cancel the operation.</param>
        /// <returns>A Task representing the asynchronous operation.</returns>
        public override Task RefreshItems(CancellationToken token)
        {
            return null;
        }

        /// <summary>
        /// Raises the parameter value changed event.
        /// </summary>
        private void RaiseParameterValueChanged()
        {
            if (ParamterCheckedValueChanged != null)
            {
                ParamterCheckedValueChanged();
            }
        }

        /// <summary>
        /// Sets the list of vibration measurement points grouped by parameter type.
        /// </summary>
        /// <param name="groupedList">The grouped list of vibration measurement points.</param>
        public void SetVibrationList(List<List<CBMTaskParameterValue>> groupedList)
        {
            if (groupedList != null && groupedList.Any())
            {
                foreach (var item in groupedList)
                {
                    // Rows loaded here get only the checked-value callback. New rows from Create
                    // also report value changes through ParamterValuesChanged.
                    Add(new VibrationMeasurementPoints(NavigationContext, item, false)
                    {
                        ParamterCheckedValuesChanged =
                                new System.Action(RaiseParameterValueChanged)
                    });
                }
            }

            // Set even when the list is null or empty, so deletion is disabled from this point on
            // regardless of what was loaded.
            _isInEditMode = true;
        }

        /// <summary>
        /// Raises the CollectionChanged event.
        /// </summary>
        /// <param name="e">The event data.</param>
        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            // Runs after the base has raised the event, so the count is updated on every add,
            // remove or reset.
            SetMeasurementPointCount();
        }

        /// <summary>
        /// Sets the count of measurement points based on the items.
        /// </summary>
        private void SetMeasurementPointCount()
        {
            // With a null Items the count is 0 instead of throwing.
            MeasurementPointsCount = Items != null ? Items.Count(x => !x.IsDeleted) : 0;
            if (Items != null)
            {
                CheckMaximumRows();
            }
        }

        /// <summary>
        /// This method is called when the frequency is changed.
        /// It updates the velocity values for each item in the Items collection based on the new frequency.
        /// </summary>
        private void OnFrequencyChanged()
        {
            if (Items != null && Items.Any())
            {
                // Every item gets the new frequency, including rows flagged as deleted. The
                // external callback is raised only after all velocities have been recalculated.
                Items.ToList().ForEach(item => item.SetFrequencyAndCalculateVelocity(_frequency));
            }

            if (OnFrequencyChange != null)
            {
                OnFrequencyChange();
            }
        }

        /// <summary>
        /// Checks the maximum number of rows allowed in the Items collection.
        /// </summary>
        private void CheckMaximumRows()
        {
            // A live count of 4 allows adding and 5 blocks it. Rows flagged as deleted do not
            // count toward the limit.
            CanAddMeasurementPoints = Items.Where(x => !x.IsDeleted).Count() < _maxMeasurementPoints;
        }

        /// <summary>
        /// Performs cleanup operations for the VibrationParamterAddEditCollection.
        /// </summary>
        public override void Cleanup()
        {
            if (ParamterCheckedValueChanged != null)
            {
                // Dropping the external callbacks releases references to the subscribers before
                // the base cleanup runs.
                ParamterCheckedValueChanged = null;
            }

            if (OnFrequencyChange != null)
            {
                OnFrequencyChange = null;
            }

            base.Cleanup();
        }
    }
}
