/*
 * Runs the screen that creates a new payroll contract. Initialise builds an empty contract, an
 * editable line collection over the contract's own line list, and an empty local attachment
 * collection. RefreshAsync then loads the wage agreement types and hooks dirty tracking to the
 * save command. Files picked through UploadCBACommand pass through an add-attachment screen whose
 * callback keeps the result locally. Save copies the edited lines into the contract and hands it
 * SaveAttachmentsToCloud, so the kept attachments can be saved against the saved contract id, and
 * it closes the screen when the save reports success. Cleanup clears dirty flags and detaches
 * handlers before releasing everything.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.PayrollContractMainTypes;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.Document;
using EvraTo.Framework.Common.Events;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ModuleNavigation.CrewMaintenance;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.CrewMaintenance.ViewModel.Start.Attachment;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.ContractMaintainer
{
    public class AddContractViewModel: BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// The contract being created; it is built in Initialise, and Cleanup unsubscribes its
        /// PropertyChanged handler before releasing it.
        /// </summary>
        private PayrollContractMainViewModel _contractDetails;
        private List<Lookup> _wageAgreementTypeList;
        /// <summary>
        /// Wraps the same list instance that the contract entity holds as PayrollContractLines, as
        /// wired in Initialise.
        /// </summary>
        private PayrollContractLineEditableCollectionViewModel _contractLineEditableCollection;
        private bool _isAttachmentAdded;

        private RelayCommand _saveCommand;
        private RelayCommand _uploadCBACommand;

        /// <summary>
        /// Attachments gathered before the contract is saved; they are written only in
        /// SaveAttachmentsToCloud, once a saved contract with its ContractId is available.
        /// </summary>
        private SpecialisedObservableCollection<AttachmentWrapper> _localCBAAttachments; 
        #endregion Fields

        #region Properties
        public PayrollContractMainViewModel ContractDetails
        {
            get => _contractDetails;
            set => Set(() => ContractDetails, ref _contractDetails, value);
        }

        public List<Lookup> WageAgreementTypeList
        {
            get => _wageAgreementTypeList;
            set => Set(() => WageAgreementTypeList, ref _wageAgreementTypeList, value);
        }

        public PayrollContractLineEditableCollectionViewModel ContractLineEditableCollection
        {
            get => _contractLineEditableCollection;
            set => Set(() => ContractLineEditableCollection, ref _contractLineEditableCollection, value);
        }

        public bool IsAttachmentAdded
        {
            get => _isAttachmentAdded;
            set => Set(() => IsAttachmentAdded, ref _isAttachmentAdded, value);
        }

        /// <summary>
        /// Built lazily; CanSave gates it, and RaiseCommandChanges re-queries it whenever the
        /// contract or the dirty state changes.
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ??
                        (_saveCommand = new RelayCommand(Save, CanSave));
        public RelayCommand UploadCBACommand => _uploadCBACommand ??
                        (_uploadCBACommand = new RelayCommand(UploadCBA));
        public SpecialisedObservableCollection<AttachmentWrapper> LocalCBAAttachments
        {
            get => _localCBAAttachments;
            set => Set(() => LocalCBAAttachments, ref _localCBAAttachments, value);
        }
        #endregion

        #region Constructor
        public AddContractViewModel() : base("Add Contract", "Add Contract", new ResourceIcon("RightGeometry"))
        {
            // In the designer, sample values are filled in so the view has data to show; at
            // runtime the contract is built in Initialise instead.
            if (IsInDesignMode)
            {
                ContractDetails = new PayrollContractMainViewModel(NavigationContext);
                ContractDetails.Entity.Description = "Test Contract";
                ContractDetails.Entity.TypeCode = "Test001";
            }
        }
        #endregion

        #region Get Details
        public async Task GetWageAgreementTypeList()
        {
            ReleaseCurrentCancelationToken();
            // A new token is made for each load; if the load is cancelled, the exception is
            // swallowed and WageAgreementTypeList keeps its previous value.
            var token = CreateCurrentCancelationToken();

            AddIsBusy();

            try
            {
                WageAgreementTypeList = await VMService.DataService.CrewingDataserviceAPI.GetWageAgreementTypes(token);
            }
            catch (OperationCanceledException)
            {
                // Ignore cancelation
            }
            finally
            {
                // The busy flag is cleared however the load ends.
                RemoveIsBusy();
            }
        }
        #endregion Get Details

        #region Private Functions
        private void AddAttachments(IEnumerable<string> files)
        {
            // Uses the contract id as it stands before saving; SaveAttachmentsToCloud later
            // replaces each attachment's parameter with the saved contract's id.
            var param = new CrewMaintenanceAttachmentParameter
            {
                DocumentCategoryType = DocumentCategory.CrewContract,
                ForeignKeyMatchedId = ContractDetails.ContractId
            };
            // LocalSaveAttachment is passed as the callback, so the result of the add-attachment
            // screen is handed to it.
            VMService.ModuleNavigationService.CrewMaintenance.NavigateAddAttachment(NavigationContext, files, param, null, LocalSaveAttachment);
        }

        private void LocalSaveAttachment(object obj)
        {
            var attachment = obj as AttachmentWrapper;
            LocalCBAAttachments.Add(attachment);

            // After an add, the flag is true whenever the collection holds at least one item.
            if (LocalCBAAttachments != null && LocalCBAAttachments.Any())
            {
                IsAttachmentAdded = true;
            }
            else
            {
                IsAttachmentAdded = false;
            }
        }

        private void UploadCBA()
        {
            string filter = null;

            VMService.DialogService.OpenFileDialog(DocumentDetailViewModel.GetDialogParameters(filter), (b, result) =>
            {
                // Only a confirmed dialog (b exactly true) with at least one selected file goes
                // on; cancelling or an empty selection adds nothing.
                if (b == true && result.FileNames != null && result.FileNames.Any())
                {
                    AddAttachments(result.FileNames);
                }
            });

        }

        private bool CanSave()
        {
            // Saving is allowed only while the navigation context is dirty, so a screen with no
            // edits cannot be saved.
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        /// <summary>
        /// Save is async void, so exceptions from ContractDetails.Save() are caught here. The busy
        /// indicator is removed whether or not the save throws.
        /// </summary>
        private async void Save()
        {
            if (ContractDetails != null && ContractLineEditableCollection != null)
            {
                // The editable collection holds view-model wrappers, so their entities are copied
                // into a new list and given to the contract before the save.
                var contractLines = ContractLineEditableCollection.Select(x => x.Entity).ToList();
                ContractDetails.UpdateContractLines(contractLines);

                // When the save reports success (e.Data true), the dirty flags of this context and
                // of its parent are cleared before CloseAfterSave runs; a false result leaves the
                // screen open and still dirty.
                ContractDetails.SaveExecuted += (sender, e) =>
                {
                    if (e.Data == true)
                    {
                        if (NavigationContext != null)
                        {
                            NavigationContext.ClearIsDirty();

                            if (NavigationContext.ParentNavigationContext != null)
                            {
                                NavigationContext.ParentNavigationContext.ClearIsDirty();
                            }
                        }
                        CloseAfterSave();
                    }
                };

                // The flag is set on the first save and stays set for any later save.
                if (!ContractDetails.IsSavePressed)
                {
                    ContractDetails.IsSavePressed = true;
                }

                AddIsBusy();
                // The action is assigned before the save is awaited, so the contract view model
                // holds a way to save the local attachments during its own save.
                ContractDetails.SaveAttachmentsAction = SaveAttachmentsToCloud;
                try
                {
                    await ContractDetails.Save();
                }
                catch (Exception)
                {
                    // A failed save leaves the screen open so the contract can be saved again.
                }
                finally
                {
                    RemoveIsBusy();
                }
            }
        }

        /// <summary>
        /// Expects the saved contract entity; null or any other type is ignored. Each local
        /// attachment gets a new parameter pointing at that contract's ContractId and is saved in
        /// turn, one await at a time, in collection order.
        /// </summary>
        private async void SaveAttachmentsToCloud(object obj)
        {
            var payroll = obj as PayrollContractMain;
            if (payroll != null)
            {
                if (LocalCBAAttachments != null && LocalCBAAttachments.Any())
                {
                    foreach (var attachment in LocalCBAAttachments)
                    {
                        attachment.AttachmentParam = new CrewMaintenanceAttachmentParameter { DocumentCategoryType = DocumentCategory.CrewContract, ForeignKeyMatchedId = payroll.ContractId };
                        await attachment.Save();
                    }
                }
            }
        }
        #endregion

        #region Event Handler     

        /// <summary>
        /// Any change on the contract re-evaluates whether SaveCommand can run.
        /// </summary>
        private void ContractDetails_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            RaiseCommandChanges();
        }

        private void NavigationContext_IsDirtyChanged(object sender, EventArgs args)
        {
            RaiseCommandChanges();
        }
        #endregion
                      
        #region ViewModel Overrides
        public override async Task RefreshAsync(object parameter)
        {
            Title = "Add Contract";
            // The wage agreement list loads first; removing the handler before adding it keeps a
            // single subscription when refresh runs more than once.
            await GetWageAgreementTypeList();

            if (this.NavigationContext != null)
            {
                this.NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
                this.NavigationContext.IsDirtyChanged += NavigationContext_IsDirtyChanged;
            }
        }

        public override void RaiseCommandChanges()
        {
            // Lets the UI re-check CanSave; the base class then raises its own commands.
            if (SaveCommand != null) SaveCommand.RaiseCanExecuteChanged();

            base.RaiseCommandChanges();
        }

        protected override void Initialise()
        {
            ContractDetails = new PayrollContractMainViewModel(NavigationContext, false);
            // The same new list instance is passed to the editable collection on the next line, so
            // both work on one line list.
            ContractDetails.Entity.PayrollContractLines = new List<PayrollContractLine>();
            ContractLineEditableCollection = new PayrollContractLineEditableCollectionViewModel(NavigationContext, ContractDetails.Entity.PayrollContractLines);
            ContractLineEditableCollection.Refresh();
            LocalCBAAttachments = new SpecialisedObservableCollection<AttachmentWrapper>();

            // Attached before base.Initialise runs; Cleanup removes this handler.
            ContractDetails.PropertyChanged += ContractDetails_PropertyChanged;
            base.Initialise();
        }

        public override void Cleanup()
        {
            if (NavigationContext != null)
            {
                // Dirty flags on this context and its parent are cleared even if edits were not
                // saved, then the dirty handler is unsubscribed.
                NavigationContext.ClearIsDirty();

                if (NavigationContext.ParentNavigationContext != null)
                {
                    NavigationContext.ParentNavigationContext.ClearIsDirty();
                }

                NavigationContext.IsDirtyChanged -= NavigationContext_IsDirtyChanged;
            }

            // These fields are cleared directly rather than through their setters, so no property
            // change is raised for them; LocalCBAAttachments goes through its setter.
            if (_contractLineEditableCollection != null)
            {
                _contractLineEditableCollection.Cleanup();
                _contractLineEditableCollection = null;
            }

            if (_contractDetails != null)
            {
                _contractDetails.PropertyChanged -= ContractDetails_PropertyChanged;
                _contractDetails.Cleanup();
                _contractDetails = null;
            }

            if (_wageAgreementTypeList != null)
            {
                _wageAgreementTypeList.Clear();
                _wageAgreementTypeList = null;
            }

            if (LocalCBAAttachments != null)
            {
                LocalCBAAttachments.Clear();
                LocalCBAAttachments = null;
            }

            // Resetting the commands lets the lazy getters build new ones if they are read again.
            _saveCommand = null;
            _uploadCBACommand = null;

            base.Cleanup();
        }
        #endregion ViewModel Overrides
    }
}
