/*
 * Lists outgoing freight files recorded in INTExportHistoryFreight, filtered by type, sent day,
 * file name, company and order number. Each filter setter asks SearchCommand to re-check
 * CanSearch, and Validate decides whether a usable criterion is present. Search passes the filters
 * to GetFreightSentParams, which builds the SQL text and awaits ReadDataBaseUsingParams. The
 * resulting DataTable is assigned to SentFreight for binding. The type label is sent without
 * translation, and dates are matched against the sent date rather than a received date.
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
    public class SendFreightModel : BaseNavigationViewModel
    {
        /// <summary>
        /// Holds the last query result; the shown code replaces it as a whole after a search.
        /// </summary>
        private DataTable _SentFreight;
        private string _Type;
        private DateTime _SDate;
        private string _OrderNo;
        private string _CoyID;
        private string _RSPID;
        private string _FileName;
        private bool _EMailSent;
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
        public DataTable SentFreight
        {
            get { return _SentFreight; }
            set { Set(() => this.SentFreight, ref _SentFreight, value); }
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
            set
            {
                if (Set(() => this.RSPID, ref _RSPID, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }
        public string FileName
        {
            get { return _FileName; }
            set
            {
                if (Set(() => this.FileName, ref _FileName, value))
                {
                    SearchCommand.RaiseCanExecuteChanged();
                }
            }
        }

        public bool EMailSent
        {
            get { return _EMailSent; }
            // Only stores the flag and raises change notification; it does not affect CanSearch.
            set { Set(() => this.EMailSent, ref _EMailSent, value); }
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
        /// rules. Example: FileName = "  " with the others blank and IncludeDate false gives false.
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
            // alone.
            if (this.IncludeDate == true && this.SDate!=null)
                isValid = true;

            return base.Validate() && isValid;
        }

        #endregion
        #region Commands
        /// <summary>
        /// GetFreightSentParams is async void, so Search returns at once and SentFreight updates
        /// when the query completes.
        /// </summary>
        void Search()
        {
            GetFreightSentParams(this.SDate, this.Type, this.FileName, this.RSPID, this.CoyID, this.OrderNo);
        }

        /// <summary>
        /// Clears the text filters, including RSPID, and turns IncludeDate off, so Search stays
        /// disabled until a new criterion is entered.
        /// </summary>
        void ClearSearch()
        {
            this.FileName = "";
            this.RSPID = "";
            this.CoyID = "";
            this.OrderNo = "";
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
        /// Order matters here. The list is filled, a selection is made and ClearSearch turns
        /// IncludeDate off. IncludeDate is then turned back on, so the first Search shows only
        /// freight sent today.
        /// </summary>
        public SendFreightModel()
            : base("Purchasing Interfaces Monitor Dashboard", "Purchasing Interfaces Monitor Dashboard", new ResourceIcon("FinanceGeometry"))
        {
            this.TypeItems = new List<string>();
            this.TypeItems.Clear();
            this.TypeItems.Add("Any Type");
            // These labels are sent unchanged as @Webtype, so each must equal an EHF_Type value to
            // match rows; "Any Type" is the sentinel that disables the type filter.
            this.TypeItems.Add("PO");
            this.TypeItems.Add("FO");
            this.ListBoxTypSelectedItem = "Any Type";
            ClearSearch();
            this.IncludeDate = true;
            Search();
        }
        #endregion

        #region Data Access
        async void GetFreightSentParams(DateTime date, string webtype, string filename, string rsp_id, string coy_id, string orderno)
        {
            try
            {
                string sql = "select  ";
                sql += "EHF_Error,";
                sql += "EHF_Carrier,EHF_Type,EHF_Filename,EHF_EmailTo,EHF_DateSent,EHF_coy_id,EHF_orderno,EHF_EmailSent,EHF_WarehouseID,EHF_OrderID, ";
                sql += "CASE ";
                // LEN of a NULL or all-space error gives NULL or 0, so such rows are 'Green'; only
                // non-blank error text gives 'Red'.
                sql += "WHEN len(EHF_Error)>0 THEN 'Red'";
                sql += "ELSE 'Green'";
                sql += "END as RowColor ";
                sql += "from INTExportHistoryFreight WITH(NOLOCK) ";
                // Each optional filter uses (column = @p or @p = sentinel); passing the sentinel
                // ('Any Type' for the type, '' for the rest) turns that filter off.
                sql += "where (EHF_Type = @Webtype or @Webtype='Any Type') ";
                if (IncludeDate)
                    sql += "and convert(date,EHF_DateSent) = convert(date,@Date) ";
                sql += "and (EHF_Filename = @FileName or @FileName='') ";
                sql += "and (EHF_coy_id = @coy_id or @coy_id='') ";
                sql += "and (EHF_orderno = @orderno or @orderno='') ";
                sql += "order by EHF_DateSent desc";

                // ConfigureAwait(true) resumes on the captured context, so the SentFreight change
                // notification is raised there for bound controls.
                SentFreight = await ReadDataBaseUsingParams(sql, date, webtype, filename, coy_id, orderno).ConfigureAwait(true);
            }
            catch (Exception exception)
            {
            }
        }

        /// <summary>
        /// Opens a new connection for each call and returns whatever has loaded. A failure while
        /// connecting or reading yields an empty or partly filled table instead of an exception.
        /// </summary>
        private async Task<DataTable> ReadDataBaseUsingParams(string s, DateTime date, string webtype, string filename, string coy_id, string orderno)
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
                // Nulls become empty strings so the '' sentinel switches the filter off. A SQL
                // NULL would satisfy neither side of the OR and would drop every row.
                command.Parameters.Add("@WebType", SqlDbType.VarChar, 50).Value = (webtype == null) ? "" : webtype;
                command.Parameters.Add("@FileName", SqlDbType.VarChar, 50).Value = (filename == null) ? "" : filename;
                command.Parameters.Add("@coy_id", SqlDbType.VarChar, 50).Value = (coy_id == null) ? "" : coy_id;
                command.Parameters.Add("@orderno", SqlDbType.VarChar, 50).Value = (orderno == null) ? "" : orderno;

                var ors = await command.ExecuteReaderAsync();
                // Load reads the reader to its end and takes its columns from the result,
                // including the computed RowColor.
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
