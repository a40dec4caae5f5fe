/*
 * Shows the document types of one document group, or of all documents, in the detail pane, and
 * loads them from the crewing data service each time the view model is refreshed with a group
 * wrapper. Refresh replaces a null parameter with a default "All Documents" group, passes it to
 * the base, and then starts the load without waiting for it. Messenger notifications about changed
 * document types are merged into the loaded rows: a row is replaced in place, dropped when its
 * group no longer matches, or inserted by sequence number. Menus and commands are built on first
 * access, and the commands' enabled state is re-checked whenever SelectedItem changes.
 */
using System;
using System.Linq;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns;
using EvraTo.Framework.Common.Module.Patterns.ListDetailView;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.CrewMaintenance.ViewModel.Data;
using System.Threading.Tasks;
using System.Collections.Generic;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Framework.Common.Services.Default;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.DocumentMaintainer
{
    public class DocumentMaintainerStartItemViewModel : DetailViewModel<CrewDocTypeGroupWrapper>
    {
        #region [Declarations]
        /// <summary>
        /// True while the current group's Entity.Identifier is null. It is set by
        /// GetDocumentsDetails and lets EntityUpdatedMessage accept changes from any group.
        /// </summary>
        private bool _isTypeAllDocuments;
        SpecialisedObservableCollection<CrewDocumentTypeLightViewModel> _documentTypeList;
        private CrewDocumentTypeLightViewModel _selectedItem;
        /// <summary>
        /// Set false when a load starts and true when it ends, whether or not rows came back.
        /// </summary>
        private bool _isInitialLoad;

        private MenuItem _documentMenuActions;
        private MenuItem _documentAddMenuActions;
        private MenuItem _documentGroupMenuActions;
        private MenuItem _addEquivalenceMenu;
        private MenuItem _addCoverageMenu;

        private RelayCommand _addDocumentCommand;
        private RelayCommand _editDocumentCommand;
        private RelayCommand _archiveDocumentTypeCommand;
        private RelayCommand _addCrewDocumentGroupCommand;
        private RelayCommand _editCrewDocumentGroupCommand;
        private RelayCommand _deleteCrewDocumentGroupCommand;

        #endregion


        #region [Property Region]

        public SpecialisedObservableCollection<CrewDocumentTypeLightViewModel> DocumentTypeList
        {
            get { return _documentTypeList; }
            set { Set(() => DocumentTypeList, ref _documentTypeList, value); }
        }

        /// <summary>
        /// The setter notifies the commands after storing the value, because CanEditDocument and
        /// CanArchiveDocument both depend on the selection.
        /// </summary>
        public CrewDocumentTypeLightViewModel SelectedItem
        {
            get => _selectedItem;
            set
            {
                Set(() => SelectedItem, ref _selectedItem, value);
                RaiseCommandChanges();
            }
        }

        public bool IsInitialLoad
        {
            get => _isInitialLoad;
            set
            {
                Set(() => IsInitialLoad, ref _isInitialLoad, value);
            }
        }

        #endregion [Property Region]

        #region ViewActions

        /// <summary>
        /// Each menu is built on first read and cached, so the permission checks inside the
        /// builders run only once, at that first access.
        /// </summary>
        public MenuItem DocumentMenuActions => _documentMenuActions ?? (_documentMenuActions = CreateDocumentMenu());
        public MenuItem DocumentAddMenuActions => _documentAddMenuActions ?? (_documentAddMenuActions = CreateAddDocumentMenu());
        public MenuItem DocumentGroupMenuActions => _documentGroupMenuActions ?? (_documentGroupMenuActions = CreateDocumentGroupMenu());
        public MenuItem AddEquivalenceMenu => _addEquivalenceMenu ?? (_addEquivalenceMenu = CreateAddEquivalenceMenu());
        public MenuItem AddCoverageMenu => _addCoverageMenu ?? (_addCoverageMenu = CreateAddCoverageMenu());

        #endregion ViewActions

        #region ViewCommands

        /// <summary>
        /// Add and AddCrewDocumentGroup have no CanExecute. Edit needs the security permission and
        /// a selection, and Archive needs an active selection.
        /// </summary>
        public RelayCommand AddDocumentCommand => _addDocumentCommand ?? (_addDocumentCommand = new RelayCommand(AddDocument));
        public RelayCommand EditDocumentCommand => _editDocumentCommand ?? (_editDocumentCommand = new RelayCommand(EditDocument, CanEditDocument));
        public RelayCommand ArchiveDocumentTypeCommand => _archiveDocumentTypeCommand ?? (_archiveDocumentTypeCommand = new RelayCommand(ArchiveDocument, CanArchiveDocument));
        public RelayCommand AddCrewDocumentGroupCommand => _addCrewDocumentGroupCommand ?? (_addCrewDocumentGroupCommand = new RelayCommand(ShowAddCrewDocumentGroupDialog));
        public RelayCommand EditCrewDocumentGroupCommand => _editCrewDocumentGroupCommand ?? (_editCrewDocumentGroupCommand = new RelayCommand(EditDocumentGroup, () => false));
        public RelayCommand DeleteCrewDocumentGroupCommand => _deleteCrewDocumentGroupCommand ?? (_deleteCrewDocumentGroupCommand = new RelayCommand(DeleteDocumentGroup, () => false));

        #endregion ViewCommands

        #region Constructor

        /// <summary>
        ///     Initializes a new instance
        /// </summary>
        public DocumentMaintainerStartItemViewModel(INavigationContext context)
            : base(context)
        {
            // The list is created before registering, so a message arriving straight away finds a
            // list to merge into. The registration is keyed to this instance.
            DocumentTypeList = new SpecialisedObservableCollection<CrewDocumentTypeLightViewModel>();
            Messenger.Default.Register<EntityChangedMessage<CrewDocumentTypeLight>>(this, EntityUpdatedMessage);
        }


        /// <summary>
        ///     Design Instance
        /// </summary>
        public DocumentMaintainerStartItemViewModel()
            : base(NavigationContext.DesignContext())
        {
            // Only in the designer is a sample group, with a description and no identifier, passed
            // to Refresh.
            if (IsInDesignMode)
            {
                Refresh(new CrewDocTypeGroupWrapper() { Entity = new DataServices.Shared.Contracts.Common.Lookup() { Description = "Optional - Management" } });
            }
        }

        #endregion [Constructor]

        #region Methods

        public override void Refresh(object parameter)
        {
            // The default Lookup gets only a Description. When its Identifier is null, the load
            // treats it as all-documents mode.
            if (parameter == null)
            {
                //Default
                parameter = new CrewDocTypeGroupWrapper() { Entity = new DataServices.Shared.Contracts.Common.Lookup() { Description = "All Documents" } };
            }

            // The base refresh runs before the load, which reads Parameter.
            base.Refresh(parameter);
            // The task is discarded, so Refresh returns at once and the list fills in when the
            // service call completes.
            _ = GetDocumentsDetails();
        }

        private void DeleteDocumentGroup()
        {

        }

        private void EditDocumentGroup()
        {

        }

        private async Task GetDocumentsDetails()
        {
            // Rows from the previous group are reset and the selection cleared, which also
            // re-evaluates command state.
            if(DocumentTypeList != null && DocumentTypeList.Any())
            {
                DocumentTypeList.Reset();
                SelectedItem = null;
            }

            // Without a wrapper that has an Entity, nothing loads and the list stays empty.
            if (Parameter is CrewDocTypeGroupWrapper groupWrapper && groupWrapper.Entity != null)
            {
                // Example: the default "All Documents" wrapper has a null Identifier, so this is
                // true and null is passed to the service as the group id.
                _isTypeAllDocuments = (groupWrapper.Entity.Identifier == null);
                IsInitialLoad = false;

                var resultList = new List<CrewDocumentTypeLight>();
                // The busy marker is removed in the finally block, so it is cleared even when the
                // call throws or is cancelled.
                AddIsBusy();
                try
                {
                    // On cancellation the exception is swallowed and resultList keeps the empty
                    // list created above.
                    resultList = await VMService.DataService.CrewingDataserviceAPI.GetDocTypeDetailsByGroupId(groupWrapper.Entity.Identifier, GetCurrentCancellationToken());
                }
                catch (OperationCanceledException)
                {

                }
                finally
                {
                    RemoveIsBusy();
                }
                // A null reply or an empty one, including after a cancellation, adds no rows.
                if (resultList != null && resultList.Any())
                {
                    // The first item is selected only when rows came back. With no rows nothing
                    // is selected.
                    DocumentTypeList.AddRange(resultList.Select(x => new CrewDocumentTypeLightViewModel(x, NavigationContext)));
                    SelectedItem = DocumentTypeList.FirstOrDefault();
                }
                // Set even when no rows were added.
                IsInitialLoad = true;
            }
        }

        /// <summary>
        /// Merges a changed document type into the list by DocId, or adds it as a new row when it
        /// belongs to the displayed group.
        /// </summary>
        private void EntityUpdatedMessage(EntityChangedMessage<CrewDocumentTypeLight> updatedDocument)
        {
            if (updatedDocument != null && updatedDocument.Entity != null && DocumentTypeList != null)
            {
                var existingItem = DocumentTypeList.Where(x => x.DocId == updatedDocument.Entity.DocId).FirstOrDefault();
                if (existingItem != null)
                {
                    // Example: all rows have group 5 and the update carries group 7, so this is
                    // false and the row is removed, unless all-documents mode is on. The list is
                    // never empty here, because existingItem was found in it.
                    var isSameGroup = DocumentTypeList.All(x => x.CrewDocumentTypeGroupId == updatedDocument.Entity.CrewDocumentTypeGroupId) || _isTypeAllDocuments;
                    if (isSameGroup)
                    {
                        // Entity exist in current List
                        var index = DocumentTypeList.IndexOf(existingItem);
                        // The old row view model is cleaned up before it is replaced at the same
                        // index, and the replacement is then selected.
                        existingItem.Cleanup();
                        DocumentTypeList[index] = new CrewDocumentTypeLightViewModel(updatedDocument.Entity.GetClone(), NavigationContext);
                        SelectedItem = DocumentTypeList[index];
                        
                    }
                    else
                    {
                        // The type now belongs to a different group, so it leaves this group's
                        // list.
                        DocumentTypeList.Remove(existingItem);
                    }

                }
                else if (_isTypeAllDocuments || (Parameter is CrewDocTypeGroupWrapper groupWrapper && Equals(groupWrapper.Entity?.Identifier, updatedDocument.Entity.CrewDocumentTypeGroupId)))
                {
                    // Inserts after the last row whose SequenceNumber is ≤ the new one. Example:
                    // sequences 1, 3, 5 and a new 4 give last match 3 at index 1, so the insert
                    // goes at 2. With no match, LastOrDefault is null and an IndexOf of -1 becomes
                    // index 0. The result is in sequence order only if the existing rows are in
                    // ascending SequenceNumber order.
                    var insertIndex = DocumentTypeList.IndexOf(DocumentTypeList.Where(x => x.Entity.SequenceNumber <= updatedDocument.Entity.SequenceNumber).LastOrDefault()) + 1;
                    DocumentTypeList.Insert(insertIndex, new CrewDocumentTypeLightViewModel(updatedDocument.Entity.GetClone(), NavigationContext, false));
                    // The first row is selected, not the inserted one.
                    SelectedItem = DocumentTypeList[0];
                }
            }
        }

        private void AddDocument()
        {
            if (Parameter is CrewDocTypeGroupWrapper groupWrapper && groupWrapper.Entity != null)
            {
                // Opens the add/edit page with no document and the current group's identifier,
                // which is null in all-documents mode.
                VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateDocMaintainerAddEditDocument(NavigationContext, null, groupWrapper.Entity.Identifier);
            }
        }

        private void EditDocument()
        {
            if (Parameter is CrewDocTypeGroupWrapper groupWrapper && groupWrapper.Entity != null)
            {
                // Passes the selected row and no group id. The Parameter check only gates whether
                // navigation happens.
                VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateDocMaintainerAddEditDocument(NavigationContext, SelectedItem, null);
            }
        }
        public void ShowAddCrewDocumentGroupDialog()
        {
            // Opens the add-group view with only the navigation context and no group information.
            VMService.ModuleNavigationService.CrewMaintenance.CrewingNavigateAddCrewDocumentGroupView(NavigationContext);
        }

        private async void ArchiveDocument()
        {
            // IsActive is checked again at execution time, the same condition CanArchiveDocument
            // uses.
            if (SelectedItem.IsActive)
            {
                await SelectedItem.Delete();
            }
        }
        #endregion [Methods]

        #region Command CanExecute

        private bool CanEditDocument()
        {
            // Needs both the permission from the "CrewMaintenance" security key and a selected
            // row. The same key gates the document and group menus.
            return VMService.ModuleService.GetSecurityKey("CrewMaintenance", "E694460E-43E7-41E6-8546-6DB1D1D59983").Permission && (SelectedItem != null);
        }

        private bool CanArchiveDocument()
        {
            return ((SelectedItem != null) && SelectedItem.IsActive);
        }

        /// <summary>
        /// Only commands that already exist are notified. The null checks avoid forcing their lazy
        /// creation.
        /// </summary>
        private void RaiseCommandChanges()
        {
            if (_addDocumentCommand != null) _addDocumentCommand.RaiseCanExecuteChanged();
            if (_editDocumentCommand != null) _editDocumentCommand.RaiseCanExecuteChanged();
            if (_archiveDocumentTypeCommand != null) _archiveDocumentTypeCommand.RaiseCanExecuteChanged();
            if (_addCrewDocumentGroupCommand != null) _addCrewDocumentGroupCommand.RaiseCanExecuteChanged();
        }

        #endregion

        #region View Actions

        /// <summary>
        /// Without the permission, an empty root menu is returned. With it, the Edit and Archive
        /// items still follow their commands' CanExecute.
        /// </summary>
        private MenuItem CreateDocumentMenu()
        {
            var result = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "E694460E-43E7-41E6-8546-6DB1D1D59983").Permission)
            {
                var editItem = new MenuItem("Edit", "Edit Document", "EditGeometry", EditDocumentCommand, Array.Empty<MenuItem>()) { DisplaySize = DisplaySize.MediumAndLarge };
                var archiveItem = new MenuItem("Archive", "Archive Document", "ArchiveGeometry", ArchiveDocumentTypeCommand, Array.Empty<MenuItem>()) { DisplaySize = DisplaySize.MediumAndLarge };

                result.Items.Add(editItem);
                result.Items.Add(archiveItem);
            }

            return result;
        }

       
        /// <summary>
        /// The same permission key decides whether the group menu gets its Add item.
        /// </summary>
        private MenuItem CreateDocumentGroupMenu()
        {
            var result = new MenuItem();

            if (VMService.ModuleService.GetSecurityKey("CrewMaintenance", "E694460E-43E7-41E6-8546-6DB1D1D59983").Permission)
            {
                var addItem = new MenuItem("Add", "Add", "PlusGeometry", AddCrewDocumentGroupCommand, Array.Empty<MenuItem>()) { DisplaySize = DisplaySize.MediumAndLarge };
                result.Items.Add(addItem);
            }

            return result;
        }

        private MenuItem CreateAddEquivalenceMenu()
        {
            var result = new MenuItem();
            var addItem = new MenuItem("Add", "Add", "PlusGeometry", null, Array.Empty<MenuItem>()) { DisplaySize = DisplaySize.MediumAndLarge }; 
            result.Items.Add(addItem);
            return result;
        }

        private MenuItem CreateAddCoverageMenu()
        {
            var result = new MenuItem();
            var addItem = new MenuItem("Add", "Add", "PlusGeometry", null, Array.Empty<MenuItem>()) { DisplaySize = DisplaySize.MediumAndLarge };
            result.Items.Add(addItem);
            return result;
        }

        /// <summary>
        /// This menu has no permission check, and AddDocumentCommand is always executable.
        /// </summary>
        private MenuItem CreateAddDocumentMenu()
        {
            var result = new MenuItem();
            var addItem = new MenuItem("Add", "Add Document", "PlusGeometry", AddDocumentCommand, Array.Empty<MenuItem>()) { DisplaySize = DisplaySize.MediumAndLarge };
            result.Items.Add(addItem);
            return result;
        }

        #endregion View Actions

        #region Cleanup

        /// <summary>
        /// Each list and menu is cleaned up and nulled, so a lazy getter read afterwards would
        /// build a new one. Clearing SelectedItem raises command notifications before the command
        /// fields are nulled.
        /// </summary>
        public override void Cleanup()
        {
            if (DocumentTypeList != null)
            {
                DocumentTypeList.Cleanup();
                // With the list null, EntityUpdatedMessage ignores any later message.
                DocumentTypeList = null;
            }
           
            if (_documentMenuActions != null)
            {
                _documentMenuActions.Cleanup();
                _documentMenuActions = null;
            }
            if (_documentAddMenuActions != null)
            {
                _documentAddMenuActions.Cleanup();
                _documentAddMenuActions = null;
            }
            if (_documentGroupMenuActions != null)
            {
                _documentGroupMenuActions.Cleanup();
                _documentGroupMenuActions = null;
            }
            if (_addEquivalenceMenu != null)
            {
                _addEquivalenceMenu.Cleanup();
                _addEquivalenceMenu = null;
            }
            if (_addCoverageMenu != null)
            {
                _addCoverageMenu.Cleanup();
                _addCoverageMenu = null;
            }
            if (SelectedItem != null)
            {
                SelectedItem.Cleanup();
                SelectedItem = null;
            }

            if (_addDocumentCommand != null)
            {
                _addDocumentCommand = null;
            }
            if (_editDocumentCommand != null)
            {
                _editDocumentCommand = null;
            }
            if (_archiveDocumentTypeCommand != null)
            {
                _archiveDocumentTypeCommand = null;
            }
            if (_addCrewDocumentGroupCommand != null)
            {
                _addCrewDocumentGroupCommand = null;
            }
            base.Cleanup();
        }

        #endregion [Cleanup]

    }
}
