/*
 * Drives a dialog that lists the documents attached to a voucher header, lets the user add or
 * remove them and hands the final list back through the messenger. Refresh builds a
 * LedgerDocumentCollectionViewModel once, fills it with the files passed in and records which view
 * opened the dialog. Newly picked files arrive through the OnDocumentsAdded callback. Adding and
 * removing both mark the dialog dirty, which is what enables AddCommand. AddCommand then sends the
 * list on a token chosen by the calling view and closes the dialog.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.ModuleNavigation.Common;
using EvraTo.Framework.Common.ModuleNavigation.Ledger;
using EvraTo.Framework.Common.ViewModel;
using static EvraTo.Framework.Ledger.ViewModel.Data.Enumerations;
using EvraTo.Framework.Ledger.ViewModel.Start.AttachmentsAndNotes;
using EvraTo.Framework.Ledger.ViewModel.Data;
using LedgerNavigationConstants = EvraTo.Framework.Common.ModuleNavigation.Ledger.Constants;

namespace EvraTo.Framework.Ledger.ViewModel.Start.DataEntry
{
    /// <summary>
    /// View Model for Add Documents Dialog 'AddHeaderDocumentDialog.xaml'.
    /// </summary>
    public class AddVoucherHeaderDocumentDialogViewModel : BaseNavigationViewModel
    {
        #region Fields

        private LedgerDocumentCollectionViewModel _documentList;
        private RelayCommand _addCommand;
        private RelayCommand _removeCommand;
        /// <summary>
        /// Stays at its default unless the parameters contain the calling-view key; AddDocument
        /// uses it to choose the message token.
        /// </summary>
        private MainGridMenu _callingView;

        #endregion Fields

        #region Constructor

        public AddVoucherHeaderDocumentDialogViewModel()
            : base("Add Voucher Header Document", "Add Voucher Header Document")
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion Constructor

        #region Properties

        public LedgerDocumentCollectionViewModel DocumentList
        {
            get { return _documentList; }
            set
            {
                Set(() => DocumentList, ref _documentList, value);
            }
        }
        #endregion Properties

        #region BaseViewModel Implementation

        /// <summary>
        /// Expects "Files" as a SpecialisedObservableCollection of LedgerCloudDocumentWrapper and
        /// an "AccountingCompanyType"; a parameter that is not a dictionary is ignored.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            if (parameter != null)
            {
                Dictionary<string, object> dictionaryParameters = parameter as Dictionary<string, object>;
                if (dictionaryParameters != null)
                {
                    SpecialisedObservableCollection<LedgerCloudDocumentWrapper> files = (SpecialisedObservableCollection<LedgerCloudDocumentWrapper>)dictionaryParameters["Files"];
                    AccountingCompanyType accountingCompanyType = (AccountingCompanyType)dictionaryParameters["AccountingCompanyType"];

                    if (dictionaryParameters.ContainsKey(LedgerNavigationConstants.callingView))
                    {
                        _callingView = (MainGridMenu)dictionaryParameters[LedgerNavigationConstants.callingView];
                    }
                    // The list is created only once per instance, so later refreshes reuse it and
                    // do not subscribe the selection handler again.
                    if (DocumentList == null)
                    {
                        DocumentList = new LedgerDocumentCollectionViewModel(NavigationContext,  null, null, null, true,true, OnDocumentsAdded, true, accountingCompanyType, true);

                        // Selection changes re-evaluate RemoveCommand, which needs at least one
                        // selected item.
                        DocumentList.OnSelectedItemsChanged += RaiseCommandChanges;
                    }

                    // Replaces the current contents with the files passed in; a null Files value
                    // leaves the existing list untouched.
                    if (files != null)
                    {
                        DocumentList.CleanupItems();
                        DocumentList.AddRange(files);
                    }

                    if (DocumentList != null)
                    {
                        DocumentList.Refresh();
                    }
                }
            }


            base.Refresh(parameter);
        }

        #endregion BaseViewModel Implementation

        #region Methods
        #endregion Methods

        #region Commands

        public RelayCommand AddCommand
        {
            get
            {
#pragma warning disable CS0612 // Type or member is obsolete
                return _addCommand ?? (_addCommand = new RelayCommand(AddDocument, CanAddDocument));
#pragma warning restore CS0612 // Type or member is obsolete
            }
        }

        public RelayCommand RemoveCommand
        {
            get
            {
#pragma warning disable CS0612 // Type or member is obsolete
                return _removeCommand ?? (_removeCommand = new RelayCommand(RemoveDocument, CanRemoveDocument));
#pragma warning restore CS0612 // Type or member is obsolete
            }
        }

        /// <summary>
        /// Reading RemoveCommand creates the command if needed, so its enabled state is
        /// re-evaluated on every call.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (RemoveCommand != null)
            {
                RemoveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        /// <summary>
        /// AddCommand confirms the list and closes the dialog; it is enabled only once the dialog
        /// is dirty.
        /// </summary>
        private bool CanAddDocument()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private void AddDocument()
        {
            if (DocumentList != null)
            {
                // Up to 10 documents may be confirmed. With 11 or more, the user is warned and the
                // dialog stays open.
                if (DocumentList.Count > 10)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Warn, string.Format("Cannot upload more than {0} files.", 10));
                }
                else
                {
                    // Reverse journal entries get their own token and the save-style close. Every
                    // other caller receives HeaderDocumentToken, after the dirty flag is cleared,
                    // and the dialog closes.
                    if (_callingView == MainGridMenu.ReverseJournalEntry)
                    {
                        Messenger.Default.Send<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(DocumentList, "ReverseHeaderDocumentToken");
                        CloseAfterSave();
                    }
                    else
                    {
                        NavigationContext.ClearIsDirty();
                        Messenger.Default.Send<SpecialisedObservableCollection<LedgerCloudDocumentWrapper>>(DocumentList, "HeaderDocumentToken");
                        Close();
                    }
                }
            }
        }

        /// <summary>
        /// Callback from the document collection after the user picks files: each entry of
        /// NewVoucherDocList is wrapped in a LedgerCloudDocumentWrapper and appended. An empty pick
        /// leaves the dirty flag alone, but the property change is still raised.
        /// </summary>
        private void OnDocumentsAdded()
        {
            SpecialisedObservableCollection<LedgerCloudDocumentWrapper> docs = new SpecialisedObservableCollection<LedgerCloudDocumentWrapper>(NavigationContext, DocumentList.NewVoucherDocList.Select(x => new LedgerCloudDocumentWrapper(NavigationContext, null, null, null,x)));

            if (docs.Any())
            {
                DocumentList.AddRange(docs);
                // Marking the dialog dirty is what enables AddCommand, so its state is refreshed
                // right after.
                base.AddIsDirty();
                AddCommand.RaiseCanExecuteChanged();
            }

            RaisePropertyChanged(() => DocumentList);
        }

        private bool CanRemoveDocument()
        {
            return DocumentList != null && DocumentList.SelectedItems != null && DocumentList.SelectedItems.Any();
        }

        /// <summary>
        /// Removal also marks the dialog dirty, so a removal alone lets the user confirm the
        /// shorter list.
        /// </summary>
        private void RemoveDocument()
        {
            var selectedFiles = DocumentList.SelectedItems;
            DocumentList.RemoveRange(selectedFiles);
            base.AddIsDirty();
            AddCommand.RaiseCanExecuteChanged();
        }

        /// <summary>
        /// The handler is detached before the list is cleaned up, so the list keeps no reference
        /// back to this dialog.
        /// </summary>
        public override void Cleanup()
        {
            if (_documentList != null)
            {
                _documentList.OnSelectedItemsChanged -= RaiseCommandChanges;
                _documentList.Cleanup();
                _documentList = null;
            }

            _addCommand = null;
            _removeCommand = null;

            base.Cleanup();
        }

        #endregion Parent Implementation
    }
}
