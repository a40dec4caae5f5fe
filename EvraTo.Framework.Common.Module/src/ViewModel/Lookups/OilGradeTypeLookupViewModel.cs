/*
 * Drives a lookup dialog for oil grade types that searches by free text. Search pushes the typed
 * text into the preview list and refreshes it. Select sends the highlighted row to the parent
 * screen through the default messenger on a fixed token and closes the dialog. In design mode the
 * constructor fills the list with sample results so the view has data to show.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;
using System;
using EvraTo.Framework.Common.Model.Icons;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public class OilGradeTypeLookupViewModel : BaseNavigationViewModel
    {
      public Action<BaseScrollItem<Lookup>> OnSelectedItemChange;

        #region fields

        private bool _isInitialLoad;
        private OilGradeTypeLookupPreviewViewModel _oilGradeTypeList;
        private string _searchText;

        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        #endregion

        #region properties

        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set => Set(() => IsInitialLoad, ref _isInitialLoad, value);
        }

        public OilGradeTypeLookupPreviewViewModel OilGradeTypeList
        {
            get => _oilGradeTypeList;
            set => Set(() => OilGradeTypeList, ref _oilGradeTypeList, value);
        }

        public string SearchText
        {
            get => _searchText;
            set
            {
                if (Set(() => SearchText, ref _searchText, value))
                    RaiseCommandChanges();
            }
        }

        public RelayCommand SearchCommand
        {
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(this.Search, this.CanSearch)); }
        }

        public RelayCommand SelectCommand
        {
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(this.Select, this.CanSelect)); }
        }

        #endregion

        #region Constructor

        public OilGradeTypeLookupViewModel() : base("Oil Grade Type Lookup","Oil Grade Type Lookup")
        {
            if (IsInDesignMode)
            {
                // In design mode the list gets a design navigation context and the sample search
                // text "a" and is refreshed at once. At runtime the list starts out null.
                SearchText = "a";
                OilGradeTypeList = new OilGradeTypeLookupPreviewViewModel(NavigationContext.DesignContext(), SearchText);
                OilGradeTypeList.Refresh();
            }
        }

        public override void RaiseCommandChanges()
        {
            // The null-conditional calls work on the fields rather than the properties, so they
            // never create a command that has not been used yet.
            _selectCommand?.RaiseCanExecuteChanged();
            _searchCommand?.RaiseCanExecuteChanged();
            base.RaiseCommandChanges();
        }

        #endregion

        #region command implementation

        private bool CanSelect()
        {
            return OilGradeTypeList != null && OilGradeTypeList.SelectedItem != null;
        }

        private bool CanSearch()
        {
            // Search is disabled for null, empty or whitespace-only text.
            return !string.IsNullOrWhiteSpace(SearchText);
        }

        private void Search()
        {
            AddIsBusy();
            if (IsInitialLoad)
            {
                IsInitialLoad = false;
            }

            // The list searches with its own SearchText, so the typed text must be copied into it
            // before Refresh.
            OilGradeTypeList.SearchText = SearchText;

            OilGradeTypeList.Refresh();
            RemoveIsBusy();
            RaiseCommandChanges();
        }

        private void Select()
        {
            if (CanSelect())
            {
                // The message carries the parent navigation context's ID as its target, or an
                // empty string when there is no parent. Receivers listening on
                // "OilGradeTypeLookupToken" get the selected row.
                var message = new SelectionMessage<BaseScrollItem<Lookup>>(
                    OilGradeTypeList.SelectedItem,
                    NavigationContext != null && NavigationContext.ParentNavigationContext != null ? NavigationContext.ParentNavigationContext.ID : string.Empty);
                Messenger.Default.Send(message, "OilGradeTypeLookupToken");
            }
            RaiseCommandChanges();
            // The dialog closes after every Select call, whether or not a message was sent.
            Close();
        }
        #endregion
    }
}
