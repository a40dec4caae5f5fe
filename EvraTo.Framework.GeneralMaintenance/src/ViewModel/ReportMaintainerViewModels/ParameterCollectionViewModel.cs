/*
 * Maintains the editable list of report parameter view models for one report, including each
 * parameter's list of candidate parent parameters. RefreshItems loads the parameter details for
 * the report id and matches each one to a standard control and to fetch and filter
 * implementations. It wraps each detail in an item view model and gives that item every other
 * non-deleted parameter as a possible parent, then selects its current parent. Create and
 * CreateReportFileParameter give a new parameter a random 12-character temporary id, put a
 * placeholder with that id into every existing parent list, and remember the id in lastAddedItem.
 * OnCollectionChanged later removes that placeholder if no item with the id joined the collection.
 * Items call back into ItemNameChanged and ItemIsDeletedChanged so that parent entries follow
 * renames and deletions, and ParameterCount is recounted after each of these changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Contracts.Custom.Reporting;
using EvraTo.Framework.Common.Model.ReportMaintainer;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel.ReportMaintainerViewModels
{
    [Obsolete]
    public class ParameterCollectionViewModel : BaseEditableCollection<ReportParameterDetailsViewModel>
    {
        #region Private  Fields
        /// <summary>
        /// Passed unchanged into every item view model this class builds, so the items can signal
        /// command state changes to the owner.
        /// </summary>
        private Action RaiseCustomCommandChanges;
        /// <summary>
        /// Optional owner callback, invoked after a refresh, after a rename and after a deletion
        /// toggle.
        /// </summary>
        private Action RaiseParameterItemNameChange;
        /// <summary>
        /// Set by the owner and invoked once at the end of every RefreshItems, including when
        /// nothing was loaded.
        /// </summary>
        public Action ItemsLoaded;

        /// <summary>
        /// Temporary id of the most recently created parameter; OnCollectionChanged compares it
        /// with the collection to decide whether the placeholder parent entries stay.
        /// </summary>
        private string lastAddedItem;
        #region Status fields
        private bool _showDeletedParameters;
        private int _parameterCount;
        private string _baseType;
        private string _reportid;

        private List<EvraTo.Contracts.Custom.Reporting.ReportStandardControl> _controlNameList;
        private List<EvraTo.Contracts.Custom.Reporting.ReportFetchFilterImplementation> _fetchImplementationList;
        private List<EvraTo.Contracts.Custom.Reporting.ReportFetchFilterImplementation> _filterImplementationList;
        private List<EvraTo.Contracts.Custom.Reporting.ReportParameterTypeDetails> _parameterTypeList;

        #endregion
        #endregion
        #region Properties
        public bool ShowDeletedParameters
        {
            get
            {
                return _showDeletedParameters;
            }
            set
            {
                // The count depends on this flag, so it is recomputed after every change.
                Set(() => ShowDeletedParameters, ref _showDeletedParameters, value);
                UpdateParameterCount();
            }
        }
        public int ParameterCount
        {
            get
            {
                return _parameterCount;
            }
            set
            {
                Set(() => ParameterCount, ref _parameterCount, value);
            }
        }
        public string BaseType
        {
            get
            {
                return _baseType;
            }
            set
            {
                Set(() => BaseType, ref _baseType, value);
            }
        }
        #region Standard Collections
        public List<EvraTo.Contracts.Custom.Reporting.ReportStandardControl> ControlNameList
        {
            get
            {
                return _controlNameList;
            }
            set
            {
                Set(() => ControlNameList, ref _controlNameList, value);
            }
        }
        public List<EvraTo.Contracts.Custom.Reporting.ReportFetchFilterImplementation> FetchImplementationList
        {
            get
            {
                return _fetchImplementationList;
            }
            set
            {
                Set(() => FetchImplementationList, ref _fetchImplementationList, value);
            }
        }
        public List<EvraTo.Contracts.Custom.Reporting.ReportFetchFilterImplementation> FilterImplementationList
        {
            get
            {
                return _filterImplementationList;
            }
            set
            {
                Set(() => FilterImplementationList, ref _filterImplementationList, value);
            }
        }
        #endregion
        /// <summary>
        /// Set true at the end of RefreshItems, even when the report id is blank or the load was
        /// cancelled.
        /// </summary>
        public bool IsDataLoaded = false;
        #endregion
        #region Constructors and Destructors
        public ParameterCollectionViewModel(INavigationContext navigationContext, Action raiseCommandChanges, string reportId, List<EvraTo.Contracts.Custom.Reporting.ReportStandardControl> controlList, List<EvraTo.Contracts.Custom.Reporting.ReportFetchFilterImplementation> fetchList, List<EvraTo.Contracts.Custom.Reporting.ReportFetchFilterImplementation> filterList, List<EvraTo.Contracts.Custom.Reporting.ReportParameterTypeDetails> parameterTypeList = null, Action raiseParameterItemNameChange = null)
            : base(navigationContext)
        {
            RaiseParameterItemNameChange = raiseParameterItemNameChange;
            RaiseCustomCommandChanges = raiseCommandChanges;
            _reportid = reportId;
            ControlNameList = controlList;
            FetchImplementationList = fetchList;
            FilterImplementationList = filterList;
            // Kept as the caller's list reference and handed to each item; Cleanup clears it,
            // which empties the caller's list as well.
            _parameterTypeList = parameterTypeList;
        }
        #endregion
        #region Methods
        #region Ovrride Methods
        public async override Task RefreshItems(CancellationToken token)
        {
            var items = new SpecialisedObservableCollection<ReportParameterDetailsViewModel>();

            #region Set Type Property
            // A blank or whitespace report id skips the load entirely, but the steps after this
            // block still run.
            if (!string.IsNullOrWhiteSpace(_reportid))
            {

                AddIsBusy();
                List<ReportParameterDetails> details = new List<ReportParameterDetails>();
                try
                {
                    // If the token is cancelled, the exception is swallowed and details stays the
                    // empty list, so no items are added. Any other exception propagates after
                    // RemoveIsBusy has run, and the loaded flag and callbacks are then skipped.
                    details = await VMService.DataService.ReportMaintainerService.GetReportParameterDetailsByReportId(new GetReportParameterDetailsByReportIdRequest() { ReportId = _reportid }, token);
                }
                catch (OperationCanceledException) { }
                finally
                {
                    RemoveIsBusy();
                }

                if (details != null
                        && details.Any())
                {
                    foreach (var item in details)
                    {
                        ReportStandardControl selectedControl = null;
                        if (ControlNameList != null
                            && ControlNameList.Any())
                        {
                            // Takes the first control whose ControlTitle matches the stored
                            // control name, ignoring case under the current culture; it stays null
                            // when nothing matches.
                            selectedControl = ControlNameList.FirstOrDefault(x => x.ControlTitle.Equals(item.ControlName, StringComparison.CurrentCultureIgnoreCase));
                        }
                        ReportFetchFilterImplementation selectedFetchImplementation = null;
                        ReportFetchFilterImplementation selectedFilterImplementation = null;
                        // Fetch and filter implementations are looked up only for controls that
                        // require a fetch implementation; for all other controls both stay null.
                        if (selectedControl != null
                            && selectedControl.IsFetchImplementationRequired == true)
                        {
                            selectedFetchImplementation = FetchImplementationList.FirstOrDefault(x => x.Implementation.Equals(item.FetchImplementation, StringComparison.CurrentCultureIgnoreCase));
                            selectedFilterImplementation = FilterImplementationList.FirstOrDefault(x => x.Implementation.Equals(item.FilterImplementation, StringComparison.CurrentCultureIgnoreCase));
                        }
                        // This must run for every detail before the parent lists are built below,
                        // because those lists exclude an item's own entry by comparing
                        // TempParameterId.
                        item.TempParameterId = item.ParameterId;

                        // The last argument is null because loaded items get their parent lists
                        // from the loop below rather than through CreateParentList.
                        items.Add(new ReportParameterDetailsViewModel(item, RaiseCustomCommandChanges, NavigationContext, selectedControl, selectedFetchImplementation, selectedFilterImplementation, _parameterTypeList, ItemNameChanged, ItemIsDeletedChanged, null));

                        selectedControl = null;
                        selectedFetchImplementation = null;
                        selectedFilterImplementation = null;
                    }

                    foreach (var item in items)
                    {
                        item.ParentParameterList = new SpecialisedObservableCollection<ReportParameterDetails>();
                        // Each item's candidates are all other non-deleted details sorted by name;
                        // for example, with parameters A, B and a deleted C, item A gets only B.
                        item.ParentParameterList.AddRange(details.Where(x=>x.TempParameterId!=item.TempParameterId && !x.IsDeleted).OrderBy(x => x.ParameterName).ToList());
                    }

                    foreach (var item in items)
                    {
                        // This runs in its own pass after every parent list exists, and it picks
                        // the entry whose ParameterId equals the item's DependentOn value; the
                        // result is null when the parent is absent or deleted.
                        item.SelectedParentParameter = item.ParentParameterList.Where(x => x.ParameterId == item.DependentOn).FirstOrDefault();
                    }

                    AddRange(items);
                }
            }
            IsDataLoaded = true;
            if (ItemsLoaded != null)
            {
                ItemsLoaded();
            }
            UpdateParameterCount();
            if (RaiseParameterItemNameChange != null)
            {
                RaiseParameterItemNameChange();
            }

            #endregion
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnCollectionChanged(e);
            UpdateParameterCount();
            // When the latest temporary id is not on any item (for example, after a creation is
            // abandoned), the placeholder entry that Create added is removed from every parent
            // list.
            if (Items != null && Items.Any())
            {
                if (!Items.Where(x=>x.TempParameterId == lastAddedItem).Any())
                {
                    foreach (var item in Items)
                    {
                        if (item.ParentParameterList != null && item.ParentParameterList.Any())
                        {
                            var refe = item.ParentParameterList.Where(x => x.ParameterId == lastAddedItem).FirstOrDefault();
                            item.ParentParameterList.Remove(refe);
                        }
                    }
                }
            }
        }
        public override object Create()
        {
            // The same temporary id becomes the placeholder's ParameterId in the other items'
            // parent lists, which ItemNameChanged later matches to fill in the name.
            var tempId = RandomString(12);
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    if (item.ParentParameterList == null)
                    {
                        item.ParentParameterList = new SpecialisedObservableCollection<ReportParameterDetails>();
                    }
                    item.ParentParameterList.Add(new ReportParameterDetails { ParameterId = tempId });
                    item.ParentParameterList.OrderBy(x => x.ParameterName);
                }
            }
            lastAddedItem = tempId;
            // The new view model is returned without being added here. CreateParentList is passed
            // so that the new item can build its own parent list from the current items.
            object emp = new ReportParameterDetailsViewModel(new ReportParameterDetails { TempParameterId = tempId }, RaiseCustomCommandChanges, NavigationContext, null, null, null, _parameterTypeList, ItemNameChanged, ItemIsDeletedChanged, CreateParentList);
            return emp;
        }
        /// <summary>
        /// Works like Create, but it seeds the name and the stored-procedure flag from the file
        /// parameter, marks the item as matched from the file, and adds it to the collection
        /// itself.
        /// </summary>
        public void CreateReportFileParameter(EvraTo.Contracts.Custom.Reporting.ReportFileParameters param)
        {
            var tempId = RandomString(12);
            if (Items != null && Items.Any())
            {
                foreach (var item in Items)
                {
                    if (item.ParentParameterList == null)
                    {
                        item.ParentParameterList = new SpecialisedObservableCollection<ReportParameterDetails>();
                    }
                    item.ParentParameterList.Add(new ReportParameterDetails { ParameterId = tempId });
                    item.ParentParameterList.OrderBy(x => x.ParameterName);
                }
            }
            lastAddedItem = tempId;
            var parameterDetail = new ReportParameterDetailsViewModel(new ReportParameterDetails { TempParameterId = tempId, ParameterName = param.ParameterName, IsSPParameter = param.IsSPParameter }, RaiseCustomCommandChanges, NavigationContext, null, null, null, _parameterTypeList, ItemNameChanged, ItemIsDeletedChanged, CreateParentList);
            parameterDetail.IsParameterMatchedFromFile = true;
            Add(parameterDetail);
            return;
        }
        protected override void Cancel(ReportParameterDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            // FirstOrDefault on an empty dictionary yields a pair whose Value is null, so an empty
            // oldValues also leads to item.Cleanup before the base cancel runs.
            if (oldValues != null && oldValues.FirstOrDefault().Value == null)
                item.Cleanup();
            base.Cancel(item, oldValues);
        }
        protected override bool ValidateItem(ReportParameterDetailsViewModel item, IDictionary<string, object> oldValues)
        {
            return item != null && item.Validate();
        }
        #endregion
        /// <summary>
        /// Does nothing while Items is null. For example, with 5 items of which 2 are deleted, the
        /// count is 3 when deleted parameters are hidden and 5 when they are shown.
        /// </summary>
        private void UpdateParameterCount()
        {

            if (Items != null)
            {
                if (ShowDeletedParameters)
                    ParameterCount = Items.Count;
                else
                    ParameterCount = Items.Where(x => !x.IsDeleted).Count();
                RaisePropertyChanged(() => ParameterCount);
            }
        }

        static Random random = new Random();
        /// <summary>
        /// Each character is drawn independently from the 36 uppercase letters and digits using one
        /// shared static Random, so RandomString(3) might return something like Q7K.
        /// </summary>
        public static string RandomString(int length)
        {
            return new string(Enumerable.Repeat("ABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789",
                length).Select(s => s[random.Next(s.Length)]).ToArray());
        }

        //Parent parameter List Changes

        public void ItemNameChanged(ReportParameterDetailsViewModel parameter)
        {
            // Finds every parent entry whose ParameterId equals the renamed item's
            // TempParameterId, copies across the name and control name, and has the owning item
            // refresh its dependent field from that control name.
            foreach (var item in Items)
            {
                if (item.ParentParameterList != null && item.ParentParameterList.Any())
                {
                    foreach (var refe in item.ParentParameterList)
                    {
                        if (refe.ParameterId == parameter.TempParameterId)
                        {
                            refe.ParameterName = parameter.ParameterName;
                            refe.ControlName = parameter.ControlName;
                            item.FillDepedantParameterFieldValue(parameter.ControlName);
                        }
                    }
                }
            }
            if (RaiseParameterItemNameChange != null)
            {
                RaiseParameterItemNameChange();
            }
        }

        /// <summary>
        /// Rebuilds the item's candidates from the entities of the current items, excluding the
        /// item itself and any deleted items, sorted by parameter name.
        /// </summary>
        public void CreateParentList(ReportParameterDetailsViewModel item)
        {
            item.ParentParameterList = new SpecialisedObservableCollection<ReportParameterDetails>();
            item.ParentParameterList.AddRange(Items.Where(x=>x.TempParameterId != item.TempParameterId && !x.IsDeleted).Select(y => y.Entity).OrderBy(x => x.ParameterName));
        }

        public void ItemIsDeletedChanged(ReportParameterDetailsViewModel parameter)
        {
            foreach (var item in Items)
            {
                // The entry for the changed parameter is looked up only when the item has a
                // non-empty parent list; otherwise refe is null.
                var refe = item.ParentParameterList != null && item.ParentParameterList.Any() ? item.ParentParameterList.Where(x => x.ParameterId == parameter.TempParameterId).FirstOrDefault() : null;
                // When a parameter is deleted, its entry leaves every parent list, and any item
                // that had it as the selected parent loses that selection.
                if (parameter.IsDeleted && refe != null)
                {
                    item.ParentParameterList.Remove(refe);

                    if (item.SelectedParentParameter != null && item.SelectedParentParameter.ParameterId == refe.ParameterId)
                    {
                        item.SelectedParentParameter = null;
                    }
                }
                else if (!parameter.IsDeleted)
                {
                    // When a parameter is restored, its entity is added back to every other item's
                    // list; the item's own list is skipped because an item cannot be its own
                    // parent.
                    if (item.TempParameterId != parameter.TempParameterId)
                    {
                        item.ParentParameterList.Add(parameter.Entity);
                    }
                }

                item.ParentParameterList.OrderBy(x => x.ParameterName);
            }

            Items.OrderBy(x => x.ParameterTitle).ThenBy(x => x.IsDeleted);

            if (RaiseParameterItemNameChange != null)
            {
                RaiseParameterItemNameChange();
            }
            // Deleting or restoring a parameter changes the visible count when deleted parameters
            // are hidden.
            UpdateParameterCount();
        }

        /// <summary>
        /// Empties and drops the lookup lists and clears every callback before the base cleanup, so
        /// that no owner delegate is invoked after this point.
        /// </summary>
        public override void Cleanup()
        {
            if (_parameterTypeList != null)
            {
                _parameterTypeList.Clear();
                _parameterTypeList = null;
            }
            if (ControlNameList != null)
            {
                ControlNameList.Clear();
                ControlNameList = null;
            }
            if (FetchImplementationList != null)
            {
                FetchImplementationList.Clear();
                FetchImplementationList = null;
            }
            if (FilterImplementationList != null)
            {
                FilterImplementationList.Clear();
                FilterImplementationList = null;
            }
            if (RaiseParameterItemNameChange != null)
            {
                RaiseParameterItemNameChange = null;
            }
            RaiseParameterItemNameChange = null;
            ItemsLoaded = null;
            RaiseCustomCommandChanges = null;
            base.Cleanup();
        }
        #endregion
    }
}
