/*
 * Holds a spare part's references, drawing position, quantity figures, minimum levels and location
 * list. Every property stores its value through the base class's Set. PartNameDetails is a plain
 * record pairing a part name with technical and operational flags. The spare entity declares no
 * constructor, so it is built through the base class's parameterless constructor.
 */
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.PlannedMaintenance.ViewModel.Start.AddGoodsReceipt;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class SparePartDetailsEntity:BaseViewModel
    {
        private string _sparePartName;
        private string _componentName;
        private string _makersRefNumber;
        private string _plateSheetNumber;
        /// <summary>
        /// Drawing position is an int here, while ServiceComponentDetails keeps its own as a
        /// string.
        /// </summary>
        private int _drawingPosition;
        private SpareLocationEditableCollection _locationList;
        private string _vivId;
        /// <summary>
        /// The quantity fields are separate values with nothing tying them together. For example,
        /// PendingAllocation is not recomputed from ReceivedQty and AllocatedQty when either
        /// changes, so whoever fills the object must keep them consistent.
        /// </summary>
        private int _receivedQty;
        private int _allocatedQty;
        private int _pendingAllocation;
        private string _unit;
        private int _techMin;
        private int _oprMin;
        private int _ROB;
        public string SparePartName
        {
            get { return _sparePartName; }
            set { Set(() => SparePartName, ref _sparePartName, value); }
        }
        
        public string ComponentName
        {
            get { return _componentName; }
            set { Set(() => ComponentName, ref _componentName, value); }
        }

        public string MakersRefNumber
        {
            get { return _makersRefNumber; }
            set { Set(() => MakersRefNumber, ref _makersRefNumber, value); }
        }

        public string PlateSheetNumber
        {
            get { return _plateSheetNumber; }
            set { Set(() => PlateSheetNumber, ref _plateSheetNumber, value); }
        }

        public int  DrawingPosition
        {
            get { return _drawingPosition; }
            set { Set(() => DrawingPosition, ref _drawingPosition, value); }
        }

        /// <summary>
        /// The location list is held by reference; this entity neither creates it nor cleans it up.
        /// </summary>
        public SpareLocationEditableCollection  LocationList
        {
            get { return _locationList; }
            set { Set(() => LocationList, ref _locationList, value); }
        }

        public string VivId
        {
            get { return _vivId; }
            set { Set(() => VivId, ref _vivId, value); }
        }

        public int ReceivedQty
        {
            get { return _receivedQty; }
            set { Set(() => ReceivedQty, ref _receivedQty, value); }
        }

        public int AllocatedQty
        {
            get { return _allocatedQty; }
            set { Set(() => AllocatedQty, ref _allocatedQty, value); }
        }

        public int PendingAllocation
        {
            get { return _pendingAllocation; }
            set { Set(() => PendingAllocation, ref _pendingAllocation, value); }
        }

        public string Unit
        {
            get { return _unit; }
            set { Set(() => Unit, ref _unit, value); }
        }

        public int TechMin
        {
            get { return _techMin; }
            set { Set(() => TechMin, ref _techMin, value); }
        }

        public int OprMin
        {
            get { return _oprMin; }
            set { Set(() => OprMin, ref _oprMin, value); }
        }

        public int ROB
        {
            get { return _ROB; }
            set { Set(() => ROB, ref _ROB, value); }
        }


    }

    /// <summary>
    /// A plain record with no base class; a part may be flagged technical, operational, both or
    /// neither.
    /// </summary>
    public class PartNameDetails
    {
        public bool Technical { get; set; }
        public bool Operational { get; set; }
        public string PartName { get; set; }
    }
}
