/*
 * Lists imported freight files from the INTImportHistoryFreight table, filtered by type, received
 * day, file name, company and order number. Each filter setter asks SearchCommand to re-check
 * CanSearch, and Validate decides whether enough criteria are filled in to allow a query. Search
 * hands the current filters to GetFreightReceivedParams. That method turns the chosen type label
 * into a stored code, builds the SQL text and awaits ReadDataBaseUsingParams for a DataTable,
 * which it assigns to FreightReceived for binding. IncludeDate is read in both data-access
 * methods: once to add the date clause and once to add its parameter.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Windows;
using GalaSoft.MvvmLight.Command;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Dashboard.PurchasingInterfacesMonitor.ViewModel
{
    public class ReceiveFreightModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the last query result; the shown code replaces it as a whole after a search and
        /// never edits it in place.
        /// </summary>
        private DataTable _FreightReceived;
        /// <summary>
        /// Holds the display label taken from TypeItems, not the stored code; the label is
        /// translated only inside GetFreightReceivedParams.
        /// </summary>
        private string _Type;
        private DateTime _SDate;
        private string _OrderNo;
        private string _CoyID;
        private string _RSPID;
        private string _FileName;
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
                // Set returns true only when the value really changed, so CanSearch is re-queried
                // only on real edits; reading SearchCommand here also creates the command on first
                // use.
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
                    // Selecting an entry copies it into Type, which is what Search sends; Type
                    // itself triggers no can-execute check because Validate does not read it.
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
        public DataTable FreightReceived
        {
            get { return _FreightReceived; }
            set { Set(() => this.FreightReceived, ref _FreightReceived, value); }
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
        /// rules. Example: OrderNo = "  ", FileName and RSPID empty and IncludeDate false gives
        /// false, because text that is blank after trimming does not count.
        /// </summary>
        public override bool Validate()
        {
            var isValid = false;

            if (this.OrderNo != null)
                if (this.OrderNo.Trim() != "")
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
            // alone; a search for a whole day with no other filter is allowed.
            if (this.IncludeDate == true && this.SDate != null)
                isValid = true;

            return base.Validate() && isValid;
        }

        #endregion

        #region Commands
        /// <summary>
        /// GetFreightReceivedParams is async void, so Search returns before the query finishes and
        /// FreightReceived changes later.
        /// </summary>
        void Search()
        {
            GetFreightReceivedParams(this.SDate, this.Type, this.FileName, this.RSPID, this.CoyID, this.OrderNo);
        }

        /// <summary>
        /// Each assignment raises its own can-execute check. Afterwards Search stays disabled until
        /// a filter is typed or IncludeDate is turned on, unless RSPID still holds text.
        /// </summary>
        void ClearSearch()
        {
            this.FileName = "";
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
                // The command is created lazily; the constructor's first setter call already reads
                // this property, so the instance exists before Search first runs.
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
        /// Order matters here. The list is filled before a selection is made, and ClearSearch
        /// resets the filters and turns IncludeDate off. IncludeDate is then turned back on, so the
        /// first Search loads only rows received today.
        /// </summary>
        public ReceiveFreightModel()
            : base("Purchasing Interfaces Monitor Dashboard", "Purchasing Interfaces Monitor Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            this.TypeItems = new List<string>();
            this.TypeItems.Clear();
            this.TypeItems.Add("Any Type");
            // The labels carry trailing spaces so they match the literals in
            // GetFreightReceivedParams exactly; if one side changes without the other, that label
            // reaches the query untranslated.
            this.TypeItems.Add("PO Received     ");
            this.TypeItems.Add("Freight Received");
            this.TypeItems.Add("Pend             ");
            this.TypeItems.Add("Flight Details  ");
            this.TypeItems.Add("Delivery Details");
            this.ListBoxTypSelectedItem = "Any Type";
            ClearSearch();
            this.IncludeDate = true;
            Search();

        }
        #endregion

        #region Data Access
        /// <summary>
        /// Maps the label to its stored code. For example, "Freight Received" becomes "OFDT", while
        /// "Any Type" has no mapping and stays as it is, which the where clause treats as "no type
        /// filter".
        /// </summary>
        async void GetFreightReceivedParams(DateTime date, string webtype, string filename, string rsp_id, string coy_id, string orderno)
        {
            try
            {
                if (webtype == "PO Received     ") webtype = "RCVD";
                if (webtype == "Freight Received") webtype = "OFDT";
                if (webtype == "Pend             ") webtype = "PEND";
                if (webtype == "Flight Details  ") webtype = "FLDT";
                if (webtype == "Delivery Details") webtype = "DEL";

                string sql = "select  ";
                sql += "IHF_Error,";
                sql += "IHF_Carrier,IHF_Type,IHF_Filename,IHF_DateReceived,IHF_coy_id,IHF_orderno, ";
                // Status codes other than REC, PAR and PRO fall through the CASE and come back as
                // NULL in both IHF_status and StatusColor.
                sql += "case IHF_status when  'REC' then 'RECEIVED' when  'PAR' then 'PARSED' when  'PRO' then 'PROCESSED' end as IHF_status, ";
                sql += "CASE ";
                sql += "WHEN IHF_Status = 'PRO' THEN 'GREEN'";
                sql += "WHEN IHF_Status = 'REC' THEN 'RED'";
                sql += "WHEN IHF_Status = 'PAR' THEN 'YELLOW'";
                sql += "END as StatusColor, ";
                sql += "CASE ";
                // LEN of a NULL error is NULL, so the comparison is unknown and the row falls to
                // 'Green'. LEN also ignores trailing spaces, so an error made only of spaces gives
                // 0 and is still 'Green'.
                sql += "WHEN len(IHF_Error)>0 THEN 'Red'";
                sql += "ELSE 'Green'";
                sql += "END as RowColor ";
                // NOLOCK reads without taking shared locks, so rows from uncommitted work can
                // appear.
                sql += "from INTImportHistoryFreight WITH(NOLOCK) ";
                // Each optional filter follows the pattern (column = @p or @p = sentinel); passing
                // the sentinel turns that filter off. The sentinel is 'Any Type' for the type and
                // '' for the others.
                sql += "where (IHF_Type = @Webtype or @Webtype='Any Type')";
                if (IncludeDate)
                    sql += "and convert(date,IHF_DateReceived) = convert(date,@Date) ";
                sql += "and (IHF_Filename = @FileName or @FileName='') ";
                sql += "and (IHF_coy_id = @coy_id or @coy_id='') ";
                sql += "and (IHF_orderno = @orderno or @orderno='') ";
                sql += "order by IHF_DateReceived desc";

                // ConfigureAwait(true) resumes on the captured context, so the FreightReceived
                // change notification is raised there for bound controls.
                FreightReceived = await ReadDataBaseUsingParams(sql, date, webtype, filename, rsp_id, coy_id, orderno).ConfigureAwait(true);
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Opens a new connection for each call and returns whatever has loaded. A failure while
        /// connecting or reading yields an empty or partly filled table instead of an exception.
        /// </summary>
        private async Task<DataTable> ReadDataBaseUsingParams(string s, DateTime date, string webtype, string filename, string rsp_id, string coy_id, string orderno)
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

                // IncludeDate is read again here. Both reads happen before the first await, so the
                // SQL text and this parameter agree.
                if (IncludeDate)
                    command.Parameters.Add("@Date", SqlDbType.DateTime).Value = date;
                // Nulls become empty strings so that the '' sentinel switches the filter off. A
                // SQL NULL would satisfy neither side of the OR and would drop every row.
                command.Parameters.Add("@WebType", SqlDbType.VarChar, 50).Value = (webtype == null) ? "" : webtype;
                command.Parameters.Add("@FileName", SqlDbType.VarChar, 50).Value = (filename == null) ? "" : filename;
                command.Parameters.Add("@coy_id", SqlDbType.VarChar, 50).Value = (coy_id == null) ? "" : coy_id;
                command.Parameters.Add("@orderno", SqlDbType.VarChar, 50).Value = (orderno == null) ? "" : orderno;

                var ors = await command.ExecuteReaderAsync();
                // Load reads the reader to its end and takes its columns from the result,
                // including the computed IHF_status, StatusColor and RowColor.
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
