/*
 * Backs a dashboard view that searches purchasing interface file traffic (RFQs sent, quotes
 * received, freight sent and received) and shows the matches as a DataTable in SentFreight. Most
 * filter setters re-check SearchCommand's can-execute state when their value changes, so the
 * command's enablement follows Validate. SearchCommand calls Search, which starts the asynchronous
 * service query. When the query completes, ToDataTable converts the response list into the grid
 * data. The constructor resets the filters, turns the date filter on and runs a first search with
 * the current date as SDate.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using GalaSoft.MvvmLight.Command;
using GalaSoft.MvvmLight.Messaging;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using GalaSoft.MvvmLight.Ioc;
using System.ComponentModel;
using System.Threading;
using System.Windows;
using EvraTo.Framework.Common;
using EvraTo.Contracts.Custom.Purchasing;
using System.Reflection;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel 
{
    public class ALLModel : BaseNavigationViewModel, INotifyPropertyChanged
    {
        private bool _IncludeRFQSent;
        public bool IncludeRFQSent
        {
            get { return _IncludeRFQSent; }
            // Set returns true only when the value really changed, so the can-execute re-check
            // fires only on real changes; the other filter setters follow the same pattern.
            set { if (Set(() => IncludeRFQSent, ref _IncludeRFQSent, value))
                   {
                        SearchCommand.RaiseCanExecuteChanged();
                   }
                }
        }
        private bool _IncludeQuotesReceived;
        public bool IncludeQuotesReceived
        {
            get { return _IncludeQuotesReceived; }
            set { if (Set(() => IncludeQuotesReceived, ref _IncludeQuotesReceived, value))
                {
                        SearchCommand.RaiseCanExecuteChanged();
                }
                }
        }
        private bool _IncludeFreightSent;
        public bool IncludeFreightSent
        {
            get { return _IncludeFreightSent; }
            set { if (Set(() => IncludeFreightSent, ref _IncludeFreightSent, value))
                {
                        SearchCommand.RaiseCanExecuteChanged();
                }
                }
        }
        private bool _IncludeFreightReceived;
        public bool IncludeFreightReceived
        {
            get { return _IncludeFreightReceived; }
            set { if (Set(() => IncludeFreightReceived, ref _IncludeFreightReceived, value))
                {
                        SearchCommand.RaiseCanExecuteChanged();
                }
                }
        }
        private bool _IncludeDate;
        public bool IncludeDate
        {
            get { return _IncludeDate; }
            set
            {
                if (Set(() => IncludeDate, ref _IncludeDate, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        private string _FileNameFilter;
        public string FileNameFilter
        {
            get { return _FileNameFilter; }
            set { Set(() => FileNameFilter, ref _FileNameFilter, value); }
        }

        private string _ListBoxTypSelectedItem;
        public string ListBoxTypSelectedItem
        {
            get { return _ListBoxTypSelectedItem; }
            set
            {
                // Type copies the list-box choice only when the selection changes, which is why
                // ClearSearch also assigns Type directly.
                if (Set(() => ListBoxTypSelectedItem, ref _ListBoxTypSelectedItem, value))
                {
                    Type = ListBoxTypSelectedItem;
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        private List<string> _TypeItems;
        public List<string> TypeItems
        {
            get { return _TypeItems; }
            set { Set(() => TypeItems, ref _TypeItems, value); }
        }

        /// <summary>
        /// Replaced as a whole after each completed search; it keeps its previous table when the
        /// response is null or the request is cancelled.
        /// </summary>
        private DataTable _SentFreight;
        public DataTable SentFreight
        {
            get { return _SentFreight; }
            set
            {
                Set(() => SentFreight, ref _SentFreight, value);
            }
        }
        private string _Type;
        public string Type
        {
            get { return _Type; }
            set
            {
                Set(()=>Type, ref _Type, value);
            }
        }
        private DateTime _SDate;
        public DateTime SDate
        {
            get { return _SDate; }
            set
            {
                if(Set(() => SDate, ref _SDate, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

       private string _OrderNo;
        public string OrderNo
        {
            get { return _OrderNo; }
            set
            {
                if (Set(() => OrderNo, ref _OrderNo, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        private string _CoyID;
        public string CoyID
        {
            get { return _CoyID; }
            set
            {
                if(Set(()=>CoyID, ref _CoyID, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private string _RSPID;
        public string RSPID
        {
            get { return _RSPID; }
            set
            {
                if(Set(()=>RSPID, ref _RSPID, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        private string _FileName;
        public string FileName
        {
            get { return _FileName; }
            set
            {
                if(Set(()=>FileName, ref _FileName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        private bool _EMailSent;
        public bool EMailSent
        {
            get { return _EMailSent; }
            set
            {
                Set(()=>EMailSent, ref _EMailSent,value);
            }
        }




        public ALLModel()
            : base("Purchasing Interfaces Monitor Dashboard", "Purchasing Interfaces Monitor Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            IncludeRFQSent = true;
            IncludeQuotesReceived = true;
            IncludeFreightSent = true;
            IncludeFreightReceived = true;

            TypeItems = new List<string>();
            TypeItems.Clear();
            TypeItems.Add("Any Type");
            TypeItems.Add("PO");
            TypeItems.Add("FO");

            ListBoxTypSelectedItem = "Any Type";

            // ClearSearch leaves IncludeDate false, so it is switched back on afterwards; Search
            // is called directly rather than through SearchCommand, so CanSearch is not consulted
            // for this first load.
            ClearSearch();
            IncludeDate = true;

            Search();
        }

        private bool CanSearch()
        {
            return Validate();
        }

        /// <summary>
        /// Needs at least one filter: a non-blank order number, file name or RSP ID, or the date
        /// filter turned on; base.Validate() must also pass. For example, with all text fields ""
        /// or whitespace and IncludeDate false, fieldvalid stays false and the search button is
        /// disabled.
        /// </summary>
        public override bool Validate()
        {
            bool fieldvalid = false;

            if(OrderNo != null)
                if(OrderNo.Trim() != "") fieldvalid = true;
            if (FileName != null)
                if (FileName.Trim() != "") fieldvalid = true;
            if (RSPID != null)
                if (RSPID.Trim() != "") fieldvalid = true;
            
            if(CoyID != null && OrderNo != null)
                if (CoyID.Trim() != "" && OrderNo.Trim() != "") fieldvalid = true;

            if(IncludeDate && SDate != null ) fieldvalid = true;

            return base.Validate() && fieldvalid;
        }

        private void Search()
        {
            // The returned task is not awaited, so Search returns at once and SentFreight changes
            // later, when the query finishes.
            GetALLParams(SDate, Type, FileName, RSPID, CoyID, OrderNo);
        }

        async Task GetALLParams(DateTime date, string webtype, string filename, string rsp_id, string coy_id, string orderno)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is released after
            // success, cancellation or any other exception.
            AddIsBusy();
            try
            {
                // The current cancellation token is released before a new one is created and
                // handed to the service for this request.
                ReleaseCurrentCancelationToken();
                // Arguments are positional: the flags go in the order date, RFQ sent, freight
                // sent, quotes received, freight received, and this order must match the service
                // method's parameter list.
                List<FilesExportedImportedResponse>
                    Response = await
                        VMService.DataService.PurchasingDataserviceAPI.GetFilesExportedImported(IncludeDate, IncludeRFQSent, IncludeFreightSent,IncludeQuotesReceived,IncludeFreightReceived, date, filename,coy_id, orderno, CreateCurrentCancelationToken());

                // A null response leaves the previous results on screen.
                if (Response != null) SentFreight = ToDataTable(Response);
            }
            catch (OperationCanceledException)
            {
                //nothing
            }
            finally
            {
                // Runs on every path, including the swallowed cancellation, so the busy indicator
                // cannot be left on by this method.
                RemoveIsBusy();
            }
        }

        /// <summary>
        /// Resets every filter but does not run a search. Because it leaves IncludeDate false and
        /// all text fields empty, Validate returns false afterwards and SearchCommand stays
        /// disabled until the user enters a filter.
        /// </summary>
        private void ClearSearch()
        {
            IncludeRFQSent = true;
            IncludeQuotesReceived = true;
            IncludeFreightSent = true;
            IncludeFreightReceived = true;

            FileName = "";
            RSPID = "";
            CoyID = "";
            OrderNo = "";
            // Resets SDate to the current date and time, so it is never left at DateTime's default
            // value.
            SDate = DateTime.Now;
            // Set explicitly because the list-box setter below copies into Type only when its own
            // value changes. If it is already "Any Type", that copy would not happen.
            Type = "Any Type";
            ListBoxTypSelectedItem = "Any Type";
            IncludeDate = false;
        }

        private RelayCommand _searchCommand;
        public RelayCommand SearchCommand
        {
            get
            {
                // Created lazily on first access, which can already happen from a filter setter
                // during construction; CanSearch decides whether the command is enabled.
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(
                    () =>
                    {
                        Search();
                    },
                    CanSearch));
            }
        }
        private RelayCommand _clearSearchCommand;
        public RelayCommand ClearSearchCommand
        {
            get
            {
                // Has no can-execute predicate, so it is always enabled. It clears the filters but
                // leaves SentFreight showing the last results.
                return _clearSearchCommand
                    ?? (_clearSearchCommand = new RelayCommand(
                    () =>
                    {
                        ClearSearch();
                    }
                    ));
            }
        }
        /// <summary>
        /// Builds one column per public instance property of T, named after the property, and one
        /// row per item. The table is named after T. For example, a property int? Qty becomes an
        /// Int32 column called Qty.
        /// </summary>
        public static DataTable ToDataTable<T>(List<T> items)
        {
            DataTable dataTable = new DataTable(typeof(T).Name);

            //Get all the properties
            PropertyInfo[] Props = typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance);
            foreach (PropertyInfo prop in Props)
            {
                //Defining type of data column gives proper data table 
                var type = (prop.PropertyType.IsGenericType && prop.PropertyType.GetGenericTypeDefinition() == typeof(Nullable<>) ? Nullable.GetUnderlyingType(prop.PropertyType) : prop.PropertyType);
                //Setting column names as Property names
                dataTable.Columns.Add(prop.Name, type);
            }
            // An empty list yields a table with columns but no rows; a null list throws when
            // enumerated.
            foreach (T item in items)
            {
                DataRow row = dataTable.NewRow();
                foreach (PropertyInfo prop in Props)
                {
                    //inserting property values to datatable row
                    row[prop.Name] = prop.GetValue(item) ?? DBNull.Value;
                }
                dataTable.Rows.Add(row);
            }
            return dataTable;
        }
    }
}
