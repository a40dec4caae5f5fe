/*
 * Loads Master-status invoices for one accounting company and, once the user picks one, builds a
 * fresh header wrapper plus line list from it for the parent screen. Refresh stores company,
 * chart, currency and credit-note settings from a dictionary, starts the search and creates a
 * hidden side panel. Each selection change notifies that panel and re-evaluates SelectCommand.
 * SelectMaster copies the master's loaded header and lines into new objects and refreshes a lines
 * collection. When that refresh finishes, OnRefreshComplete sends the wrapper to the parent
 * context and closes the dialog.
 */
#region References

using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common.Messaging;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Resource.Text;
using EvraTo.Contracts.Custom.Accounts;

using GalaSoft.MvvmLight.Messaging;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Contracts.DtoClasses.VessInvoiceHeaderTemporaryMainTypes;
using EvraTo.Framework.SalesInvoicing.ViewModel.Data;
using EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.CreateSalesInvoice;
using EvraTo.DataServices.Shared.Enumerations.Accounts;
#endregion

namespace EvraTo.Framework.SalesInvoicing.ViewModel.Start.VesselSalesInvoicing.SubViewModels
{
	/// <summary>
	/// Lists master invoices of the accounting company and builds a new invoice or credit note from
	/// the one chosen.
	/// </summary>
	public class CreateFromMasterVesselDialogViewModel : BaseNavigationViewModel
    {
        /// <summary>
        /// The six setting fields below are filled once in Refresh; they drive the master search
        /// and are passed to every wrapper and lines collection this dialog builds.
        /// </summary>
        private string _coyId;
        private string _chartHeaderId;
        private string _supplierCompanyName;
        private string _baseCurrency;
        private string _customerId;
        private string _customerAccountingCompanyId;
        private string _localCurrency;
        /// <summary>
        /// Nullable because the dictionary value may be null, but SelectMaster reads .Value, so it
        /// must hold true or false before Select runs or an InvalidOperationException is thrown.
        /// </summary>
        private bool? _isCreaditNote;
        /// <summary>
        /// Holds the wrapper built in SelectMaster until the lines refresh calls OnRefreshComplete,
        /// which sends it on.
        /// </summary>
        private VesselSalesInvoiceHeaderWrapperViewModel _selectedMasterInvoice;

		#region Properties & Observable Collections
		/// <summary>
		/// A null list doubles as the "not loaded yet" flag checked in Refresh; Cleanup sets it
		/// back to null.
		/// </summary>
		VesselInvoiceCollectionViewModel _masterInvoiceList;
        public VesselInvoiceCollectionViewModel MasterInvoiceList
        {
            get { return _masterInvoiceList; }
            set { Set(() => MasterInvoiceList, ref _masterInvoiceList, value); }
        }

        /// <summary>
        /// Created in Refresh; OnMasterInvoiceSelectionChanged and SelectMaster read its state, so
        /// it must exist before a selection is acted on.
        /// </summary>
        CreateFromMasterVesselSideDetailsViewModel _sideDetailView;
        public CreateFromMasterVesselSideDetailsViewModel SideDetailView
        {
            get { return _sideDetailView; }
            set { Set(() => SideDetailView, ref _sideDetailView, value); }
        }
        #endregion

        #region Commands

        GalaSoft.MvvmLight.Command.RelayCommand _selectCommand;

        public GalaSoft.MvvmLight.Command.RelayCommand SelectCommand
        {
            // Created on first access; CanSelectMaster is re-queried whenever RaiseCommandChanges
            // runs.
            get { return _selectCommand ?? (_selectCommand = new GalaSoft.MvvmLight.Command.RelayCommand(SelectMaster, CanSelectMaster)); }
        }

        #endregion

        public CreateFromMasterVesselDialogViewModel()
            : base("Create From Master", "Create From Master")
        {
        }

        /// <summary>
        /// Data is loaded only on the first call; later refreshes keep the existing list and side
        /// panel.
        /// </summary>
        protected override void Refresh(object parameter)
        {
            // Any parameter other than a Dictionary<string, object> gives null here, and the
            // dialog then loads nothing.
            var content = parameter as Dictionary<string, object>;

            // check need to get new data or not
            if (content != null && (MasterInvoiceList == null))
            {
                // Each key must exist or the indexer throws KeyNotFoundException; a non-string
                // value throws InvalidCastException on the cast.
                _coyId = (string)content["AccountingCompanyId"];
                _chartHeaderId = (string)content["ChartHeaderId"];
                _supplierCompanyName = (string)content["AccountingCompanyName"];
                _baseCurrency = (string)content["BaseCurrency"];
                _localCurrency = (string)content["LocalCurrency"];
                _isCreaditNote = (bool?)content["IsCreditNote"];

                // Must follow the field assignments because the search request reads _coyId.
                GetMasterInvoice();
                // Side panel starts hidden and appears once a master is selected.
                SideDetailView = new CreateFromMasterVesselSideDetailsViewModel(NavigationContext, false, content);
            }
        }

        private void GetMasterInvoice()
        {
            // The callback makes every selection change in the list run
            // OnMasterInvoiceSelectionChanged.
            MasterInvoiceList = new VesselInvoiceCollectionViewModel(NavigationContext, OnMasterInvoiceSelectionChanged);
            // Only invoices with Master status for this company are searched.
            MasterInvoiceList.SearchRequest = new SalesInvoiceRequest
            {
                AccountingCompanyId = _coyId,
                Status = SalesInvoiceStatus.Master,
                FetchNotes = true
            };
            // Runs the search built above and fills the list.
            MasterInvoiceList.Refresh();
        }

        private void OnMasterInvoiceSelectionChanged()
        {
            if ((MasterInvoiceList != null))
            {
                if ((MasterInvoiceList.SelectedItem != null))
                {
                    // The side panel picks up this selection through a message scoped to this
                    // navigation context.
                    Messenger.Default.Send(new SelectionMessage<SalesInvoiceSearchDetailViewModel>(MasterInvoiceList.SelectedItem, NavigationContext.ID));

                    // Enabling and showing the panel are separate flags; both are set so the
                    // loaded master is visible and usable.
                    SideDetailView.IsEnabled = true;
                    SideDetailView.IsVisible = true;
                }
            }
            // Runs even when the selection is cleared, so the Select button turns off when nothing
            // is chosen.
            RaiseCommandChanges();
        }

        /// <summary>
        /// Extends the base refresh so SelectCommand's enabled state follows the current selection
        /// and busy flag.
        /// </summary>
        public override void RaiseCommandChanges()
        {
            if ((SelectCommand != null))
            {
                SelectCommand.RaiseCanExecuteChanged();
            }
            base.RaiseCommandChanges();
        }

        /// <summary>
        /// Also false while busy, so a second selection cannot start during loading.
        /// </summary>
        private bool CanSelectMaster()
        {
            return (MasterInvoiceList != null && MasterInvoiceList.SelectedItem != null) && !IsBusy;
        }

        /// <summary>
        /// Does nothing until the side panel has loaded the master's lines.
        /// </summary>
        private void SelectMaster()
        {
            // MasterInvoiceDetails stays null until the side panel's async load finishes, so
            // clicking Select before then has no effect.
            if ((SideDetailView != null && SideDetailView.MasterInvoiceDetails != null && SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries != null))
            {
                if ((MasterInvoiceList != null && MasterInvoiceList.SelectedItem != null))
                {
                    // Counts the master lines in step with the foreach; it serves as both the
                    // lookup position and the new line number.
                    int index = 0;

                    // New header copies only chosen fields from the master; ids, numbers and dates
                    // are not copied.
                    _selectedMasterInvoice = new VesselSalesInvoiceHeaderWrapperViewModel(new VesselSalesInvoiceHeaderWrapperParameters
                    {
                        Context = NavigationContext,
                        Entity = new VessInvoiceHeaderTemporaryMain
                        {
                            Attribute = SideDetailView.MasterInvoiceDetails.Entity.Attribute,
                        },
                        BaseCurrency = _baseCurrency,
                        ChartHeaderId = _chartHeaderId,
                        SupplierCoyId = _coyId,
                        SupplierCompanyName = _supplierCompanyName,
                        IsCreditNote = _isCreaditNote.Value,
                        LocalCurrency = _localCurrency,
                    })
                    {
                        // The company name is passed in the parameters and also set on the wrapper
                        // property itself.
                        SupplierCompanyName = _supplierCompanyName,
                        NoteDescription = SideDetailView.MasterInvoiceDetails.Entity.NoteDescription,
                        CurrencyId = SideDetailView.MasterInvoiceDetails.Entity.CurrencyId,
                        DepartmentId = SideDetailView.MasterInvoiceDetails.Entity.DepartmentId,
                        PortId = SideDetailView.MasterInvoiceDetails.Entity.PortId,
                        CountryId = SideDetailView.MasterInvoiceDetails.Entity.CountryId,
                        BankDetailId = SideDetailView.MasterInvoiceDetails.Entity.BankDetailId,
                        InvoiceCustomerRefNumber = SideDetailView.MasterInvoiceDetails.Entity.InvoiceCustomerRefNumber,
                        InvoiceAddressPreamble = SideDetailView.MasterInvoiceDetails.Entity.InvoiceAddressPreamble,
                    };
                    // Lines are copied into new objects so edits to the new invoice do not change
                    // the master.
                    _selectedMasterInvoice.Entity.VessInvoiceDetailTemporaries = new List<VessInvoiceDetailTemporary>();
                    // Each master line gives one new line with the same amounts, tax, discount,
                    // currency and account fields; for example, a master with two lines yields two
                    // lines numbered 0 and 1.
                    foreach (var lineItem in SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries)
                    {
                        VessInvoiceDetailTemporary vessInvoiceDetailTemp = new VessInvoiceDetailTemporary();
                        vessInvoiceDetailTemp.AccountId = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].AccountId;
                        vessInvoiceDetailTemp.LineItemTotal = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemTotal;
                        vessInvoiceDetailTemp.CurrencyId = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].CurrencyId;
                        vessInvoiceDetailTemp.LineItemDesc = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemDesc;
                        vessInvoiceDetailTemp.LineItemQty = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemQty;
                        vessInvoiceDetailTemp.LineItemRate = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemRate;
                        vessInvoiceDetailTemp.LineItemUom = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemUom;
                        vessInvoiceDetailTemp.MultipliedBy = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].MultipliedBy;
                        vessInvoiceDetailTemp.DiscountAmount = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].DiscountAmount;
                        vessInvoiceDetailTemp.TaxAmount = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].TaxAmount;
                        vessInvoiceDetailTemp.DiscountPercentage = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].DiscountPercentage;
                        vessInvoiceDetailTemp.TaxCode = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].TaxCode;
                        vessInvoiceDetailTemp.LineItemHcur = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemHcur;
                        vessInvoiceDetailTemp.LineItemLocal = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemLocal;
                        vessInvoiceDetailTemp.LineItemEur = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemEur;
                        vessInvoiceDetailTemp.LineItemBase = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemBase;
                        vessInvoiceDetailTemp.LineItemUsd = SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].LineItemUsd;
                        vessInvoiceDetailTemp.Attribute =  SideDetailView.MasterInvoiceDetails.Entity.VessInvoiceDetailTemporaries[index].Attribute;
                        // Invline is renumbered from 0 in list order, e.g. three lines get 0, 1,
                        // 2; index also drives the lookup, so it must increase once per loop pass.
                        vessInvoiceDetailTemp.Invline = index++;
                        // Lines are added in master order, so list position matches Invline.
                        _selectedMasterInvoice.Entity.VessInvoiceDetailTemporaries.Add(vessInvoiceDetailTemp);
                    }
                    //load the lines of the selected master to the new SI
                    _selectedMasterInvoice.SalesInvoiceDetail = new VesselInvoiceLinesCollectionViewModel(new VesselInvoiceLinesCollectionParameters
                    {
                        Context = NavigationContext, 
                        VessInvoiceDetailList = _selectedMasterInvoice.Entity.VessInvoiceDetailTemporaries,
                        ChartHeaderId = _chartHeaderId,
                        BaseCurrency = _baseCurrency,
                        CoyId = _coyId,
                        LocalCurrency = _localCurrency,
                        OnRefreshAction = OnRefreshComplete
                    });
                    // The result is sent only after the lines refresh completes, via
                    // OnRefreshComplete.
                    _selectedMasterInvoice.SalesInvoiceDetail.Refresh();
                }
            }
        }

        /// <summary>
        /// Called by the lines collection as its OnRefreshAction once its refresh has run.
        /// </summary>
        private void OnRefreshComplete()
        {
            if ((_selectedMasterInvoice != null))
            {
                // Sent to the parent context, which receives the new invoice.
                Messenger.Default.Send(_selectedMasterInvoice, NavigationContext.ParentNavigationContext.ID);
            }
            // Closes the dialog even when no wrapper was built, so the parent then receives
            // nothing.
            CloseAfterSave();
        }

        /// <summary>
        /// Each child is cleaned up before its reference is dropped, so it can release its own
        /// resources first.
        /// </summary>
        public override void Cleanup()
        {
            if ((MasterInvoiceList != null))
            {
                MasterInvoiceList.Cleanup();
                // The list is emptied after its own Cleanup and then nulled, which also makes a
                // later Refresh load data again.
                MasterInvoiceList.Clear();
                MasterInvoiceList = null;
            }
            if ((SideDetailView != null))
            {
                SideDetailView.Cleanup();
                SideDetailView = null;
            }
            // Dropping the cached command lets a new one be created if SelectCommand is read
            // again.
            _selectCommand = null;

            base.Cleanup();
        }
    }
}
