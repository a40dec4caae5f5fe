/*
 * Shows rows from an export history table in a grid and lets the user filter them by type, send
 * date, file name, supplier name and three identifier fields. Each filter is a bound property, and
 * changing most of them re-checks whether the search command may run; Validate allows a search
 * only when some text filter is non-blank or the date filter is on. Search hands the current
 * filter values to GetRFQsSentParams, which builds a parameterized query and awaits
 * ReadDataBaseUsingParams, then stores the loaded table in SentRFQs for the view. The constructor
 * fills the type choices, clears the filters, switches the date filter on and runs a first search
 * for today's date.
 */
using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.Command;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.SqlClient;
using System.Windows;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;
using System.Data;
using Telerik.Windows.Controls;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel
{
    public class SendRFQsModel : BaseNavigationViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Grid source; each search replaces the whole table rather than merging rows into it.
        /// </summary>
        private DataTable _SentRFQs;
        public DataTable SentRFQs
        {
            get => _SentRFQs;
            set
            {
                Set(() => SentRFQs, ref _SentRFQs, value);
            }
        }

        private string _Type;
        public string Type
        {
            get => _Type;
            set
            {
                Set(() => Type, ref _Type, value);
            }
        }

        private DateTime _SDate;
        public DateTime SDate
        {
            get => _SDate;
            set
            {
                if (Set(() => SDate, ref _SDate, value))
                {
                    // SearchCommand builds its command on first read, so these calls work even
                    // inside the constructor before any view has bound to it.
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private string _OrderNo;
        public string OrderNo
        {
            get => _OrderNo;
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
            get => _CoyID;
            set
            {
                if (Set(() => CoyID, ref _CoyID, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private string _RSPID;
        public string RSPID
        {
            get => _RSPID;
            set
            {
                if (Set(() => RSPID, ref _RSPID, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private string _FileName;
        public string FileName
        {
            get => _FileName;
            set
            {
                if (Set(() => FileName, ref _FileName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private string _SupplierName;
        public string SupplierName
        {
            get => _SupplierName;
            set
            {
                if (Set(() => SupplierName, ref _SupplierName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private bool _EMailSent;
        public bool EMailSent
        {
            get => _EMailSent;
            set
            {
                Set(() => EMailSent, ref _EMailSent, value);
            }
        }

        private List<string> _TypeItems;
        public List<string> TypeItems
        {
            get => _TypeItems;
            set
            {
                Set(() => TypeItems, ref _TypeItems, value);
            }
        }

        private string _ListBoxTypSelectedItem;
        public string ListBoxTypSelectedItem
        {
            get => _ListBoxTypSelectedItem;
            set
            {
                if (Set(() => ListBoxTypSelectedItem, ref _ListBoxTypSelectedItem, value))
                {
                    // The query reads Type, not the list selection, so this copy keeps the two in
                    // step; choosing "Any Type" turns the type filter off in SQL.
                    Type = ListBoxTypSelectedItem;
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        private string _FileNameFilter;
        public string FileNameFilter
        {
            get => _FileNameFilter;
            set
            {
                Set(() => FileNameFilter, ref _FileNameFilter, value);
            }
        }

        /// <summary>
        /// Shares the _SupplierName field with SupplierName, so text set through either is read
        /// through both; setting it here notifies only SupplierNameFilter and does not re-check
        /// SearchCommand.
        /// </summary>
        public string SupplierNameFilter
        {
            get => _SupplierName;
            set
            {
                Set(() => SupplierNameFilter, ref _SupplierName, value);
            }
        }

        private bool _IncludeDate;
        public bool IncludeDate
        {
            get => _IncludeDate;
            set
            {
                if (Set(() => IncludeDate, ref _IncludeDate, value)) _IncludeDate = IncludeDate;
                // Runs on every assignment, even when the value is unchanged.
                SearchCommand.RaiseCanExecuteChanged();
            }
        }

        private RelayCommand<string> _popupCommand;
        private RelayCommand<RadGridView> _clearFilterCommand;
        private RelayCommand _searchCommand;
        private RelayCommand _clearSearchCommand;

        public SendRFQsModel() : base("Purchasing Interfaces Monitor Dashboard", "Purchasing Interfaces Monitor Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            TypeItems = new List<string>();
            TypeItems.Clear();
            TypeItems.Add("Any Type");
            TypeItems.Add("MTML");
            TypeItems.Add("ShipServ");
            TypeItems.Add("Web");
            // Going through the property also sets Type through its setter.
            ListBoxTypSelectedItem = "Any Type";
            // ClearSearch turns the date filter off and sets SDate to now, so switching it on next
            // makes the first search return only rows sent today.
            ClearSearch();
            IncludeDate = true;
            // Search is async void, so the constructor returns before any rows arrive; SentRFQs is
            // filled later.
            Search();
        }

        private bool CanSearch() => Validate();

        /// <summary>
        /// Any one non-blank value among OrderNo, FileName, SupplierName or RSPID, after trimming,
        /// is enough; with IncludeDate on, the date check passes, so the date filter alone is also
        /// enough. Example: every text field is "  " and IncludeDate is false, so result stays
        /// false and the search button is disabled. The base check must pass as well.
        /// </summary>
        public override bool Validate()
        {
            var result = false;

            if (OrderNo != null) if (OrderNo.Trim() != "") result = true;
            if (FileName != null) if (FileName.Trim() != "") result = true;
            if (SupplierName != null) if (SupplierName.Trim() != "") result = true;
            if (RSPID != null) if (RSPID.Trim() != "") result = true;
            if (CoyID != null && OrderNo != null) if (CoyID.Trim() != "" && OrderNo.Trim() != "") result = true;
            if (IncludeDate == true) if (SDate != null) result = true;

            return base.Validate() && result;
        }

        /// <summary>
        /// Passes Type rather than ListBoxTypSelectedItem; the selection setter keeps them equal.
        /// </summary>
        private void Search()
        {
            GetRFQsSentParams(SDate, Type, FileName, SupplierName, RSPID, CoyID, OrderNo);
        }

        /// <summary>
        /// Only resets the filters and does not search again, so the grid keeps its last rows. With
        /// all text blank and the date filter off, Validate returns false until the user enters a
        /// filter.
        /// </summary>
        private void ClearSearch()
        {
            FileName = "";
            SupplierName = "";
            RSPID = "";
            CoyID = "";
            OrderNo = "";
            SDate = System.DateTime.Now;
            Type = "Any Type";
            ListBoxTypSelectedItem = "Any Type";
            IncludeDate = false;
        }

        bool CanClearFilters(RadGridView arg) => true;
        /// <summary>
        /// Notifications are suspended while each column's filters are cleared, then resumed, so
        /// the grid gets the change as one batch; a null grid or descriptor collection does
        /// nothing.
        /// </summary>
        void ClearFilters(RadGridView dataGrid)
        {
            if (dataGrid != null && dataGrid.FilterDescriptors != null)
            {
                dataGrid.FilterDescriptors.SuspendNotifications();
                foreach (var column in dataGrid.Columns)
                {
                    column.ClearFilters();
                }
                dataGrid.FilterDescriptors.ResumeNotifications();
            }
        }

        /// <summary>
        /// Each command is created on first read and the same instance is returned afterwards, so
        /// bindings and RaiseCanExecuteChanged calls all act on one object.
        /// </summary>
        public RelayCommand<string> PopupCommand
        {
            get
            {
                return _popupCommand
                    ?? (_popupCommand = new RelayCommand<string>(ShowPopup));
            }
        }

        /// <summary>
        /// Forwards the command parameter and the current NavigationContext to the module's file
        /// contents navigation.
        /// </summary>
        private void ShowPopup(string passedcontents)
        {
            VMService.ModuleNavigationService.PurchasingInterfaceMonitoring.FileContentsNavigation(NavigationContext, passedcontents);
        }

        public RelayCommand<RadGridView> ClearFilterCommand
        {
            get
            {
                return _clearFilterCommand
                    ?? (_clearFilterCommand = new RelayCommand<RadGridView>(ClearFilters, CanClearFilters));
            }
        }

        public RelayCommand SearchCommand
        {
            get
            {
                return _searchCommand
                    ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        /// <summary>
        /// No can-execute check, so clearing is always enabled.
        /// </summary>
        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand
                    ?? (_clearSearchCommand = new RelayCommand(ClearSearch));
            }
        }

        /// <summary>
        /// Builds the query text from the filters and loads its result into SentRFQs. Any exception
        /// thrown here is caught, which leaves SentRFQs as it was.
        /// </summary>
        private async void GetRFQsSentParams(
            DateTime date,
            string webtype,
            string filename,
            string suppliername,
            string rsp_id,
            string coy_id,
            string orderno
            )
        {
            try
            {
                // RowColor is 'Red' when EHM_Error has one or more characters and 'Green'
                // otherwise; a null error also gives 'Green', because len(NULL) is NULL and the
                // WHEN does not match.
                var sql = "select  ";
                sql += "EHM_Error,";
                sql += "EHM_Type,EHM_Filename,EHM_EmailTo,EHM_DateSent,EHM_rsp_id,EHM_coy_id,EHM_orderno,EHM_EmailSent,EHM_CMP_ID,EHM_CMP_Name,";
                sql += "CASE ";
                sql += "WHEN len(EHM_Error)>0 THEN 'Red'";
                sql += "ELSE 'Green'";
                sql += "END as RowColor ";
                sql += "from INTExportHistoryMTML WITH(NOLOCK) ";
                // Each filter is written as "column = value or value = sentinel", so a blank
                // filter (or "Any Type") matches every row without changing the SQL.
                sql += "where (EHM_Type = @Webtype or @Webtype='Any Type')";
                // Comparing dates after conversion ignores time of day: a row sent at 14:30
                // matches an SDate of 09:00 on the same day. The @Date parameter is added only
                // under the same IncludeDate check, so clause and parameter appear together.
                if (IncludeDate) sql += "and convert(date,EHM_DateSent) = convert(date,@Date) ";
                sql += "and (EHM_Filename =  @FileName or @FileName='') ";
                // Supplier name is a contains match; the caller wraps the text in %, e.g. "Acme"
                // becomes "%Acme%". An empty name is sent as '' so the shortcut matches every row,
                // including rows whose name is null.
                sql += "and (EHM_CMP_Name like @SupplierName or @SupplierName='') ";
                sql += "and (EHM_rsp_id = @rsp_id or  @rsp_id='') ";
                sql += "and (EHM_coy_id = @coy_id or @coy_id='') ";
                sql += "and (EHM_orderno = @orderno or @orderno='') ";
                // Newest sends come first.
                sql += "order by EHM_DateSent desc";

                // ReadDataBaseUsingParams catches its own errors and returns an empty table, so a
                // failed query clears the grid.
                SentRFQs = await ReadDataBaseUsingParams(sql, date, webtype, filename, string.IsNullOrEmpty(suppliername) ? "" : "%" + suppliername + "%", rsp_id, coy_id, orderno);
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Opens a connection, binds the filter parameters and loads every returned row into a new
        /// DataTable, with the busy indicator raised for the duration of the call.
        /// </summary>
        async System.Threading.Tasks.Task<System.Data.DataTable> ReadDataBaseUsingParams(string s, DateTime date, string webtype, string filename, string suppliername, string rsp_id, string coy_id, string orderno)
        {
            AddIsBusy();
            string _connectionString = $"data source=db-server.example;Application Name=SSFTPWebWorker;initial catalog=Shipsure;User ID=ServiceUser;Password=<password>;persist security info=False;packet size=4096;max pool size=1000 ;Connection Timeout=180";
            System.Data.DataTable results = new System.Data.DataTable();
            try
            {
                System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(_connectionString);
                conn.Open();
                SqlCommand command = new SqlCommand(s, conn);
                if (IncludeDate) command.Parameters.Add("@Date", SqlDbType.DateTime).Value = date;

                // Null strings are sent as empty, so the SQL shortcuts on '' treat a null filter
                // as "no filter".
                command.Parameters.Add("@WebType", SqlDbType.VarChar, 50).Value = webtype ?? "";
                command.Parameters.Add("@FileName", SqlDbType.VarChar, 50).Value = filename ?? "";
                command.Parameters.Add("@SupplierName", SqlDbType.VarChar, 150).Value = suppliername ?? "";
                command.Parameters.Add("@rsp_id", SqlDbType.VarChar, 50).Value = rsp_id ?? "";
                command.Parameters.Add("@coy_id", SqlDbType.VarChar, 50).Value = coy_id ?? "";
                command.Parameters.Add("@orderno", SqlDbType.VarChar, 50).Value = orderno ?? "";

                // Only the reader is obtained asynchronously; Load then reads all rows on the
                // calling thread.
                var ors = await command.ExecuteReaderAsync();
                results.Load(ors);
                conn.Close();
            }
            catch (System.Exception)
            {
            }
            finally
            {
                // The busy count is released in finally, so it returns to its earlier level even
                // when the query fails.
                RemoveIsBusy();
            }
            // Returns an empty table if the connection or query throws before Load completes.
            return results;
        }
    }
}
