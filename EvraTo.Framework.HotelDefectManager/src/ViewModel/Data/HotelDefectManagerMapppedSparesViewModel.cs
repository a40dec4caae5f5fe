/*
 * A bindable row describing one mapped spare part record: component, model, part and maker
 * reference, drawing position, unit, stock figures, order state and remarks. Every property only
 * stores its value through the base Set helper. No property is derived from another and none is
 * checked against the others. For example, marking a spare for order does not set an order
 * quantity, and a quantity used larger than the stock is accepted. Callers that need such rules
 * must apply them before assigning.
 */
using System;
using System.Security.Cryptography.X509Certificates;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using EvraTo.Contracts.Custom.PlannedMaintenance;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.View;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.HotelDefectManager.ViewModel.Data
{
    public class HotelDefectManagerMapppedSparesViewModel : Common.ViewModel.BaseViewModel
    {

        #region Properties

        /// <summary>
        /// DueDate is nullable, so a spare with no date holds null rather than a default date.
        /// </summary>
        private DateTime? _dueDate;
        public DateTime? DueDate
        {
            get { return _dueDate; }
            set
            {
                Set(() => DueDate, ref _dueDate, value);
            }
        }

        /// <summary>
        /// Nothing here requires the mapped spare id to be set or to be unique among rows.
        /// </summary>
        private string _mappedSpareId;

        public string MappedSpareId
        {
            get { return _mappedSpareId; }
            set
            {
                Set(() => MappedSpareId, ref _mappedSpareId, value);
            }
        }

        private string _componentName;

        public string ComponentName
        {
            get { return _componentName; }
            set
            {
                Set(() => ComponentName, ref _componentName, value);
            }
        }

        private string _modelName;
        public string ModelName
        {
            get { return _modelName; }
            set
            {
                Set(() => ModelName, ref _modelName, value);
            }
        }

        private string _partName;

        public string PartName
        {
            get { return _partName; }
            set
            {
                Set(() => PartName, ref _partName, value);
            }
        }

        private string _makerReferenceNumber;

        public string MakerReferenceNumber
        {
            get { return _makerReferenceNumber; }
            set
            {
                Set(() => MakerReferenceNumber, ref _makerReferenceNumber, value);
            }
        }

        private string _drawingPosition;

        public string DrawingPosition
        {
            get { return _drawingPosition; }
            set
            {
                Set(() => DrawingPosition, ref _drawingPosition, value);
            }
        }

        private string _specifics;

        public string Specifics
        {
            get { return _specifics; }
            set
            {
                Set(() => Specifics, ref _specifics, value);
            }
        }

        private string _unitOfMeasurement;

        public string UnitOfMeasurement
        {
            get { return _unitOfMeasurement; }
            set
            {
                Set(() => UnitOfMeasurement, ref _unitOfMeasurement, value);
            }
        }

        /// <summary>
        /// Remain-on-board and pending-order figures are text, so they are shown as given but
        /// cannot be summed or compared as numbers without parsing.
        /// </summary>
        private string _remainOnBoard;

        public string RemainOnBoard
        {
            get { return _remainOnBoard; }
            set
            {
                Set(() => RemainOnBoard, ref _remainOnBoard, value);
            }
        }

        /// <summary>
        /// RequiredQuantity and Stock are plain ints, so an unset value reads as 0 and cannot be
        /// told apart from a real zero.
        /// </summary>
        private int _requiredQuantity;

        public int RequiredQuantity
        {
            get { return _requiredQuantity; }
            set
            {
                Set(() => RequiredQuantity, ref _requiredQuantity, value);
            }
        }

        private string _pendingOrders;

        public string PendingOrders
        {
            get { return _pendingOrders; }
            set
            {
                Set(() => PendingOrders, ref _pendingOrders, value);
            }
        }

        /// <summary>
        /// This flag is independent; setting it leaves OrderQuantity as it was.
        /// </summary>
        private bool _markForOrder;

        public bool MarkForOrder
        {
            get { return _markForOrder; }
            set
            {
                Set(() => MarkForOrder, ref _markForOrder, value);
            }
        }

        private int _stock;

        public int Stock
        {
            get { return _stock; }
            set
            {
                Set(() => Stock, ref _stock, value);
            }
        }

        /// <summary>
        /// QuantityUsed and OrderQuantity are nullable, unlike the counts above, so null marks a
        /// value not yet entered while 0 is an explicit zero.
        /// </summary>
        private int? _quantityUsed;

        public int? QuantityUsed
        {
            get { return _quantityUsed; }
            set
            {
                Set(() => QuantityUsed, ref _quantityUsed, value);
            }
        }

        private int? _orderQuantity;

        public int? OrderQuantity
        {
            get { return _orderQuantity; }
            set
            {
                Set(() => OrderQuantity, ref _orderQuantity, value);
            }
        }

        /// <summary>
        /// Remarks is free text with no length or content check here.
        /// </summary>
        private string _remarks;
        public string Remarks
        {
            get { return _remarks; }
            set
            {
                Set(() => Remarks, ref _remarks, value);
            }
        }
        #endregion
    }
}
