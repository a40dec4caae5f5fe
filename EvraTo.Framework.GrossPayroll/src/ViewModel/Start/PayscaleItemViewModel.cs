/*
 * Drives a page that lists pay-scale items in a grid, offers a fixed list of item types and search
 * fields, and exposes add, edit, refresh, search and clear commands. Construction builds the type
 * list, starts the item load without awaiting it, subscribes to edited items sent through the
 * messenger and builds a context menu whose one Edit entry uses EditCommand. Each load marks the
 * page busy around a gross payroll service call, then assigns a new grid collection holding six
 * built-in items. Selection changes on that collection re-check whether Edit can run. Incoming
 * edited items are either appended or copied into the item with the same PsnId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.ViewModel.Menu;
using EvraTo.Contracts.Custom.GrossPayroll;

namespace EvraTo.Framework.GrossPayroll.ViewModel.Start
{
    public class PayscaleItemViewModel : BaseNavigationViewModel
    {
        #region Fields
        /// <summary>
        /// Stays null until the first load finishes, so anything reading it must allow for null.
        /// </summary>
        private SpecialisedObservableCollection<PayscaleItemContractViewModel> _payScaleItemList;
        private PayscaleItemViewModel _payScalebject;
        private SpecialisedObservableCollection<Lookup> _typeList;
        private string _name;
        private string _code;

        private string _typeSelection;
        private List<MenuItem> _contextMenu;
        private RelayCommand _addCommand;
        private RelayCommand _editCommand;
        private RelayCommand _refreshCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearCommand;

        #endregion

        #region Property Declaration

        public SpecialisedObservableCollection<PayscaleItemContractViewModel> PayScaleItemList
        {
            get { return _payScaleItemList; }
            set { Set(() => PayScaleItemList, ref _payScaleItemList, value); }
        }

        public PayscaleItemViewModel PayscaleObject
        {
            get { return _payScalebject; }
            set { Set(() => PayscaleObject, ref _payScalebject, value); }
        }

        public SpecialisedObservableCollection<Lookup> TypeList
        {
            get { return _typeList; }
            set { Set(() => TypeList, ref _typeList, value); }
        }

        public string Name
        {
            get { return _name; }
            set { Set(() => Name, ref _name, value); }
        }

        public string Code
        {
            get { return _code; }
            set { Set(() => Code, ref _code, value); }
        }

        public string TypeSelection
        {
            get => _typeSelection;
            set
            {
                Set(() => TypeSelection, ref _typeSelection, value);
            }
        }


        public List<MenuItem> ContextMenu
        {
            get { return _contextMenu; }
        }

        #endregion

        #region Command declaration

        /// <summary>
        /// Each command is built on first access and cached in its field; Cleanup nulls the fields
        /// so later access builds new ones.
        /// </summary>
        public RelayCommand AddCommand
        {
            get
            {
                return _addCommand ?? (_addCommand = new RelayCommand(AddPayScaleItemRecord));
            }
        }

        public RelayCommand EditCommand
        {
            get
            {
                // Edit is only enabled while a grid row is selected, and RaiseCommandChanges makes
                // the view query CanEditPayscaleItemRecord again.
                return _editCommand ?? (_editCommand = new RelayCommand(EditPayScaleItemRecord, CanEditPayscaleItemRecord));
            }
        }

        public RelayCommand RefreshCommand
        {
            get
            {
                return _refreshCommand ?? (_refreshCommand = new RelayCommand(RefreshData));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand ?? (_searchCommand = new RelayCommand(SearchFromGrid));
            }
        }

        public RelayCommand ClearCommand
        {
            get
            {
                return _clearCommand ?? (_clearCommand = new RelayCommand(ClearMethod));
            }
        }

        #endregion

        #region Constructor       
        /// <summary>
        /// Lists are set up before the messenger subscription, so any edited item that arrives
        /// already has a type list to work with.
        /// </summary>
        public PayscaleItemViewModel()
            : base("Payscale Items", "", new ResourceIcon("PayScaleItemGeometry"))
        {
            InitialiseAllList();

            // Only messages sent with this token reach AfterEdit, and Cleanup removes the same
            // registration.
            Messenger.Default.Register<PayscaleItemContractViewModel>(this, "RefreshPayscaleItemToken", AfterEdit);
            InitialiseContextMenu();
            
        }

        private void InitialiseContextMenu()
        {
            _contextMenu = new List<MenuItem>();
            // Reading EditCommand here creates the command, so the null check in
            // RaiseCommandChanges passes from then on.
            _contextMenu.AddRange(new List<MenuItem>
                {
                    new MenuItem
                    {
                        Label = "Edit",
                        Command = EditCommand,
                        Icon = new ResourceIcon("EditGeometry"),
                        EllipseSize = 16
                    }

                });
        }
        #endregion

        #region Private method
        private void InitialiseAllList()
        {
            InitialiseTypeList();
            // The returned task is not awaited, so the constructor returns before PayScaleItemList
            // is assigned.
            Task initialisePayScaleItemList = InitialisePayScaleItemList();
        }
        private async Task InitialisePayScaleItemList()
        {
            AddIsBusy();
            // Only OperationCanceledException is caught below; any other exception from the
            // service call leaves the method before the grid collection is rebuilt.
            CancellationToken token = CreateCurrentCancelationToken();

            PayScaleItemRequest request = new PayScaleItemRequest()
            {
                PsnType = new List<int?> { 1 },
                Code = "leave"
            };

            try
            {
                List<PayScaleItemResponse> response = await VMService.DataService.GrossPayrollServiceCoreAPI.GetPayScaleItemsBySearch(request, token);


            }

            catch (OperationCanceledException)
            {
            }

            finally
            {
                // Runs on success, cancellation or failure, so every AddIsBusy is matched by one
                // RemoveIsBusy.
                RemoveIsBusy();
            }
            // Each load assigns a new collection, so the previous selection is lost and Set raises
            // a change notification for the grid binding.
            PayScaleItemList = new SpecialisedObservableCollection<PayscaleItemContractViewModel>();
            PayScaleItemList.OnSelectedItemChanged += OnSelectedPayscaleItemChanged;

            // Built-in items use PsnId 1 to 6, which AfterEdit uses both to find an item and to
            // number a new one.
            PayScaleItemList.Add(new PayscaleItemContractViewModel()
            {
                CalculatedPay = true,
                Deduction = false,
                Code = "<BASIC>",
                Earning = true,
                Formulae = "(<BASIC>/<PERIOD>)*<OBDAYS>>",
                Name = "Basic Pay",
                PaySlipName = "Basic Pay",
                RateMultiplier = true,
                PsnId = 1
            });
            PayScaleItemList.Add(new PayscaleItemContractViewModel()
            {
                CalculatedPay = true,
                Deduction = true,
                Code = "<PROVIDENT>",
                Earning = false,
                Formulae = "(<PROVIDENT>/<PERIOD>)*<OBDAYS>",
                Name = "Provident Fund",
                PaySlipName = "Provident Fund",
                RateMultiplier = true,
                PsnId = 2
            });
            PayScaleItemList.Add(new PayscaleItemContractViewModel()
            {
                CalculatedPay = true,
                Deduction = false,
                Code = "<LEAVE>",
                Earning = true,
                Formulae = "(<LEAVE>/<PERIOD>)*<OBDAYS>",
                Name = "Leave Pay",
                PaySlipName = "Leave Pay",
                RateMultiplier = true,
                PsnId = 3
            });
            PayScaleItemList.Add(new PayscaleItemContractViewModel()
            {
                CalculatedPay = true,
                Deduction = false,
                Code = "<OBDays>",
                Earning = true,
                Formulae = "",
                Name = "OBDays",
                PaySlipName = "OBDays",
                RateMultiplier = false,
                PsnId = 4
            });
            PayScaleItemList.Add(new PayscaleItemContractViewModel()
            {
                CalculatedPay = false,
                Deduction = true,
                Code = "<slopchest>",
                Earning = false,
                Formulae = "",
                Name = "Slopchest",
                PaySlipName = "Slopchest",
                RateMultiplier = false,
                PsnId = 5
            });
            PayScaleItemList.Add(new PayscaleItemContractViewModel()
            {
                CalculatedPay = true,
                Deduction = false,
                Code = "<KPI Bonus>",
                Earning = true,
                Formulae = "",
                Name = "KPI Bonus",
                PaySlipName = "KPI Bonus",
                RateMultiplier = false,
                PsnId = 6
            });
        }

        /// <summary>
        /// The selected item is not used; the only effect is to refresh the Edit command's enabled
        /// state.
        /// </summary>
        private void OnSelectedPayscaleItemChanged(PayscaleItemContractViewModel selectedItem)
        {
            RaiseCommandChanges();
        }

        private void AddPayScaleItemRecord()
        {
        }

        private void EditPayScaleItemRecord()
        {
        }

        private bool CanEditPayscaleItemRecord()
        {
            // False before the first load assigns the list, and whenever no row is selected.
            return (PayScaleItemList != null && PayScaleItemList.SelectedItem != null);
        }

        /// <summary>
        /// Handles an edited item sent on "RefreshPayscaleItemToken". With no PsnId the item is
        /// treated as new and numbered from the list count, so with the six built-in items it gets
        /// 7 and is appended. Otherwise the first item with the same PsnId receives the incoming
        /// Code, OutPutCode, Name, PaySlipName, RateMultiplier and CalculatedPay. Earning,
        /// Deduction and Formulae stay as they were.
        /// </summary>
        private void AfterEdit(PayscaleItemContractViewModel param)
        {
            if (!param.PsnId.HasValue)
            {
                // Numbering comes from the count, not the highest PsnId, so it depends on the ids
                // still running from 1 with no gaps.
                param.PsnId = PayScaleItemList.Count() + 1;
                PayScaleItemList.Add(param);
            }
            else
            {
                PayscaleItemContractViewModel data = PayScaleItemList.FirstOrDefault(x => x.PsnId == param.PsnId);
                data.Code = param.Code;
                data.OutPutCode = param.OutPutCode;
                data.Name = param.Name;
                data.PaySlipName = param.PaySlipName;
                data.RateMultiplier = param.RateMultiplier;
                data.CalculatedPay = param.CalculatedPay;
            }
        }


        private void SearchFromGrid()
        {
        }

        /// <summary>
        /// Resets the three search fields. Each setter raises a change notification, so the bound
        /// inputs empty out.
        /// </summary>
        private void ClearMethod()
        {
            Code = null;
            TypeSelection = null;
            Name = null;
        }

        /// <summary>
        /// Reloads the grid from scratch without awaiting the task, just as construction does.
        /// </summary>
        private void RefreshData()
        {
            Task initialisePayScaleItemList = InitialisePayScaleItemList();
        }


        private void InitialiseTypeList()
        {
            // Identifiers are the strings "1" to "5", each paired with a description.
            TypeList = new SpecialisedObservableCollection<Lookup>
            {
                new Lookup
                {
                    Description="Earning",
                    Identifier="1"
                },
                 new Lookup
                {
                    Description="Contributions",
                    Identifier="2"
                },
                  new Lookup
                {
                    Description="Standard Earnings",
                    Identifier="3"
                },
                   new Lookup
                {
                    Description="Optional Earnings",
                    Identifier="4"
                },
                    new Lookup
                {
                    Description="Deductions",
                    Identifier="5"
                },

        
            };
        }
        #endregion

        #region Override
        protected override void Refresh(object parameter)
        {

        }

        /// <summary>
        /// Checking the field rather than the property avoids creating EditCommand just to raise
        /// its change event.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if (_editCommand != null)
            {
                EditCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// The subscription and selection handler are removed first. Then the lists and the nested
        /// PayscaleObject are cleaned up and released, and the cached commands are dropped before
        /// the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            Messenger.Default.Unregister<PayscaleItemContractViewModel>(this, "RefreshPayscaleItemToken", AfterEdit);
            if (PayScaleItemList != null)
            {
                // Detaches from the current collection instance, the one the last load attached
                // to.
                PayScaleItemList.OnSelectedItemChanged -= OnSelectedPayscaleItemChanged;

                PayScaleItemList.Cleanup();
                PayScaleItemList = null;
            }

            if (PayscaleObject != null)
            {
                PayscaleObject.Cleanup();
                PayscaleObject = null;
            }


            if (TypeList != null)
            {
                TypeList.Cleanup();
                TypeList = null;
            }                     

            _addCommand = null;
            _editCommand = null;
            _refreshCommand = null;
            _searchCommand = null;
            _clearCommand = null;

            base.Cleanup();
        }
        #endregion
    }
}
