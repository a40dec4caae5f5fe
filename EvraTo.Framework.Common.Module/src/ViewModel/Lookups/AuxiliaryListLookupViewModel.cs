/*
 * Runs a lookup dialog over one auxiliary code list. Refresh reads a parameter dictionary, builds
 * the AuxiliaryListLookupPreviewViewModel for the requested list and sets the title, flags and
 * short code or identifier wording. Search pushes the typed text and short code into that preview
 * and reloads it. Select sends the preview's selected wrapper through the default Messenger, keyed
 * by the caller's ParentId, and closes the dialog. Outside design mode AuxCodeList stays null
 * until Refresh has run with a parameter, so Search and Select do nothing before then.
 */
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System.Linq.Expressions;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModel.Lookups.Data;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups
{
    public partial class AuxiliaryListLookupViewModel : BaseNavigationViewModel
    {
        private bool _isTypeRequired;
        private string _searchText;
        private string _shortCode;
        private string _filterWaterMarkContentForShortcode;
        private AuxiliaryListLookupPreviewViewModel _auxCodeList;
        private bool _isIdRequired;
        private string _labelStringForShortcodeOrId;
        /// <summary>
        /// Taken from the ParentId entry in Refresh and used as the Messenger token in OnSelected,
        /// so only recipients registered under that same token receive the selection.
        /// </summary>
        private string _parentId;

        private RelayCommand _searchCommand;
        private RelayCommand _selectCommand;

        public bool IsTypeRequired
        {
            get { return _isTypeRequired; }
            set { Set(() => IsTypeRequired, ref _isTypeRequired, value); }
        }

        public string SearchText
        {
            get { return _searchText; }
            set { Set(() => SearchText, ref _searchText, value); }
        }

        public string ShortCode
        {
            get { return _shortCode; }
            set { Set(() => ShortCode, ref _shortCode, value); }
        }

        public string FilterWaterMarkContentForShortcode
        {
            get { return _filterWaterMarkContentForShortcode; }
            set { Set(() => FilterWaterMarkContentForShortcode, ref _filterWaterMarkContentForShortcode, value); }
        }

        public AuxiliaryListLookupPreviewViewModel AuxCodeList
        {
            get { return _auxCodeList; }
            set
            {
                // Set returns true only when the reference actually changes; only then is
                // SelectCommand's can-execute state re-evaluated against the new list.
                if (Set(() => AuxCodeList, ref _auxCodeList, value))
                {
                    RaisePropertyChanged();
                }
            }
        }

        public bool IsIdRequired
        {
            get { return _isIdRequired; }
            set { Set(() => IsIdRequired, ref _isIdRequired, value); }
        }
        public string LabelStringForShortcodeOrId
        {
            get { return _labelStringForShortcodeOrId; }
            set { Set(() => LabelStringForShortcodeOrId, ref _labelStringForShortcodeOrId, value); }
        }
        public RelayCommand SearchCommand
        {
            // Created on first use with no can-execute check, so searching is always enabled.
            get { return _searchCommand ?? (_searchCommand = new RelayCommand(Search)); }
        }

        public RelayCommand SelectCommand
        {
            // Enabled only while CanSelect holds, meaning a preview list exists and has a selected
            // item.
            get { return _selectCommand ?? (_selectCommand = new RelayCommand(OnSelected, CanSelect)); }
        }

        public AuxiliaryListLookupViewModel() : base("Aux Lookup", "Aux Lookup", null)
        {
            // Design-time sample list so the view shows rows in the designer.
            if (IsInDesignMode)
            {
                AuxCodeList = new AuxiliaryListLookupPreviewViewModel("A", Auxiliary.Ports, "ABC");
                AuxCodeList.Refresh();
                IsTypeRequired = true;
            }
        }

        private void Search()
        {
            if (AuxCodeList != null)
            {
                // Both filters are copied over before Refresh, so the reload uses the current text
                // and short code together.
                AuxCodeList.SearchText = this.SearchText;
                AuxCodeList.ShortCode = this.ShortCode;
                AuxCodeList.Refresh();
            }

            RaisePropertyChanged();
        }

        private bool CanSelect()
        {
            return AuxCodeList != null && AuxCodeList.SelectedItem != null;
        }

        private void OnSelected()
        {
            if (CanSelect())
            {
                // The selected wrapper itself is the message payload.
                AuxiliaryListLookupWrapper selectedItem = AuxCodeList.SelectedItem;
                if (selectedItem != null)
                    Messenger.Default.Send(selectedItem, this._parentId);
            }
            // The dialog closes whether or not anything was sent.
            RaisePropertyChanged();
            CloseAfterSave();
        }

        /// <summary>
        /// Re-evaluates SelectCommand's can-execute, then refreshes the base class's command
        /// states.
        /// </summary>
        private void RaisePropertyChanged()
        {
            if (SelectCommand != null)
                SelectCommand.RaiseCanExecuteChanged();
            RaiseCommandChanges();
        }

        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                // The dictionary must hold AuxName, CurrentTextSearch, ParentId and
                // AccountingCompanyId; ExcludeDeletedCompanyServices is optional.
                var passedParameter = parameter as System.Collections.Generic.Dictionary<string, object>;
                var auxHeaderList = (Auxiliary)passedParameter["AuxName"];


                // If the key is missing the flag is false; if its value is not a bool, the as-cast
                // gives null, which the null-coalescing operator below also turns into false.
                var excludeDeletedCompanyServices = passedParameter.ContainsKey("ExcludeDeletedCompanyServices") ? passedParameter["ExcludeDeletedCompanyServices"] as bool? : false;

                // A null search text keeps whatever SearchText already held.
                if (passedParameter["CurrentTextSearch"] != null)
                {
                    this.SearchText = (string)passedParameter["CurrentTextSearch"];
                }

                this._parentId = (string)passedParameter["ParentId"];

                this.AuxCodeList = new AuxiliaryListLookupPreviewViewModel(this.SearchText, auxHeaderList, passedParameter["AccountingCompanyId"].ToString());
                // Cleanup removes this handler before it discards the preview.
                this.AuxCodeList.OnSelectedItemChange += OnSelectedItemChanged;
                this.AuxCodeList.ExcludeDeletedCompanyServices = excludeDeletedCompanyServices ?? false;
                this.Title = auxHeaderList.GetDescription() + " Lookup";
                // Example: Vessels sets IsTypeRequired; PDA or InvoiceCode sets IsIdRequired, so
                // the label reads "Identifier", and every other list reads "Short Code".
                this.IsTypeRequired = auxHeaderList == Auxiliary.Vessels;
                this.IsIdRequired = auxHeaderList == Auxiliary.PDA || auxHeaderList == Auxiliary.InvoiceCode;
                this.FilterWaterMarkContentForShortcode = this.IsIdRequired ? "Enter Identifier" : "Enter Short Code";
                this.LabelStringForShortcodeOrId = this.IsIdRequired ? "Identifier" : "Short Code";
            }

            base.Refresh(parameter);
        }

        public override void Cleanup()
        {
            if (AuxCodeList != null)
            {
                // The handler is removed first so the discarded preview holds no reference back to
                // this view model.
                AuxCodeList.OnSelectedItemChange -= OnSelectedItemChanged;
                AuxCodeList.Cleanup();
                AuxCodeList = null;
            }

            // Dropping the commands makes the getters build new ones if the instance is used
            // again.
            if (_searchCommand != null)
                _searchCommand = null;

            if (_selectCommand != null)
                _selectCommand = null;

            base.Cleanup();
        }
    }
}
