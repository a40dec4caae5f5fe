/*
 * Runs the full inspection reference-number lookup screen. Refresh reads the inspection type id
 * and reference number from an InspectionChapterReferenceRequest parameter. Search copies them
 * into the preview list's filter and refreshes the list, and Select passes the list's selected
 * item to the OnSelectedInspectionChange delegate and closes. The commands are re-evaluated when
 * the reference number changes, when the list's selection changes, and after each search or
 * select.
 */
using EvraTo.Contracts.Custom.Inspections;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using System;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    /// <summary>
    /// This is the definition view model for the Inspection Lookup
    /// </summary>
    public partial class InspectionRefNoLookupViewModel : BaseNavigationViewModel
    {
        #region Events

        /// <summary>
        /// Set by the caller to receive the selected reference. If it is null, a selection is
        /// dropped without notice, and Cleanup resets it to null.
        /// </summary>
        public Action<BaseScrollItem<InspectionChapterReferenceResponseViewModel>> OnSelectedInspectionChange;
        #endregion

        #region Private Variables

        private InspectionRefNoLookupPreviewViewModel _inspectionList;
        private string _inspectionTypeId;
        private string _inspectionReferenceNumber;

        private GalaSoft.MvvmLight.Command.RelayCommand _searchCommand;
        private GalaSoft.MvvmLight.Command.RelayCommand _selectCommand;

        #endregion

        #region Public Properties

        public InspectionRefNoLookupPreviewViewModel InspectionList
        {
            get { return _inspectionList; }
            set
            {
                Set(() => InspectionList, ref _inspectionList, value);
            }
        }

        public string InspectionTypeId
        {
            get { return _inspectionTypeId; }
            // Unlike the reference number, changing the type id does not re-evaluate the commands,
            // since neither command's condition depends on it.
            set { Set(() => InspectionTypeId, ref _inspectionTypeId, value); }
        }

        public string InspectionReferenceNumber
        {
            get { return _inspectionReferenceNumber; }
            set
            {
                // Set returns true only for a real change, and only then are the commands
                // re-evaluated.
                if (Set(() => InspectionReferenceNumber, ref _inspectionReferenceNumber, value))
                {
                    OnInspectionReferenceNumberChanged();
                }
            }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new GalaSoft.MvvmLight.Command.RelayCommand(Search, CanSearch)); }
        }

        public GalaSoft.MvvmLight.Command.RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new GalaSoft.MvvmLight.Command.RelayCommand(OnSelected, CanSelect)); }
        }
        #endregion

        #region Constructor

        public InspectionRefNoLookupViewModel()
            : base("Inspection Ref. No.", "Inspection Ref. No", null)
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Command Methods

        /// <summary>
        /// The list is built from the current field values, before Refresh reads the parameter; Search
        /// hands the type and reference number read from it to the list. base.Initialise is not
        /// called here.
        /// </summary>
        protected override void Initialise()
        {
            InspectionList = new InspectionRefNoLookupPreviewViewModel(NavigationContext, new InspectionChapterReferenceRequest()
            {
                InspectionTypeId = _inspectionTypeId,
                InspectionReferenceNumber = _inspectionReferenceNumber
            });
            // Lets the list's selection changes re-enable Select; Cleanup removes this
            // subscription.
            InspectionList.OnSelectedItemChange += OnSelectedItemChanged;
        }

        #endregion

        #region Class Methods

        /// <summary>
        /// Reading each command property creates that command if needed, so both are re-evaluated
        /// before the base notification.
        /// </summary>
        public override void RaiseCommandChanges()
        {

            if (SelectCommand != null)
            {
                SelectCommand.RaiseCanExecuteChanged();
            }

            if (SearchCommand != null)
            {
                SearchCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }


        /// <summary>
        /// Reads the type and reference number from the parameter the lookup is opened with.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            ExtractParameters(parameter);
        }

        private void ExtractParameters(object parameter)
        {
            // Parameters of any other type are ignored, and the fields keep their values.
            if (parameter is InspectionChapterReferenceRequest)
            {
                var filter = parameter as InspectionChapterReferenceRequest;
                if (filter != null)
                {
                    // Setting the reference number re-evaluates the commands, so Search becomes
                    // available as soon as a number arrives.
                    InspectionReferenceNumber = filter.InspectionReferenceNumber;
                    InspectionTypeId = filter.InspectionTypeId;
                }
            }
        }



        #endregion

        #region Private Class Methods

        /// <summary>
        /// Needs only a reference number; IsNullOrEmpty means a value of " " enables Search.
        /// </summary>
        private bool CanSearch()
        {
            return !string.IsNullOrEmpty(InspectionReferenceNumber);
        }

        /// <summary>
        /// If the list has no filter, the list is refreshed with whatever its filter state already
        /// is.
        /// </summary>
        private void Search()
        {
            if (_inspectionList != null)
            {
                if (_inspectionList.Filter != null)
                {
                    InspectionList.Filter.InspectionReferenceNumber = _inspectionReferenceNumber;
                    InspectionList.Filter.InspectionTypeId = _inspectionTypeId;
                }
                _inspectionList.Refresh();
            }

            RaiseCommandChanges();
        }

        private bool CanSelect()
        {
            return _inspectionList != null && _inspectionList.SelectedItem != null;
        }

        /// <summary>
        /// Pass the selected inspection reference to the calling class and close
        /// </summary>
        private void OnSelected()
        {
            // The delegate is called only when an item is selected, but the screen closes in
            // either case.
            if (CanSelect())
            {
                if (OnSelectedInspectionChange != null && _inspectionList != null)
                {
                    OnSelectedInspectionChange.Invoke(_inspectionList.SelectedItem);
                }
            }

            RaiseCommandChanges();
            Close();
        }

        #endregion

        /// <summary>
        /// The list is unsubscribed before its own Cleanup, and the delegate and commands are
        /// released; commands accessed again afterwards are recreated.
        /// </summary>
        public override void Cleanup()
        {
            if (_inspectionList != null)
            {
                _inspectionList.OnSelectedItemChange -= OnSelectedItemChanged;
                _inspectionList.Cleanup();
                _inspectionList = null;
            }
            OnSelectedInspectionChange = null;
            _searchCommand = null;
            _selectCommand = null;
            base.Cleanup();
        }
        /// <summary>
        /// Keeps Search's enabled state in step with the reference number.
        /// </summary>
        private void OnInspectionReferenceNumberChanged()
        {
            RaiseCommandChanges();
        }
    }
}
