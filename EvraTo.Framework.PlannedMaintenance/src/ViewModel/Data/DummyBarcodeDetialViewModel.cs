/*
 * Represents one barcode row with creation details, enabled and deleted flags, and a selection
 * flag that reports back to an owner. The owner assigns OnSelected, setting IsSelected to a new
 * value calls it, and Cleanup clears it.
 */
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public class DummyBarcodeDetialViewModel : BaseViewModel
    {
        /// <summary>
        /// Owner-supplied callback that takes no arguments, so the owner must read IsSelected
        /// itself to learn the new state.
        /// </summary>
        public System.Action OnSelected;
        private bool _isSelected;
        /// <summary>
        /// Rows start enabled unless told otherwise.
        /// </summary>
        private bool _isEnabled = true;
        string _barcodeNumber;
        System.DateTime? _createdDate;
        string _createdBy;
        bool _isDeleted;


        public bool IsSelected
        {
            get { return _isSelected; }

            set
            {
                // The callback fires only when Set returns true, so assigning true twice in a row
                // calls OnSelected a single time.
                if (Set(() => IsSelected, ref _isSelected, value))
                {
                    OnIsSelectedChanged();
                }
            }
        }

        public string BarcodeNumber
        {
            get { return _barcodeNumber; }
            set { Set(() => BarcodeNumber, ref _barcodeNumber, value); }
        }

        public System.DateTime? CreatedDate
        {
            get { return _createdDate; }
            set { Set(() => CreatedDate, ref _createdDate, value); }
        }

        public string CreatedBy
        {
            get { return _createdBy; }
            set { Set(() => CreatedBy, ref _createdBy, value); }
        }

        public bool IsEnabled
        {
            get { return _isEnabled; }
            set { Set(() => IsEnabled, ref _isEnabled, value); }
        }

        public bool IsDeleted
        {
            get { return _isDeleted; }
            set { Set(() => IsDeleted, ref _isDeleted, value); }
        }
        private void OnIsSelectedChanged()
        {
            RaiseOnSelected();
        }

        private void RaiseOnSelected()
        {
            if (OnSelected != null)
            {
                OnSelected();
            }
        }

        public override void Cleanup()
        {
            OnSelected = null;

            base.Cleanup();
        }
    }
}
