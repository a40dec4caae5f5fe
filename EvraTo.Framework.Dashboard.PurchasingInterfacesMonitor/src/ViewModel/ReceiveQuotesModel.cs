/*
 * Lists quote files recorded in INTImportHistoryMTML, filtered by type, received day, file name,
 * supplier name, RSP id, company and order number. Each filter setter asks SearchCommand to
 * re-check CanSearch, and Validate decides whether any usable criterion is present. Search passes
 * the filters to GetQuotesReceivedParams, which builds the SQL text, wraps the supplier name for a
 * substring match and awaits ReadDataBaseUsingParams. The resulting DataTable is assigned to
 * QuotesReceived for binding. Unlike the freight screens, the type label is sent without
 * translation.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel
{
    public class ReceiveQuotesModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the last query result; the shown code replaces it as a whole after a search.
        /// </summary>
        private DataTable _QuotesReceived;
        /// <summary>
        /// Holds the selected type label exactly as listed; it is compared directly with IHM_Type
        /// in the query.
        /// </summary>
        private string _Type;
        private DateTime _SDate;
        private string _OrderNo;
        private string _CoyID;
        private string _RSPID;
        private string _FileName;
        private string _SupplierName;
        private List<string> _TypeItems;
        private string _ListBoxTypSelectedItem;
        private string _FileNameFilter;
        private bool _IncludeDate;
            

        private RelayCommand _searchCommand;
        private RelayCommand _clearSearchCommand;

        public bool IncludeDate 
        { 
            get { return _IncludeDate; }
            set
            {
                // Set returns true only on a real change, so CanSearch is re-queried only when the
                // flag actually flips.
                if (Set(() => this.IncludeDate, ref _IncludeDate, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public string FileNameFilter
        {
            get { return _FileNameFilter; }
            set { Set(() => this.FileNameFilter, ref _FileNameFilter, value); }

        }

        public string ListBoxTypSelectedItem 
        { 
            get { return _ListBoxTypSelectedItem; }
            set { 
                if(Set(() => this.ListBoxTypSelectedItem, ref _ListBoxTypSelectedItem, value))
                {
                    // Selecting an entry copies it into Type, which Search sends; Type itself
                    // triggers no can-execute check because Validate does not read it.
                    Type = ListBoxTypSelectedItem;
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public List<string> TypeItems
        {
            get { return _TypeItems; }
            set { Set(() => this.TypeItems, ref _TypeItems, value); }
        }
        public DataTable QuotesReceived
        {
            get { return _QuotesReceived; }
            set { Set(() => this.QuotesReceived, ref _QuotesReceived, value); }
        }
        public string Type
        {
            get { return _Type; }
            set     {Set(() => this.Type, ref _Type, value);}
        }
        public DateTime SDate
        {
            get { return _SDate; }
            set { 
                if (Set(() => this.SDate, ref _SDate, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public string OrderNo
        {
            get { return _OrderNo; }
            set { 
                if (Set(() => this.OrderNo, ref _OrderNo, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public string CoyID
        {
            get { return _CoyID; }
            set {
                if (Set(() => this.CoyID, ref _CoyID, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public string RSPID
        {
            get { return _RSPID; }
            set {
                if (Set(() => this.RSPID, ref _RSPID, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public string SupplierName
        {
            get { return _SupplierName; }
            set {
                if (Set(() => this.SupplierName, ref _SupplierName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public string FileName
        {
            get { return _FileName; }
            set {
                if (Set(() => this.FileName, ref _FileName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        #region Validation Methods

        /// <summary>
        /// This is RelayCommand's can-execute predicate, so the search command is enabled only
        /// while Validate returns true.
        /// </summary>
        bool CanSearch()
        {
            return this.Validate();
        }

        /// <summary>
        /// Any one of the checks below is enough, and the result is then ANDed with the base class
        /// rules. Example: SupplierName = "sea" with every other field blank and IncludeDate false
        /// gives true.
        /// </summary>
        public override bool Validate()
        {

            var isValid = false;

            if (this.OrderNo != null)
                if (this.OrderNo.Trim() != "")
                {
                    isValid = true;
                }
 
            // A supplier name alone is enough to search because the query matches it as a
            // substring and not as an exact value.
            if (this.SupplierName != null)
                if (this.SupplierName.Trim() != "")
                {
                    isValid = true;
                }


            if (this.FileName != null)
                if (this.FileName.Trim() != "")
                {
                    isValid = true;
                }

            if (this.RSPID != null)
                if (this.RSPID.Trim() != "")
                {
                    isValid = true;
                }

            // CoyID counts only together with a non-blank OrderNo, so a company code on its own
            // does not enable a search.
            if (this.CoyID != null && this.OrderNo != null)
                if (this.CoyID.Trim() != "" && this.OrderNo.Trim() != "")
                {
                    isValid = true;
                }

            // SDate is a DateTime and always holds a value, so this branch depends on IncludeDate
            // alone.
            if (this.IncludeDate == true && this.SDate!=null)
                {
                    isValid = true;
                }

            return base.Validate() && isValid;
        }

        #endregion
        #region Commands
        /// <summary>
        /// GetQuotesReceivedParams is async void, so Search returns at once and QuotesReceived
        /// updates when the query completes.
        /// </summary>
        void Search()
        {
            GetQuotesReceivedParams(this.SDate, this.Type, this.FileName, this.SupplierName, this.RSPID, this.CoyID, this.OrderNo);
        }

        /// <summary>
        /// Clears every text filter, including RSPID and SupplierName, and turns IncludeDate off,
        /// so Search stays disabled until a new criterion is entered.
        /// </summary>
        void ClearSearch()
        {
            this.SupplierName = "";
            this.FileName = "";
            this.RSPID = "";
            this.CoyID = "";
            this.OrderNo = "";
            // Resets the day filter to today; the day is ignored while IncludeDate is false.
            this.SDate = DateTime.Now;
            this.Type = "Any Type";
            this.ListBoxTypSelectedItem = "Any Type";
            this.IncludeDate = false;
        }

        public RelayCommand SearchCommand
        {
            get
            {
                // The command is created lazily; the constructor's first setter call reads this
                // property, so the instance exists before Search first runs.
                return _searchCommand ?? (_searchCommand = new RelayCommand(Search, CanSearch));
            }
        }

        public RelayCommand ClearSearchCommand
        {
            get
            {
                return _clearSearchCommand ?? (_clearSearchCommand = new RelayCommand(ClearSearch));
            }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Order matters here. The list is filled, a selection is made and ClearSearch resets the
        /// filters and turns IncludeDate off. IncludeDate is then turned back on, so the first
        /// Search shows only today's quotes.
        /// </summary>
        public ReceiveQuotesModel()
            : base("Purchasing Interfaces Monitor Dashboard", "Purchasing Interfaces Monitor Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            this.TypeItems = new List<string>();
            this.TypeItems.Clear();
            this.TypeItems.Add("Any Type");
            // These labels are sent unchanged as @Webtype, so each must equal an IHM_Type value to
            // match rows; "Any Type" is the sentinel that disables the type filter.
            this.TypeItems.Add("MTML");
            this.TypeItems.Add("ShipServ");
            this.TypeItems.Add("Web");
            this.ListBoxTypSelectedItem = "Any Type";
            ClearSearch();
            this.IncludeDate = true;
            Search();
            
        }
        #endregion

        #region Data Access
        /// <summary>
        /// Builds the query text, prepares the supplier pattern and stores the result in
        /// QuotesReceived after the await resumes on the captured context.
        /// </summary>
        async void GetQuotesReceivedParams(DateTime date, string webtype, string filename, string suppliername , string rsp_id, string coy_id, string orderno  )
        {
            try
            {
                string sql = "select ";
                sql += "IHM_Error,";
                // Status codes other than REC, PAR and PRO fall through the CASE and come back as
                // NULL.
                sql += "IHM_Type,IHM_Filename,IHM_DateReceived,IHM_rsp_id,IHM_coy_id,IHM_orderno,IHM_cmp_id,IHM_cmp_name,case IHM_status when  'REC' then 'RECEIVED' when  'PAR' then 'PARSED' when  'PRO' then 'PROCESSED' end as IHM_status, ";
                sql += "CASE ";
                // LEN of a NULL or all-space error gives NULL or 0, so such rows are 'Green'; only
                // non-blank error text gives 'Red'.
                sql += "WHEN len(IHM_Error)>0 THEN 'Red'";
                sql += "ELSE 'Green'";
                sql += "END as RowColor ";
                sql += "from INTImportHistoryMTML WITH(NOLOCK) ";
                // Each optional filter uses (column = @p or @p = sentinel); passing the sentinel
                // ('Any Type' for the type, '' for the rest) turns that filter off.
                sql += "where (IHM_Type = @Webtype or @Webtype='Any Type')";
                if (IncludeDate)
                    sql += "and convert(date,IHM_DateReceived) = convert(date,@Date) ";
                sql += "and (IHM_Filename = @FileName or @FileName='') ";
                // The supplier name arrives wrapped in percent signs, so "sea" becomes "%sea%" and
                // matches any name containing it. A % or _ typed by the user also acts as a
                // wildcard.
                sql += "and (IHM_CMP_Name like @SupplierName or @SupplierName='') ";
                sql += "and (IHM_rsp_id = @rsp_id or  @rsp_id='') ";
                sql += "and (IHM_coy_id = @coy_id or @coy_id='') ";
                sql += "and (IHM_orderno = @orderno or @orderno='') ";
                sql += "order by IHM_DateReceived desc";
                 
                // An empty or null name is passed as '', so the supplier filter is skipped and rows
                // with a NULL IHM_CMP_Name are kept when no supplier is entered.
                QuotesReceived = await ReadDataBaseUsingParams(sql, date, webtype, filename, string.IsNullOrEmpty(suppliername) ? "" : "%"+suppliername+"%", rsp_id, coy_id, orderno).ConfigureAwait(true);
            }
            catch (Exception exception) 
            {
            }
        }

        /// <summary>
        /// Opens a new connection for each call and returns whatever has loaded. A failure while
        /// connecting or reading yields an empty or partly filled table instead of an exception.
        /// </summary>
        private async Task<DataTable> ReadDataBaseUsingParams(string s, DateTime date, string webtype, string filename, string suppliername, string rsp_id, string coy_id, string orderno)
        {
            // Paired with RemoveIsBusy in the finally block, so the busy state is released on
            // success and on failure alike.
            base.AddIsBusy();

            DataTable results = new DataTable();

            string _connectionString = "data source=db-server.example;Application Name=SSFTPWebWorker;initial catalog=Shipsure;User ID=ServiceUser;Password=<password>;persist security info=False;packet size=4096;max pool size=1000 ;Connection Timeout=180";
            
            try
            {
                System.Data.SqlClient.SqlConnection conn = new System.Data.SqlClient.SqlConnection(_connectionString);

                conn.Open();

                System.Data.SqlClient.SqlCommand command = new System.Data.SqlClient.SqlCommand(s, conn);

                // IncludeDate is read again here before the first await, so the SQL text and this
                // parameter agree.
                if (IncludeDate)
                    command.Parameters.Add("@Date", SqlDbType.DateTime).Value = date;
                command.Parameters.Add("@WebType", SqlDbType.VarChar, 50).Value = (webtype == null) ? "" : webtype;
                command.Parameters.Add("@FileName", SqlDbType.VarChar, 50).Value = (filename == null) ? "" : filename;
                // The supplier parameter is wider than the others so that it can hold the name
                // plus its two added percent signs.
                command.Parameters.Add("@SupplierName", SqlDbType.VarChar, 150).Value = (suppliername == null) ? "" : suppliername;
                // Nulls become empty strings so the '' sentinel switches the filter off. A SQL
                // NULL would satisfy neither side of the OR and would drop every row.
                command.Parameters.Add("@rsp_id", SqlDbType.VarChar, 50).Value = (rsp_id == null) ? "" : rsp_id;
                command.Parameters.Add("@coy_id", SqlDbType.VarChar, 50).Value = (coy_id == null) ? "" : coy_id;
                command.Parameters.Add("@orderno", SqlDbType.VarChar, 50).Value = (orderno == null) ? "" : orderno;

                var ors = await command.ExecuteReaderAsync();
                // Load reads the reader to its end and takes its columns from the result,
                // including the computed IHM_status and RowColor.
                results.Load(ors);

                conn.Close();
            }
            catch (Exception exception)
            {
                
            }
            finally
            {
                base.RemoveIsBusy();
            }

            return results;
        }
        #endregion
    }
}
