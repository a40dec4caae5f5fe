/*
 * Holds one planned-maintenance job parameter column as a GenericColumn: its ids, display style,
 * value and data-type flags. Changing ParameterValue calls the OnParameterValueChanged callback.
 * Changing DataTypeId recomputes IsText and IsNumeric by comparing it with the Text and Decimal
 * keys of RoundJobParameterType. IsNew is fixed when the object is built, and Cleanup detaches the
 * callback before clearing the value.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Common.Module.ViewModel.PlannedMaintenance
{
    public class ParameterGenericColumn : GenericColumn
    {
        /// <summary>
        /// A public single-callback field, invoked with no arguments after each real change of
        /// ParameterValue.
        /// </summary>
        public Action OnParameterValueChanged;

        #region " fields "

        private string _jobId;
        private string _scheduleTaskId;
        private string _cellStyle;
        private string _componentId;
        private object _parameterValue;
        private int _sequenceNumber;
        private bool _isNew;
        private string _dataTypeId;
        private bool _isReadOnly;
        private string _rjpId;
        private bool _isText;
        private bool _isNumeric;
        private bool? _isColumnVisible;

        #endregion

        #region " properties "

        public string JobId
        {
            get { return _jobId; }
            set { Set(() => JobId, ref _jobId, value); }
        }

        public string ScheduleTaskId
        {
            get { return _scheduleTaskId; }
            set { Set(() => ScheduleTaskId, ref _scheduleTaskId, value); }
        }

        public string CellStyle
        {
            get { return _cellStyle; }
            set { Set(() => CellStyle, ref _cellStyle, value); }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        public object ParameterValue
        {
            get { return _parameterValue; }
            set
            {
                // Set returns false when the new value equals the old one, so assigning the same
                // value twice calls the callback only once.
                if (Set(() => ParameterValue, ref _parameterValue, value))
                {
                    RaiseParameterValueChanged();
                }
            }
        }

        public int SequenceNumber
        {
            get { return _sequenceNumber; }
            set { Set(() => SequenceNumber, ref _sequenceNumber, value); }
        }

        public bool IsNew
        {
            // Read-only and computed once in the constructor.
            get { return _isNew; }
        }

        public string DataTypeId
        {
            get { return _dataTypeId; }
            set
            {
                // Only an actual change recomputes the text and numeric flags.
                if (Set(() => DataTypeId, ref _dataTypeId, value))
                {
                    UpdateDataTypeAlignment();
                }
            }
        }

        public bool IsReadOnly
        {
            get { return _isReadOnly; }
            set { Set(() => IsReadOnly, ref _isReadOnly, value); }
        }

        public string RjpId
        {
            get { return _rjpId; }
            set { Set(() => RjpId, ref _rjpId, value); }
        }

        public bool IsText
        {
            get { return _isText; }
        }

        public bool IsNumeric
        {
            get { return _isNumeric; }
        }

        public bool? IsColumnVisible
        {
            get { return _isColumnVisible; }
            set { Set(() => IsColumnVisible, ref _isColumnVisible, value); }
        }

        #endregion

        #region " constructors "

        public ParameterGenericColumn(INavigationContext context) : base(context)
        {
            // Identifier is read right after the base constructor, so values assigned later, for
            // example in an object initializer, do not change IsNew.
            _isNew = string.IsNullOrWhiteSpace(Identifier);
            RaisePropertyChanged(() => IsNew);
            // _dataTypeId is still null at this point, so this call leaves both flags false.
            UpdateDataTypeAlignment();
        }
        #endregion

        #region " private "

        private void UpdateDataTypeAlignment()
        {
            // A blank DataTypeId leaves both flags as they were. For example, when DataTypeId
            // equals the Decimal key, IsNumeric becomes true and IsText false.
            if (!string.IsNullOrWhiteSpace(DataTypeId))
            {
                _isText = DataTypeId == EnumsHelper.GetKeyValue(RoundJobParameterType.Text);
                RaisePropertyChanged(() => IsText);
                _isNumeric = DataTypeId == EnumsHelper.GetKeyValue(RoundJobParameterType.Decimal);
                RaisePropertyChanged(() => IsNumeric);
            }
        }

        private void RaiseParameterValueChanged()
        {
            // The callback runs only when one has been assigned.
            if (OnParameterValueChanged != null)
            {
                OnParameterValueChanged();
            }
        }

        public override void Cleanup()
        {
            // The callback is cleared first, so setting ParameterValue to null on the next line
            // does not fire it.
            OnParameterValueChanged = null;
            ParameterValue = null;
            base.Cleanup();
        }
        #endregion
    }
}
