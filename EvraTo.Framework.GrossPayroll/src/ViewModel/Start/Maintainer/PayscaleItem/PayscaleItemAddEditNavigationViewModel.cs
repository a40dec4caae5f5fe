/*
 * Drives the add and edit screen for one payscale item: a non-blank string parameter loads that
 * item for editing, anything else starts a new one. RefreshAsync loads the type, attribute and
 * transaction-type lookups in parallel and only then starts loading the item, because the loader's
 * final steps tick entries in those lookup lists. Stored attributes are kept as one integer
 * bitmask, which is split into ticked attribute rows on load and summed back on save. Property and
 * selection changes re-evaluate the Save command, which stays enabled only while the navigation
 * context is dirty. A successful save broadcasts the item id, invalidates the cached item names
 * and closes the screen.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.CrewOnBoard;
using EvraTo.Contracts.Custom.GrossPayroll;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations.GrossPayroll;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.Helper.Crew.LookupCache.Factories;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.OnboardCrewing;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.GrossPayroll.ViewModel.Controls;
using EvraTo.Framework.GrossPayroll.ViewModel.Data;


namespace EvraTo.Framework.GrossPayroll.ViewModel.Start.Maintainer.PayscaleItem
{
    /// <summary>
    /// Payscale Item Add/Edit View Model
    /// </summary>
    public class PayscaleItemAddEditNavigationViewModel : BaseNavigationViewModel
    {
        #region Private Members

        /// <summary>
        /// Id of the item being edited, taken from the Refresh parameter; blank or null means a new
        /// item is being added.
        /// </summary>
        private string _psnId;

        /// <summary>
        /// Every transaction type offered in the multi-select dropdown; each item wraps a mapping
        /// view model and carries its own IsSelected flag.
        /// </summary>
        private SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<OBAccountTransactionMappingViewModel>>
            _transactionTypes;
        /// <summary>
        /// Entities of the ticked dropdown items, rebuilt from TransactionTypes on each selection
        /// change and used on save to work out the item's mappings.
        /// </summary>
        private SpecialisedObservableCollection<OBAccountTransactionMappingViewModel> _selectedTransactionTypes;

        private FormulaLookupControlViewModel _formulaLookup;

        private PayScaleItemDetailViewModel _payScaleItem;
        private SpecialisedObservableCollection<PayscaleAttributeViewModel> _attributeList;
        private SpecialisedObservableCollection<Lookup> _typeList;

        /// <summary>
        /// Column ids the user may pick: only the item's own id when it already has one, otherwise
        /// the list fetched from the service.
        /// </summary>
        private List<int> _availablePayScaleColumnIds;
        private bool _isPayScaleColIdExists;

        #region Command

        /// <summary>
        /// Created lazily by the property below; Cleanup resets these three fields to null so a
        /// later access builds new command instances.
        /// </summary>
        private RelayCommand _saveCommand;
        private RelayCommand _transactionTypeSelectionChangeCommand;
        private RelayCommand<string> _removeTransactionTypeCommand;

        #endregion

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the Transaction Types with Multi Select Dropdown View Model
        /// </summary>
        public SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<OBAccountTransactionMappingViewModel>>
            TransactionTypes
        {
            get => _transactionTypes;
            set => Set(() => TransactionTypes, ref _transactionTypes, value);
        }

        /// <summary>
        /// Gets or sets the Transaction Type View Model
        /// </summary>
        public SpecialisedObservableCollection<OBAccountTransactionMappingViewModel>
            SelectedTransactionTypes
        {
            get => _selectedTransactionTypes;
            set => Set(() => SelectedTransactionTypes, ref _selectedTransactionTypes, value);
        }

        /// <summary>
        /// The Formula Lookup object
        /// </summary>
        public FormulaLookupControlViewModel FormulaLookup
        {
            get => _formulaLookup;
            set => Set(() => FormulaLookup, ref _formulaLookup, value);
        }

        /// <summary>
        /// Payscale Item
        /// </summary>
        public PayScaleItemDetailViewModel PayScaleItem
        {
            get => _payScaleItem;
            set => Set(() => PayScaleItem, ref _payScaleItem, value);
        }

        /// <summary>
        /// Attribute Detail List
        /// </summary>
        public SpecialisedObservableCollection<PayscaleAttributeViewModel> AttributeDetailList
        {
            get => _attributeList;
            set => Set(() => AttributeDetailList, ref _attributeList, value);
        }

        /// <summary>
        /// Type List
        /// </summary>
        public SpecialisedObservableCollection<Lookup> TypeList
        {
            get => _typeList;
            set => Set(() => TypeList, ref _typeList, value);
        }

        /// <summary>
        /// AVailable Payscale Column Ids
        /// </summary>
        public List<int> AvailablePayScaleColumnIds
        {
            get => _availablePayScaleColumnIds;
            set => Set(() => AvailablePayScaleColumnIds, ref _availablePayScaleColumnIds, value);
        }

        /// <summary>
        /// If the Payscale column id exists
        /// </summary>
        public bool IsPayScaleColIdExists
        {
            get => _isPayScaleColIdExists;
            set => Set(() => IsPayScaleColIdExists, ref _isPayScaleColIdExists, value);
        }

        #endregion

        #region Commands

        /// <summary>
        /// Gets the instance of Save Command
        /// </summary>
        public RelayCommand SaveCommand => _saveCommand ?? (_saveCommand = new RelayCommand(
            SavePayScaleItemDetail, CanSavePaySacleItemDetail));

        /// <summary>
        /// Gets the instance of Transaction Type Selection
        /// </summary>
        public RelayCommand TransactionTypeSelectionChangeCommand => _transactionTypeSelectionChangeCommand ??
                                                                     (_transactionTypeSelectionChangeCommand = new
                                                                         RelayCommand(
                                                                             TransactionTypeSelectionChanged));

        /// <summary>
        /// Gets the instance of Remove Transaction Type Command
        /// </summary>
        public RelayCommand<string> RemoveTransactionTypeCommand => _removeTransactionTypeCommand ??
                                                                    (_removeTransactionTypeCommand =
                                                                        new RelayCommand<string>(
                                                                            RemoveTransactionType));
        #endregion

        #region Ctor

        /// <summary>
        /// PayscaleItemAddEdit view model constructor
        /// </summary>
        public PayscaleItemAddEditNavigationViewModel()
            : base("Payscale Item", "Payscale Item")
        {
            // The sample types and attributes are built only for the designer; at runtime all
            // lists come from the service calls in RefreshAsync.
            if (IsInDesignMode)
            {
                HookContext(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext());

                TypeList = new SpecialisedObservableCollection<Lookup>
                {
                    new Lookup {Description = "Earning", Identifier = "1"},
                    new Lookup {Description = "Contributions", Identifier = "2"},
                    new Lookup {Description = "Standard Earnings", Identifier = "3"},
                    new Lookup {Description = "Optional Earnings", Identifier = "4"},
                    new Lookup {Description = "Deductions", Identifier = "5"}
                };

                var attributeDetailList = new SpecialisedObservableCollection<PayscaleAttributeViewModel>();
                // Design-time rows get a name and description but no BitValue, so they take no
                // part in the attribute bitmask.
                attributeDetailList.Add(new PayscaleAttributeViewModel(NavigationContext, false)
                {
                    Description =
                        "Manual Adjustment - Makes a deduction or earning available in the pop-up list of manual adjustment," +
                        " so long as the payscale item is not already in use in the vessel portage bill.",
                    Name = "Manual Adjustments",
                    IsSelected = false
                });
                attributeDetailList.Add(new PayscaleAttributeViewModel(NavigationContext, false)
                {
                    Description = "this is test",
                    Name = "Onboard",
                    IsSelected = false
                });
                attributeDetailList.Add(new PayscaleAttributeViewModel(NavigationContext, false)
                {
                    Description = "this is test",
                    Name = "Formulae Attributes",
                    IsSelected = false
                });
                attributeDetailList.Add(new PayscaleAttributeViewModel(NavigationContext, false)
                {
                    Description = "this is test",
                    Name = "Portage Template",
                    IsSelected = false
                });
                attributeDetailList.Add(new PayscaleAttributeViewModel(NavigationContext, false)
                {
                    Description = "this is test",
                    Name = "Wage Scale",
                    IsSelected = false
                });
                attributeDetailList.Add(new PayscaleAttributeViewModel(NavigationContext, false)
                {
                    Description = "this is test",
                    Name = "Locked",
                    IsSelected = false
                });
                AttributeDetailList = attributeDetailList;
            }
        }
        #endregion

        #region Methods

        /// <summary>
        /// Block to get the basic details of PayScaleItem
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            // A parameter that is not a string also yields null here and so opens the screen in
            // add mode.
            _psnId = parameter as string;
            Title = !string.IsNullOrWhiteSpace(_psnId) ? "Edit Payscale Item" : "Add Payscale Item";
            base.Refresh(parameter);
        }

        /// <summary>
        /// Refresh Async
        /// </summary>
        /// <param name="parameter"></param>
        public override async Task RefreshAsync(object parameter)
        {
            // The busy marker is held across all three lookup loads, each of which also adds and
            // removes its own marker.
            AddIsBusy();

            // These three loads are awaited together before the item is fetched, because the item
            // loader ends by ticking rows in AttributeDetailList and TransactionTypes; loaded
            // first, the item would find those lists empty or null and show nothing selected.
            await Task.WhenAll(InitialiseTypeList(),
                 InitialiseAttributeList(),
                 GetTransactionTypes());

            RemoveIsBusy();

            // Not awaited, so RefreshAsync returns while the item detail and column ids are still
            // loading.
            _ = GetPayscaleItemDetail();
        }


        /// <summary>
        /// Re-Raise the Command State of the save command
        /// </summary>
        public override void RaiseCommandChanges()
        {
            // The backing field is checked instead of the property so that raising state changes
            // never creates the command just to notify it.
            if (_saveCommand != null)
            {
                SaveCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #region SetTransactioTypeSelectedList

        private void RemoveTransactionType(string transactionTypeId)
        {
            // Clearing IsSelected raises the item's PropertyChanged, which rebuilds
            // SelectedTransactionTypes through OnTransactionTypeSelectionChanged; the dirty
            // marking that follows is what enables Save.
            if (TransactionTypes != null && TransactionTypes.Any())
            {
                TransactionTypes
                    .Where(x => x.Entity != null && x.Entity.TransactionTypeId == transactionTypeId)
                    .FirstOrDefault().IsSelected = false;
                MakeTransactionTypeDirty();
            }
        }


        /// <summary>
        /// Get Transaction Types
        /// </summary>
        private async Task GetTransactionTypes()
        {
            // Stays null when the call is cancelled, in which case TransactionTypes keeps its
            // previous value.
            List<Lookup> transactionTypes = null;
            CancellationToken token = GetCurrentCancellationToken();
            AddIsBusy();
            try
            {
                transactionTypes = await VMService.DataService.GrossPayrollServiceCoreAPI.GetObAttributeType(
                    OnboardAttributeLookupCode.TransactionType, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            if (transactionTypes != null && transactionTypes.Any())
            {
                // Each lookup becomes an unselected dropdown item: Identifier maps to
                // TransactionTypeId, Description to TransactionType and LongDescription to
                // TransactionTypDescription.
                TransactionTypes = new SpecialisedObservableCollection<MultiSelectDropdownItemViewModel<OBAccountTransactionMappingViewModel>>(
                    transactionTypes.Select(x => new MultiSelectDropdownItemViewModel<OBAccountTransactionMappingViewModel>()
                    {
                        Entity = new OBAccountTransactionMappingViewModel(
                            new OBAccountTransactionMapping()
                            {
                                TransactionTypeId = x.Identifier,
                                TransactionType = x.Description,
                                TransactionTypDescription = x.LongDescription,
                            }, NavigationContext)
                    }));

                // Each item's PropertyChanged is hooked so that any change, including a tick set
                // in code, keeps SelectedTransactionTypes in step; Cleanup detaches these
                // handlers.
                TransactionTypes.ToList().ForEach(y => y.PropertyChanged += OnTransactionTypeSelectionChanged);
            }
        }

        /// <summary>
        /// Rebuilds the selected list without marking anything dirty, so ticks restored in code
        /// while loading an existing item do not enable Save.
        /// </summary>
        private void OnTransactionTypeSelectionChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventOccurred)
        {
            SetTransactionTypeSelectedList();
        }

        /// <summary>
        /// The command path used when the user changes the dropdown selection: it rebuilds the
        /// selected list and also marks it dirty, unlike the property-change handler.
        /// </summary>
        private void TransactionTypeSelectionChanged()
        {
            SetTransactionTypeSelectedList();
            MakeTransactionTypeDirty();
        }

        /// <summary>
        /// The selected collection is created first, if needed, so AddIsDirty has an instance to
        /// work on; RaiseCommandChanges then re-checks whether Save can run.
        /// </summary>
        private void MakeTransactionTypeDirty()
        {
            InitialiseSelectedTransactionType();
            SelectedTransactionTypes.AddIsDirty();
            RaiseCommandChanges();
        }

        /// <summary>
        /// Selection change event for TransactionType Command
        /// </summary>
        private void SetTransactionTypeSelectedList()
        {
            if (TransactionTypes != null)
            {
                // Keeps the dropdown's count of ticked items current, for example 2 after ticking
                // two of five types.
                TransactionTypes.SelectedItemCount = TransactionTypes.Count(x => x.IsSelected);

                InitialiseSelectedTransactionType();
                // Cleared and refilled rather than patched, so the selected list always holds
                // exactly the ticked entities, in dropdown order.
                SelectedTransactionTypes.Clear();
                foreach (OBAccountTransactionMappingViewModel account in TransactionTypes.Where(x => x.IsSelected).Select(x => x.Entity))
                {
                    SelectedTransactionTypes.Add(account);
                }
            }
        }

        /// <summary>
        /// Initialised the SelectedTransactionType
        /// </summary>
        private void InitialiseSelectedTransactionType()
        {
            // Checks the backing field and assigns through the property, so bindings are notified
            // when the collection is first created.
            if (_selectedTransactionTypes == null)
            {
                SelectedTransactionTypes =
                    new SpecialisedObservableCollection<OBAccountTransactionMappingViewModel>(NavigationContext);
            }
        }


        /// <summary>
        /// This wil caluclate the available attributes value
        /// </summary>
        private void CalculatePayScaleItemAttributeValue()
        {
            // Builds the bitmask stored on the item by summing the BitValue of each ticked
            // attribute, for example rows with BitValue "1" and "4" ticked give 5; with nothing
            // ticked the value is 0.
            if (PayScaleItem != null)
            {
                if (AttributeDetailList != null && AttributeDetailList.Any(x => x.IsSelected))
                {
                    int count = 0;
                    foreach (var attribute in AttributeDetailList.Where(x => x.IsSelected))
                    {
                        // Convert.ToInt32 parses the BitValue string; a null string adds 0, and a
                        // string that is not a number throws.
                        count = count + Convert.ToInt32(attribute.BitValue);
                    }

                    PayScaleItem.AvailableAttributes = count;
                }
                else
                {
                    PayScaleItem.AvailableAttributes = 0;
                }
            }
        }

        /// <summary>
        /// This will check whether the attribute are marked true based on the bit value
        /// </summary>
        private void SetPayScaleItemAttributes()
        {
            if (AttributeDetailList != null && AttributeDetailList.Any())
            {
                // A null or zero bitmask leaves every row as loaded; the rows' handlers are still
                // attached below.
                if (PayScaleItem != null && PayScaleItem.AvailableAttributes > 0)
                {
                    // Decodes the bitmask one bit at a time from the lowest: for 5 (binary 101),
                    // index 0 ticks the row whose BitValue is "1", index 1 ticks nothing, index 2
                    // ticks "4", and the loop ends when the value reaches 0.
                    int availableAttributes = PayScaleItem.AvailableAttributes.GetValueOrDefault();

                    int indexCounter = 0;

                    while (availableAttributes > 0)
                    {
                        // Acquired the last bit of the number 
                        if (availableAttributes % 2 == 1)
                        {
                            // Get the corresponding attribute and mark as Selected
                            AttributeDetailList.FirstOrDefault(x => x.BitValue == Convert.ToString(Math.Pow(2, indexCounter))).IsSelected = true;
                        }

                        // Rows are only ever set to selected here, never cleared, so rows already
                        // ticked stay ticked.
                        indexCounter++;
                        availableAttributes = availableAttributes / 2;
                    }
                }

                // Tracking is switched on and the handler attached only after the stored bits are
                // applied, so the decoding itself does not reach Attribute_PropertyChanged.
                AttributeDetailList.ToList().ForEach(x =>
                {
                    x.SetStartMarkingDirty(true);
                    x.PropertyChanged += Attribute_PropertyChanged;
                }
                );
            }
        }

        /// <summary>
        /// Any change on an attribute row re-evaluates Save; the bitmask is only recalculated at
        /// save time.
        /// </summary>
        private void Attribute_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }


        /// <summary>
        /// Block to Save or Update the Payscale Item detail
        /// </summary>
        private void SavePayScaleItemDetail()
        {
            // Both the item and the formula lookup must pass validation, otherwise nothing happens
            // and the screen stays open.
            if (PayScaleItem != null && PayScaleItem.Validate() && FormulaLookup.Validate())
            {
                // The mapping list must exist before SetTransactionMapping, which skips all work
                // when it is null.
                if (PayScaleItem.Entity.TransactionTypes == null)
                {
                    PayScaleItem.Entity.TransactionTypes = new List<OBAccountTransactionMapping>();
                }

                SetTransactionMapping();

                // Removing the handler before adding it keeps a single subscription when Save is
                // run more than once, so PayScaleItem_SaveExecuted is not invoked twice.
                PayScaleItem.SaveExecuted -= PayScaleItem_SaveExecuted;
                PayScaleItem.SaveExecuted += PayScaleItem_SaveExecuted;
                // Runs before Save so the entity is saved with the bitmask of the currently ticked
                // attributes.
                CalculatePayScaleItemAttributeValue();

                // Not awaited; the result arrives through the SaveExecuted event.
                _ = PayScaleItem.Save();
            }
        }

        /// <summary>
        /// Merges the selection into the entity's mapping list instead of replacing it. For
        /// example, existing mappings A and B with B and C selected give A marked deleted, B kept
        /// and C appended.
        /// </summary>
        private void SetTransactionMapping()
        {
            if (SelectedTransactionTypes != null && PayScaleItem.Entity.TransactionTypes != null)
            {
                if (PayScaleItem.Entity.TransactionTypes.Any())
                {
                    foreach (var txnType in PayScaleItem.Entity.TransactionTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(txnType.TransactionTypeId))
                        {
                            // Existing mappings are never removed from the list; unselected ones
                            // are flagged IsDeleted and selected ones have the flag cleared.
                            txnType.IsDeleted = !SelectedTransactionTypes.Any(x => txnType.TransactionTypeId.Equals(x.TransactionTypeId));
                        }
                    }
                }

                if (SelectedTransactionTypes.Any())
                {
                    // Only ids that are not already mapped get added. A previously deleted mapping
                    // that is reselected has its IsDeleted flag cleared above.
                    foreach (var txnType in SelectedTransactionTypes)
                    {
                        if (!string.IsNullOrWhiteSpace(txnType.TransactionTypeId) &&
                            !PayScaleItem.Entity.TransactionTypes.Any(x => txnType.TransactionTypeId.Equals(x.TransactionTypeId)))
                        {
                            PayScaleItem.Entity.TransactionTypes.Add(new OBAccountTransactionMapping()
                            {
                                TransactionTypeId = txnType.TransactionTypeId,
                                IsDeleted = false
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs only when Data reports a successful save; on failure the screen stays open with the
        /// user's edits.
        /// </summary>
        private void PayScaleItem_SaveExecuted(object sender, EvraTo.Framework.Common.Events.EventArgs<bool> eventArgs)
        {
            if (eventArgs != null && eventArgs.Data)
            {
                // With a blank id the list is not told to refresh and the name cache is kept, but
                // the screen still closes.
                if (!string.IsNullOrWhiteSpace(PayScaleItem.PsnId))
                {
                    // Other view models registered for this token receive the saved id, and the
                    // cached item names are invalidated so later lookups pick up new or renamed
                    // items.
                    Messenger.Default.Send(PayScaleItem.PsnId, "RefreshPayscaleListByPsnIdToken");
                    ApiLookupCache.Instance.CrewingServiceCore.PayscaleItemNames.Invalidate();
                }

                CloseAfterSave();
            }
        }

        /// <summary>
        /// Block to check if the PayscaleItem can be saved
        /// </summary>
        /// <returns></returns>
        private bool CanSavePaySacleItemDetail()
        {
            // Save is allowed only while the navigation context holds unsaved changes; validity is
            // checked later, when the command runs.
            return NavigationContext != null && NavigationContext.IsDirty;
        }


        /// <summary>
        /// Initialise Attribute List
        /// </summary>
        /// <returns></returns>
        private async Task InitialiseAttributeList()
        {
            List<Lookup> attributeList = null;
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                // Each returned lookup becomes one attribute row; its Identifier is the row's
                // BitValue, the number used to encode and decode the stored bitmask.
                attributeList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.PayScaleItemAvailableAttributes, token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // When the call is cancelled or returns nothing, the existing AttributeDetailList is
            // left as it was.
            if (attributeList != null && attributeList.Any())
            {
                AttributeDetailList = new SpecialisedObservableCollection<PayscaleAttributeViewModel>();
                AttributeDetailList.AddRange(attributeList.Select(x => new PayscaleAttributeViewModel(NavigationContext, false)
                {
                    Name = x.LongDescription,
                    BitValue = x.Identifier
                }));
            }
        }


        /// <summary>
        /// Initialise the TypeList
        /// </summary>
        /// <returns></returns>
        private async Task InitialiseTypeList()
        {
            List<Lookup> typeList = null;
            AddIsBusy();
            CancellationToken token = GetCurrentCancellationToken();
            try
            {
                typeList = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPrlAttributeDefinition(PrlAttributeDefTableName.PaySacleType, token);
            }
            catch (OperationCanceledException)
            {
                // Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }

            // As with the other lookups, an empty or cancelled result leaves the previous TypeList
            // in place.
            if (typeList != null && typeList.Any())
            {
                TypeList = new SpecialisedObservableCollection<Lookup>(typeList);
            }
        }

        /// <summary>
        /// Get the Payscale Item Detail and its corresponding AvailableColIds
        /// </summary>
        private async Task GetPayscaleItemDetail()
        {
            // Stays null in add mode or when the load is cancelled; either way a blank item is
            // created below, so a cancelled edit load shows an empty form.
            PayScaleItemDetail payScaleItemDetail = null;
            CancellationToken token = GetCurrentCancellationToken();
            if (!string.IsNullOrWhiteSpace(_psnId))
            {
                AddIsBusy();
                try
                {
                    payScaleItemDetail = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayscaleItemDetailById(_psnId, token);
                }
                catch (OperationCanceledException)
                {
                    //Do nothing
                }
                finally
                {
                    RemoveIsBusy();
                }
            }

            PayScaleItem = payScaleItemDetail != null
                                ? new PayScaleItemDetailViewModel(payScaleItemDetail, NavigationContext, false)
                                : new PayScaleItemDetailViewModel(NavigationContext, false);

            // Every property change on the item re-evaluates Save; Cleanup detaches this handler.
            PayScaleItem.PropertyChanged += PayScaleItem_PropertyChanged;

            PayScaleItem.SetStartMarkDirty();

            // The lookup starts from the item's stored formula and writes the user's choice back
            // through SelectedFormulaTextChanged.
            FormulaLookup = new FormulaLookupControlViewModel(NavigationContext, SelectedFormulaTextChanged, PayScaleItem.Formulae);
            // An item that already has a column id is offered only that id; otherwise the free ids
            // are fetched from the service.
            IsPayScaleColIdExists = PayScaleItem.PayscaleColumnId.HasValue;

            if (IsPayScaleColIdExists)
            {
                AvailablePayScaleColumnIds = new List<int>()
                {
                    PayScaleItem.PayscaleColumnId.Value
                };
            }
            else
            {
                await FetchAvailablePayscaleColIds(token);
            }

            // These two steps run last because they tick rows in lists that RefreshAsync loaded
            // before starting this method.
            SetPayScaleItemAttributes();
            SetTransactionTypeMapping();
        }

        /// <summary>
        /// Uses the token taken at the start of GetPayscaleItemDetail; a cancelled call leaves
        /// AvailablePayScaleColumnIds unchanged.
        /// </summary>
        private async Task FetchAvailablePayscaleColIds(CancellationToken token)
        {
            AddIsBusy();
            try
            {
                AvailablePayScaleColumnIds = await VMService.DataService.CrewingDataserviceAPI.GetAvailablePayscaleItemColIds(token);
            }
            catch (OperationCanceledException)
            {
                //Do nothing
            }
            finally
            {
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Ticks each dropdown item whose id appears in the item's saved mappings; each tick fires
        /// the item's PropertyChanged, which rebuilds SelectedTransactionTypes without marking it
        /// dirty.
        /// </summary>
        private void SetTransactionTypeMapping()
        {
            // Items with no saved mappings skip this, so SelectedTransactionTypes may stay null
            // until the user changes the selection.
            if (PayScaleItem != null && PayScaleItem.Entity != null &&
                PayScaleItem.Entity.TransactionTypes != null && PayScaleItem.Entity.TransactionTypes.Any())
            {
                InitialiseSelectedTransactionType();

                if (TransactionTypes != null && TransactionTypes.Any())
                {
                    TransactionTypes.ToList().ForEach(x =>
                    {
                        if (!string.IsNullOrWhiteSpace(x.Entity.TransactionTypeId) &&
                            PayScaleItem.Entity.TransactionTypes.Any(y => x.Entity.TransactionTypeId.Equals(y.TransactionTypeId)))
                        {
                            x.IsSelected = true;
                        }
                    });
                }
            }
        }

        #endregion

        private void PayScaleItem_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs eventArgs)
        {
            RaiseCommandChanges();
        }

        /// <summary>
        /// Callback given to FormulaLookup, so the chosen formula text goes straight into the item
        /// and the item's PropertyChanged then re-evaluates Save.
        /// </summary>
        private void SelectedFormulaTextChanged(string selectedText)
        {
            if (PayScaleItem != null)
            {
                PayScaleItem.Formulae = selectedText;
            }
        }

        #endregion

        #region Cleanup

        /// <summary>
        /// Clean Up the View Model
        /// </summary>
        public override void Cleanup()
        {
            // Handlers are detached before each collection is cleaned up and released, so the
            // items no longer call back into this view model.
            if (TransactionTypes != null)
            {
                TransactionTypes.ToList().ForEach(x => x.PropertyChanged -= OnTransactionTypeSelectionChanged);
                TransactionTypes.Cleanup();
                TransactionTypes = null;
            }

            if (SelectedTransactionTypes != null)
            {
                SelectedTransactionTypes.Cleanup();
                SelectedTransactionTypes = null;
            }

            if(PayScaleItem != null)
            {
                PayScaleItem.PropertyChanged -= PayScaleItem_PropertyChanged;
                PayScaleItem.SaveExecuted -= PayScaleItem_SaveExecuted;
                PayScaleItem.Cleanup();
                PayScaleItem = null;
            }

            if (AttributeDetailList != null)
            {
                AttributeDetailList.ToList().ForEach(x => x.PropertyChanged -= Attribute_PropertyChanged);
                AttributeDetailList.Cleanup();
                AttributeDetailList = null;
            }

            if (TypeList != null)
            {
                TypeList.Cleanup();
                TypeList = null;
            }

            // Cleared and released like the observable collections so the screen holds no data
            // after cleanup.
            if (AvailablePayScaleColumnIds != null)
            {
                AvailablePayScaleColumnIds.Clear();
                AvailablePayScaleColumnIds = null;
            }

            _saveCommand = null;
            _transactionTypeSelectionChangeCommand = null;
            _removeTransactionTypeCommand = null;

            base.Cleanup();
        }

        #endregion
    }
}
