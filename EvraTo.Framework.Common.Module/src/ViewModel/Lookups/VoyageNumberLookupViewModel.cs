/*
 * Shows a dialog for choosing a voyage number for one vessel. It builds a voyage list for the
 * given vessel id and loads it straight away. Its select command hands the chosen item to a
 * callback and then closes the dialog, and the command is enabled only while the list has a
 * selected item. The parameterless constructor uses a design-time navigation context and a fixed
 * vessel id, and it does not refresh.
 */
using System;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class VoyageNumberLookupViewModel : BaseDialogViewModel
    {
        #region Member Variables
        /// <summary>
        /// Must be assigned before a selection is made, because OnSelected invokes it directly.
        /// </summary>
        public Action<VoyageNumberLookupWrapper> OnSelectedOfficeVoyageNumberChanged;

        private VoyageNumberLookupPreviewViewModel _officeVoyageNumberList;
        #endregion

        #region Properties
        public VoyageNumberLookupPreviewViewModel OfficeVoyageNumberList
        {
            get { return _officeVoyageNumberList; }
            set { Set(() => OfficeVoyageNumberList, ref _officeVoyageNumberList, value); }
        }
        #endregion

        #region Commands

        private RelayCommand _selectCommand;
        public RelayCommand SelectCommand
        {
            // Created on first access with CanSelect as its guard, and later accesses reuse the
            // same command.
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect)); }
        }
        #endregion

        #region Life Cycle
        public VoyageNumberLookupViewModel(INavigationContext navigationContext, string vesselId) : base(navigationContext,"Voyage Number Lookup")
        {
            OfficeVoyageNumberList = new VoyageNumberLookupPreviewViewModel(vesselId);
            OfficeVoyageNumberList.Refresh();

        }

        public VoyageNumberLookupViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext(),"")
        {
            if (IsInDesignMode)
            {
                OfficeVoyageNumberList = new VoyageNumberLookupPreviewViewModel("GLAS00010268");
            }
        }
        #endregion

        #region Methods
        private bool CanSelect()
        {
            return OfficeVoyageNumberList != null && OfficeVoyageNumberList.SelectedItem != null;
        }

        private void OnSelected()
        {
            if (CanSelect())
            {
                var officeVoyageNumberLookupWrapper = OfficeVoyageNumberList.SelectedItem;
                if (officeVoyageNumberLookupWrapper != null) { 
                    OnSelectedOfficeVoyageNumberChanged(officeVoyageNumberLookupWrapper);
                }                
            }
            // Command state is refreshed and the dialog closes whether or not an item was
            // selected.
            RaiseCustomCommandChanged();
            Close();
        }

        private void RaiseCustomCommandChanged()
        {
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            RaiseCommandChanges();
        }
        #endregion
    }
}
