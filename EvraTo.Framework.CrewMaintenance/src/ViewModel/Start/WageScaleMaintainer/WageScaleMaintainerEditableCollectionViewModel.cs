/*
 * Holds the editable grid of pay scale rows for one pay scale header or template, with value
 * columns built at run time from the item names the crewing service returns. A refresh or template
 * change clears columns and rows, fetches the details, builds one column per item name, then wraps
 * each row in a view model fed only with the values whose PswId matches its own. New rows come
 * from Create, either blank with a single Total value or, after the copy command, a clone of the
 * selected row. Each update forces deduction values negative and recomputes the Total from income
 * values. Removed rows that carry a PswId are cloned, marked cancelled and kept in
 * PayscaleForDelete.
 */
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using System.Collections.ObjectModel;
using EvraTo.Framework.Common.Module.Helper.Data.Interface.GridView;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.Framework.Common.Module.Helper.Data.GridView;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.ViewModelBase.Crew;
using Microsoft.Practices.Prism;
using EvraTo.Framework.Common.Module.Helper.Data.Interface;
using EvraTo.DataServices.Shared.Request;
using EvraTo.Framework.Common.Module.Helper.Data;
using EvraTo.Framework.Common.Module.ViewModelBase;

namespace EvraTo.Framework.CrewMaintenance.ViewModel.Start.WageScaleMaintainer
{
    public class WageScaleMaintainerEditableCollectionViewModel : BaseEditableCollection<PayScaleItemsDetailsViewModel>
    {
        /// <summary>
        /// Header and template ids that RefreshItems puts into its fetch request.
        /// </summary>
        private string _payscaleHeadetId;
        private string _templateId;
        private bool _isInAddMode;
        /// <summary>
        /// Callback from the owner, run by RaiseCommandChanges only while _isInAddMode is true.
        /// </summary>
        private Action _raiseCommandChange;
        /// <summary>
        /// Set by CopyScale and cleared by the next Create that finds columns, so it affects one
        /// insert only.
        /// </summary>
        private bool _isCopyMode;

        #region Properties

        /// <summary>
        /// Grid control provider; CopyScale starts an insert through it when a control instance
        /// exists.
        /// </summary>
        private IControlInstanceProvider _paySceleDetailsGridView;
        public IControlInstanceProvider PaySceleDetailsGridView
        {
            get { return _paySceleDetailsGridView; }
            set { Set(() => PaySceleDetailsGridView, ref _paySceleDetailsGridView, value); }
        }

        /// <summary>
        /// Filled by GenerateDynamicColumns; row view models initialise their cells against this
        /// list, so it must be filled before rows are created.
        /// </summary>
        private ObservableCollection<IDataColumn<Lookup>> _dynamicColumnList;
        public ObservableCollection<IDataColumn<Lookup>> DynamicColumnList
        {
            get { return _dynamicColumnList; }
            set { base.Set(() => DynamicColumnList, ref _dynamicColumnList, value); }
        }

        /// <summary>
        /// Cancelled clones of removed rows that had a PswId.
        /// </summary>
        private List<PayScaleItemsDetails> _payscaleForDelete;
        public List<PayScaleItemsDetails> PayscaleForDelete
        {
            get { return _payscaleForDelete; }
            set { base.Set(() => PayscaleForDelete, ref _payscaleForDelete, value); }
        }

      
        /// <summary>
        /// Invoked after every fetch that actually ran, whether it returned data, returned null or
        /// was cancelled.
        /// </summary>
        private Action _onRefreshComplete;
        public Action OnRefreshComplete
        {
            get { return _onRefreshComplete; }
            set { Set(() => OnRefreshComplete, ref _onRefreshComplete, value); }
        }

        #endregion Properties

        #region Command

        private RelayCommand _copyScaleCommand;
        public RelayCommand CopyScaleCommand => _copyScaleCommand ?? (_copyScaleCommand = new RelayCommand(this.CopyScale, this.CanCopyScale));

        #endregion

        #region Constructor
        public WageScaleMaintainerEditableCollectionViewModel(INavigationContext navigationContext, string payScaleHeaderId, string templateId, bool isInAddMode, Action raiseCommandChange)
            : base(navigationContext)
        {

            PaySceleDetailsGridView = ControlInstanceProvider.GetNewProvider();
            PayscaleForDelete = new List<PayScaleItemsDetails>();
            _payscaleHeadetId = payScaleHeaderId;
            _templateId = templateId;
            _isInAddMode = isInAddMode;
            _raiseCommandChange = raiseCommandChange;

            // Any change in the dirty state re-evaluates command availability, including the
            // owner's callback.
            NavigationContext.IsDirtyChanged += (sender, args) => RaiseCommandChanges();
           
        }
        #endregion Constructor

        #region Command Methods

        private bool CanCopyScale()
        {
            // Copy is enabled only when exactly one row is selected.
            return SelectedItems != null && SelectedItems.Count() == 1;
        }

        private void CopyScale()
        {
            // The flag makes the next Create call return a clone of the selected row instead of a
            // blank one.
            _isCopyMode = true;
            if (PaySceleDetailsGridView != null && PaySceleDetailsGridView.Instance != null)
            {
                PaySceleDetailsGridView.AsGridView().BeginInsert();
            }
        }

        #endregion Command Methods

        #region Methods


        private async Task FetchPayScaleHeaderItemsDetailsAsync(PayScaleHeaderItemsRequest request, System.Threading.CancellationToken token)
        {
            // Runs only when TemplateId or PayScaleHeaderId has text; with both blank nothing is
            // cleared or fetched and OnRefreshComplete is not called.
            if (!(string.IsNullOrWhiteSpace(request.TemplateId) && string.IsNullOrWhiteSpace(request.PayScaleHeaderId)))
            {
                // Old columns and rows are dropped first so the new fetch does not add to them.
                if (DynamicColumnList != null && DynamicColumnList.Any())
                {
                    DynamicColumnList.Clear();
                }

                if (Items != null && Items.Any())
                {
                    this.Reset();
                }

                PayScaleHeaderItemsResponse result = null;
                AddIsBusy();
                try
                {
                    result = await VMService.DataService.SSCrewingAPI.GetPayScaleHeaderItemsDetails(request, token);

                    if (result != null)
                    {
                        // Columns are generated before the rows because each row view model
                        // initialises its cells from DynamicColumnList.
                        await this.GenerateDynamicColumns(result.PayScaleItemNames);
                        this.InitPaySceleDetails(result.PayScaleItemsDetails, result.EarningsAndContribution);                        
                    }
                }
                catch (System.OperationCanceledException)
                {

                }
                finally
                {
                    // The busy marker is removed in every case, including cancellation, which is
                    // swallowed without rethrowing.
                    RemoveIsBusy();
                }

                if (OnRefreshComplete != null)
                {
                    OnRefreshComplete();
                }

            }
        }

        private async Task GenerateDynamicColumns(List<Lookup> dynamicList)
        {
            if (DynamicColumnList == null)
            {
                DynamicColumnList = new ObservableCollection<IDataColumn<Lookup>>();
            }

            if (dynamicList != null && dynamicList.Any())
            {
                DynamicColumnList.AddRange(dynamicList.Select(item => GetColumnObj(item)).ToList());
            }

            // The method always waits 100 ms after adding columns, even when the name list was
            // null or empty.
            await Task.Delay(100);
        }

        public async Task GetPayScaleItemsNames(string payscaleTemplateId)
        {
            // Every current row goes through RemoveSelectedItems, so saved rows are queued as
            // cancelled before the new template's columns and rows load.
            this.RemoveSelectedItems(this.Items.ToList());
            // Only TemplateId is set, so the fetch loads the template without a header id.
            PayScaleHeaderItemsRequest request = new PayScaleHeaderItemsRequest() { TemplateId = payscaleTemplateId };
            await this.FetchPayScaleHeaderItemsDetailsAsync(request, GetCurrentCancellationToken());
        }

        

        private IDataColumn<Lookup> GetColumnObj(Lookup item)
        {
            // Drops the first and last character of LongDescription in place on the Lookup, for
            // example "[Basic]" becomes "Basic"; the description must be at least two characters
            // long.
            item.LongDescription = item.LongDescription.Substring(1, item.LongDescription.Length - 2);
            
            IDataColumn<Lookup> cellColumn = null;

            // The "TL" item gets a read-only text column; every other item gets an editable
            // numeric column with two decimals, a minimum of -99999.99 and a step of 0.01.
            if (item.ShortCode =="TL")
            {
                cellColumn = new DataColumnViewModel<Lookup>(NavigationContext) { IsReadOnly = true };
            }
            else
            {
                cellColumn = new NumericDataColumnViewModel<Lookup>(NavigationContext) { IsReadOnly = false, NumberDecimalDigits = 2, Minimum = -99999.99, SmallChange = 0.01 };
            }

            if (cellColumn != null)
            {
                cellColumn.Entity = item;
                // Every column binds to the cell's Value and shows "0.00" when the value is
                // missing or null.
                cellColumn.DataMemberBindingPropertyPath = "Value";
                cellColumn.Header = cellColumn.Entity;
                cellColumn.DataMemberBindingStringFormat = "{0:N2}";
                cellColumn.DataMemberBindingFallbackValue = "0.00";
                cellColumn.DataMemberBindingTargetNullValue = "0.00";
                cellColumn.TextAlignment = TextAlignment.Right;
                cellColumn.HeaderTemplateStaticResourceKey = "PayScaleItemColumnHeaderTemplate";
            }
            
            // The "TL" column also gets the total cell style.
            if (item.ShortCode == "TL")
            {
                cellColumn.CellStyleStaticResourceKey = "PayScaleItemColumnTotalCellStyle";
            }
            return cellColumn;
        }


        private void InitPaySceleDetails(List<PayScaleItemsDetails> payScaleItemsDetails, List<WageElementsAndContributions> payscaleValues)
        {
            // A null or empty details list adds no rows; a null value list is treated as empty, so
            // rows are still created without values.
            if (payScaleItemsDetails == null || !payScaleItemsDetails.Any()) return;
            if (payscaleValues == null)
            {
                payscaleValues = new List<WageElementsAndContributions>();
            }

            // Each row receives only the values whose PswId equals the row's PswId.
            this.AddRange(payScaleItemsDetails.Select(p => CreateVM(p, payscaleValues.Where(v => v.PswId == p.PswId).ToList())).ToList());
        }

        private PayScaleItemsDetailsViewModel CreateVM(PayScaleItemsDetails item, List<WageElementsAndContributions> payscaleValues)
        {
            var vm = new PayScaleItemsDetailsViewModel(item, NavigationContext, true);
            vm.InitRowCellValues(DynamicColumnList, payscaleValues);
            return vm;
        }

        public bool CanSave()
        {
            return NavigationContext != null && NavigationContext.IsDirty;
        }

        private bool ValidateWageScaleDetails(PayScaleItemsDetailsViewModel item)
        {
            // Another row, not the item itself, with the same SeniorityRankId and SeniorityYear
            // fails validation with an alert.
            bool isTemplateExist = this.Items.Any(x => x.SeniorityRankId == item.SeniorityRankId && x.SeniorityYear == item.SeniorityYear && x != item);
            if (isTemplateExist)
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Payscale with same rank and year is already present.");
                return false;
            }
            if (item != null && item.Payscales != null && item.Payscales.Any())
            {
                // Sums every value except Total; a sum of zero is rejected, so values of 100 and
                // -100 are refused just like an all-blank row.
                var sumOfColumnValues = item.Payscales.Where(x=>x.PsnId!= "Total").Sum(x => x.Value);
                if (sumOfColumnValues == 0)
                {
                    VMService.DialogService.AlertOnUI(MessageType.Information, "Values cannot be blank in selected payscale.");
                    return false;
                }
            }
            return true;
        }

        // Remove items and take backup
        public void RemoveSelectedItems(List<PayScaleItemsDetailsViewModel> payscaleItems)
        {
            if (payscaleItems != null && payscaleItems.Any())
            {

                // Only rows with a PswId are backed up; rows without one are removed without a
                // trace.
                foreach (var item in payscaleItems.Where(x => !string.IsNullOrWhiteSpace(x.PswId)))
                {
                    if (this.Items.Any(x => x.PswId == item.PswId))
                    {
                        // The clone is taken from the row in Items with that PswId, not from the
                        // passed object.
                        var cloned = this.Items.FirstOrDefault(x => x.PswId == item.PswId).Entity.GetClone();
                        cloned.IsCancelled = true;
                        PayscaleForDelete.Add(cloned);
                    }
                    
                }
                this.RemoveRange(payscaleItems);
            }
            // Command state is re-raised even when the list is null or empty.
            RaiseCommandChanges();
        }

        #endregion Methods

        #region Override Methods

        protected override void Cancel(PayScaleItemsDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // Only a row not in the collection, such as an abandoned insert, marks the collection
            // dirty and is cleaned up; cancelling an edit of an existing row does nothing here.
            if (item != null && !Contains(item))
            {
                AddIsDirty();
                item.Cleanup();
            }
        }

        public async override Task RefreshItems(System.Threading.CancellationToken token)
        {
            await this.FetchPayScaleHeaderItemsDetailsAsync(new PayScaleHeaderItemsRequest() { PayScaleHeaderId = _payscaleHeadetId, TemplateId = _templateId }
            , token);
        }

        public override object Create()
        {
            // With no columns the user is alerted and null is returned; the copy flag then stays
            // set for the next Create.
            if (DynamicColumnList != null && DynamicColumnList.Any())
            {
                if (_isCopyMode)
                {
                    _isCopyMode = false;
                    return CloneSelectedItem();
                }
                else
                {
                    var createItem = new PayScaleItemsDetails();
                    // A new row starts with a single Total value.
                    var payscale = new List<WageElementsAndContributions>() { new WageElementsAndContributions() { PsnId = "Total" } };
                    
                    return CreateVM(createItem, payscale);
                }
            }
            else
            {
                VMService.DialogService.AlertOnUI(MessageType.Information, "Please select template from the header.");
            }
            return null;
        }

        private PayScaleItemsDetailsViewModel CloneSelectedItem()
        {
            // Falls back to an empty entity when nothing is selected.
            PayScaleItemsDetails PayScaleItemdOwnerShip = (SelectedItem != null) ? SelectedItem.Entity : new PayScaleItemsDetails();
            PayScaleItemsDetails cloned = PayScaleItemdOwnerShip.GetClone();
            // Year and id are cleared so the copy carries neither from the source row.
            cloned.SeniorityYear = null;
            cloned.PswId = null;
            List<WageElementsAndContributions> payscales;
            if (SelectedItem != null && SelectedItem.Payscales != null)
            {
                // Each value entity is cloned, null values are dropped, and the clones lose their
                // PswId so they belong to the new row.
                payscales = SelectedItem.Payscales.Select(p => p == null || p.Entity == null ? null : p.Entity.GetClone()).Where(clonedValue => clonedValue != null).ToList();
                payscales.ForEach(x => x.PswId = null);
            }
            else
            {
                // Without a selection the copy starts like a blank row, with one Total value.
                payscales = new List<WageElementsAndContributions>() { new WageElementsAndContributions() { PsnId = "Total" } };
            }
            return CreateVM(cloned, payscales);
        }

        protected override bool ValidateItem(PayScaleItemsDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // The row's own validation runs first; the duplicate and blank checks run only if it
            // passes.
            return item.Validate() && ValidateWageScaleDetails(item);
        }


        protected override void UpdateItem(PayScaleItemsDetailsViewModel item)
        {
            AddIsDirty();
            // The recalculation applies to the first row in Items with the same rank and year,
            // which may be a different row from the edited one; the edited item is used only when
            // none matches.
            var scaleTypeCheck = this.Items.FirstOrDefault(x => (x.SeniorityRankId == item.SeniorityRankId) && x.SeniorityYear == item.SeniorityYear);
            var row = scaleTypeCheck != null ? scaleTypeCheck : item;
            row.AddIsDirty();
            if (row != null && row.Payscales != null)
            {                
                // Non-zero values whose type ends in "DE" are made negative, so 50 becomes -50 and
                // -50 stays as it is.
                var mappings = row.Payscales.Where(x =>x.Entity.PayscaleType.EndsWith("DE") && x.Value !=0).ToList();
                foreach(var mapping in mappings)
                {
                    if(mapping.Value > 0)
                    {
                        mapping.Value = -mapping.Value;
                    }
                }
                // Total is the sum of the non-Total values whose type starts with "IN"; with IN
                // values 1000 and 200 and a DE value of -50, every Total entry becomes 1200.
                var totalValue = row.Payscales.Where(x => x.PsnId != "Total" && x.Entity.PayscaleType.StartsWith("IN")).Sum(x => x.Value);
                foreach (var totalFieldValue in row.Payscales.Where(x => x.PsnId == "Total"))
                {
                    totalFieldValue.Value = totalValue;
                }
            }
        }

        protected override bool CanDelete()
        {
            // Delete needs a selection and is blocked while a row is in edit mode.
            return !IsInEditMode && SelectedItems != null && SelectedItems.Any();
        }

        protected override void ExecuteDelete()
        {
            this.RemoveSelectedItems(SelectedItems.ToList());
            // Deletion always marks the collection dirty, after the removed rows are backed up.
            AddIsDirty();
        }


        protected override void RaiseCommandChanges()
        {

            // The owner's callback runs only in add mode, before the copy command and the base
            // commands are refreshed.
            if (_isInAddMode && _raiseCommandChange != null)
            {
                _raiseCommandChange();
            }

            if (CopyScaleCommand != null )
            {
                CopyScaleCommand.RaiseCanExecuteChanged();
            }

            base.RaiseCommandChanges();
        }

        #endregion Override Methods

        #region Cleanup

        /// <summary>
        /// Empties and releases the columns, the delete list and the grid provider, and drops the
        /// callbacks and command, before the base cleanup runs.
        /// </summary>
        public override void Cleanup()
        {
            if (_dynamicColumnList != null)
            {
                _dynamicColumnList.Clear();
                _dynamicColumnList = null;
            }
            if(_payscaleForDelete!=null)
            {
                _payscaleForDelete.Clear();
                _payscaleForDelete = null;
            }

            if (_raiseCommandChange != null)
            {
                _raiseCommandChange = null;
            }
            if (PaySceleDetailsGridView != null)
            {
                PaySceleDetailsGridView.Cleanup();
                PaySceleDetailsGridView = null;
            }
        
            _copyScaleCommand = null;
            _onRefreshComplete = null;

            base.Cleanup();
        }        

        #endregion Cleanup
    }

   
}
