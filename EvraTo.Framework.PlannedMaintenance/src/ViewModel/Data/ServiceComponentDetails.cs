/*
 * Holds one component's identity, location, maker data, service dates and cost. Every property
 * stores its value through the base class's Set. The only constructor requires a navigation
 * context, so each instance is created with one.
 */
using System;

using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class ServiceComponentDetails : BaseViewModel
    {
        private bool _isSelected;
        private string _componentId;
        private string _componentName;
        private string _classId;
        private string _systemArea;
        private string _drawingPosition;
        private string _componentNotes;
        private string _maker;
        private string _componentType;
        private string _serialNumber;
        /// <summary>
        /// Both service dates are non-nullable, so an unset date reads as DateTime.MinValue rather
        /// than null. Code that shows or compares them must treat that value as no date.
        /// </summary>
        private DateTime _lastServiceDate;
        private DateTime _serviceDueDate;
        /// <summary>
        /// Cost is nullable, unlike the dates, so a missing cost stays distinct from a cost of
        /// zero.
        /// </summary>
        private decimal? _lastServiceCost;
        private string _componentDescription;
        private string _designer;
        private string _model;
        private bool _isCritical;

        #region Properties
        /// <summary>
        /// Selection is kept on the component itself; setting it runs no callback, unlike the
        /// selection setters in the barcode row and the part search wrapper.
        /// </summary>
        public bool IsSelected
        {
            get { return _isSelected; }
            set { Set(() => IsSelected, ref _isSelected, value); }
        }

        public string ComponentId
        {
            get { return _componentId; }
            set { Set(() => ComponentId, ref _componentId, value); }
        }

        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }

        public string ClassId
        {
            get { return _classId; }
            set { Set(() => ClassId, ref _classId, value); }
        }

        public string SystemArea
        {
            get { return _systemArea; }
            set { Set(() => SystemArea, ref _systemArea, value); }
        }

        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set { Set(() => DrawingPosition, ref _drawingPosition, value); }
        }

        public string ComponentNotes
        {
            get { return _componentNotes; }
            set { Set(() => ComponentNotes, ref _componentNotes, value); }
        }

        public string Maker
        {
            get { return _maker; }
            set { Set(() => Maker, ref _maker, value); }
        }

        public string ComponentType
        {
            get { return _componentType; }
            set { Set(() => ComponentType, ref _componentType, value); }
        }

        public string SerialNumber
        {
            get { return _serialNumber; }
            set { Set(() => SerialNumber, ref _serialNumber, value); }
        }

        /// <summary>
        /// LastServiceDate and ServiceDueDate are set independently; no ordering between them is
        /// enforced here.
        /// </summary>
        public DateTime LastServiceDate
        {
            get { return _lastServiceDate; }
            set { Set(() => LastServiceDate, ref _lastServiceDate, value); }
        }

        public DateTime ServiceDueDate
        {
            get { return _serviceDueDate; }
            set { Set(() => ServiceDueDate, ref _serviceDueDate, value); }
        }

        public decimal? LastServiceCost
        {
            get { return _lastServiceCost; }
            set { Set(() => LastServiceCost, ref _lastServiceCost, value); }
        }

        public string ComponentDescription
        {
            get { return _componentDescription; }
            set { Set(() => ComponentDescription, ref _componentDescription, value); }
        }

        public string Designer
        {
            get { return _designer; }
            set { Set(() => Designer, ref _designer, value); }
        }

        public string Model
        {
            get { return _model; }
            set { Set(() => Model, ref _model, value); }
        }

        /// <summary>
        /// IsCritical defaults to false, so a component counts as non-critical until it is set.
        /// </summary>
        public bool IsCritical
        {
            get { return _isCritical; }
            set { Set(() => IsCritical, ref _isCritical, value); }
        }
        #endregion Properties

        #region Constructor(s)
        /// <summary>
        /// Only the context is passed on and no field is set here, so strings start null, flags
        /// false and the cost null.
        /// </summary>
        public ServiceComponentDetails(INavigationContext context) : base(context)
        {
        }
        #endregion Constructor(s)
    }
}
