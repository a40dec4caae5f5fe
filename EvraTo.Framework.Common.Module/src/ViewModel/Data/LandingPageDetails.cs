/*
 * Bindable row of values for a landing page entry: counts, a date and its formatted text, flags,
 * identifiers and a parameter dictionary. It also has a DataCommand that passes a parameter to a
 * host-supplied CommandData action. Most setters go through Set and raise PropertyChanged only on
 * a real change.
 */
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Data
{
    public class LandingPageDetails : BaseViewModel
    {
        /// <summary>
        /// Read when DataCommand is first requested, and the command keeps the delegate held at
        /// that moment. Assign this before the command is read; later assignments do not reach a
        /// command that already exists.
        /// </summary>
        public Action<LandingPageDetails> CommandData;

        private object _request;
        private int _valueData;
        private double _decimalValue;
        private Dictionary<string, object> _parametersData;
        private DateTime? _valueDate;
        private string _valueDateFormated;
        private Enum _type;
        /// <summary>
        /// ArrowFlag reads and writes this field. Writing the field directly raises no change
        /// notification.
        /// </summary>
        public bool _arrowFlag;
        private bool _isRisky;
        private bool _isZero;
        private string _id;
        private string _description;
        private string _toolTip;
        private int _insufficientSpareWOCount;
        private int _criticalJobCount;
        private string _sourceId;
        private DateTime? _minDate;

        public object Request { get { return _request; } set { Set<object>(() => Request, ref _request, value); } }
        public int ValueData { get { return _valueData; } set { Set<int>(() => ValueData, ref _valueData, value); } }
        /// <summary>
        /// Unlike the other properties, this setter assigns the field directly, so views bound to
        /// DecimalValue are not notified of changes.
        /// </summary>
        public double DecimalValue
        {
            get { return _decimalValue; }
            set
            {
                _decimalValue = value;
            }
        }

        public Dictionary<string, object> ParametersData
        {
            get { return _parametersData; }
            set
            {
                // Set compares by reference here, so changing entries inside the same dictionary
                // raises no notification. Only assigning a different dictionary does.
                Set<Dictionary<string, object>>(() => ParametersData, ref _parametersData, value);
            }
        }
        public DateTime? ValueDate { get { return _valueDate; } set { Set<DateTime?>(() => ValueDate, ref _valueDate, value); } }
        public string ValueDateFormated { get { return _valueDateFormated; } set { Set<string>(() => ValueDateFormated, ref _valueDateFormated, value); } }
        public Enum Type { get { return _type; } set { Set<Enum>(() => Type, ref _type, value); } }
        public bool ArrowFlag { get { return _arrowFlag; } set { Set<bool>(() => ArrowFlag, ref _arrowFlag, value); } }
        public bool IsRisky { get { return _isRisky; } set { Set<bool>(() => IsRisky, ref _isRisky, value); } }
        public bool IsZero { get { return _isZero; } set { Set<bool>(() => IsZero, ref _isZero, value); } }
        public string Id { get { return _id; } set { Set<string>(() => Id, ref _id, value); } }
        public string Description { get { return _description; } set { Set<string>(() => Description, ref _description, value); } }
        public string ToolTip { get { return _toolTip; } set { Set<string>(() => ToolTip, ref _toolTip, value); } }
        public int InsufficientSpareWOCount { get { return _insufficientSpareWOCount; } set { Set<int>(() => InsufficientSpareWOCount, ref _insufficientSpareWOCount, value); } }
        public int CriticalJobCount { get { return _criticalJobCount; } set { Set<int>(() => CriticalJobCount, ref _criticalJobCount, value); } }
        public string SourceId { get { return _sourceId; } set { Set<string>(() => SourceId, ref _sourceId, value); } }
        public DateTime? MinDate { get { return _minDate; } set { Set<DateTime?>(() => MinDate, ref _minDate, value); } }

        private RelayCommand<LandingPageDetails> _dataCommand;
        /// <summary>
        /// Created on first read and then reused. Executing it calls the captured CommandData with
        /// the command parameter.
        /// </summary>
        public RelayCommand<LandingPageDetails> DataCommand { get { return _dataCommand ?? (_dataCommand = new RelayCommand<LandingPageDetails>(CommandData)); } }

    }
}
