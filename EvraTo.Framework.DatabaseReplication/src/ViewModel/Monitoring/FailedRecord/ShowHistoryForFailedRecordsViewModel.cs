namespace EvraTo.Framework.DatabaseReplication.ViewModel.Monitoring.FailedRecord
{
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using EvraTo.Contracts.Custom.Replication;
    using EvraTo.Framework.Common.Model.Icons;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    ///  ShowHistoryForFailedRecordsViewModel class 
    /// </summary>
    /// <seealso cref="EvraTo.Framework.Common.ViewModel.BaseNavigationViewModel" />
    public class ShowHistoryForFailedRecordsViewModel : BaseNavigationViewModel
    {
        #region Private Members
        /// <summary>
        /// The Failed Records History List property
        /// </summary>
        private SpecialisedObservableCollection<FailedRecordsHistoryDetails> _failedRecordsHistoryList;

        /// <summary>
        /// The Failed Records Request field
        /// </summary>
        private FailedRecordsHistoryRequest _failedRecordsRequest;

        /// <summary>
        /// The site name field
        /// </summary>
        private string _siteName;

        /// <summary>
        /// The table name field
        /// </summary>
        private string _tableName;

        /// <summary>
        /// The primary key field
        /// </summary>
        private string _primaryKey;

        #endregion Private Members

        #region Public Properties
        /// <summary>
        /// Gets the Failed Records History List property
        /// </summary>
        /// <value>
        /// Failed Records History List property type of <seealso cref="SpecialisedObservableCollection<FailedRecordsHistoryDetails>"/>.
        /// </value>
        public SpecialisedObservableCollection<FailedRecordsHistoryDetails> FailedRecordsHistoryList
        {
            get => _failedRecordsHistoryList;
            set => Set(() => FailedRecordsHistoryList, ref _failedRecordsHistoryList, value);
        }

        /// <summary>
        /// Gets or sets the Failed Records Request property.
        /// </summary>
        /// <value>
        /// Failed Records Request property type of <seealso cref="FailedRecordsHistoryRequest"/>.
        /// </value>
        public FailedRecordsHistoryRequest FailedRecordsRequest
        {
            get => _failedRecordsRequest;
            set => Set(() => FailedRecordsRequest, ref _failedRecordsRequest, value);
        }

        /// <summary>
        /// Gets or sets the Site Name property.
        /// </summary>
        /// <value>
        /// Site Name property type of <seealso cref="string"/>.
        /// </value>
        public string SiteName
        {
            get => _siteName;
            set => Set(() => SiteName, ref _siteName, value);
        }

        /// <summary>
        /// Gets or sets the Table Name property.
        /// </summary>
        /// <value>
        ///  Table Name property type of <seealso cref="string"/>.
        /// </value>
        public string TableName
        {
            get => _tableName;
            set => Set(() => TableName, ref _tableName, value);
        }

        /// <summary>
        /// Gets or sets the Primary Key property.
        /// </summary>
        /// <value>
        /// Primary Key property type of <seealso cref="string"/>.
        /// </value>
        public string PrimaryKey
        {
            get => _primaryKey;
            set => Set(() => PrimaryKey, ref _primaryKey, value);
        }
        #endregion Public Properties

        #region Constructor/Destructor
        /// <summary>
        /// Initializes a new instance of the <see cref="ShowHistoryForFailedRecordsViewModel"/> class.
        /// </summary>
        public ShowHistoryForFailedRecordsViewModel()
            : base("Failed Records History", "Failed Records History", new ResourceIcon("HistoryGeometry"))
        {

        }
        #endregion Constructor/Destructor

        #region Public Methods

        /// <summary>
        /// Initialises this instance.
        /// </summary>
        protected override void Initialise()
        {
            FailedRecordsRequest = new FailedRecordsHistoryRequest();
            base.Initialise();
        }

        /// <summary>
        /// This method will be invoked when a refresh is requested.
        /// </summary>
        /// <param name="parameter"></param>
        protected override void Refresh(object parameter)
        {
            var dictParameter = parameter as Dictionary<string, object>;

            // The parameter must be a dictionary with these keys; "SiteId" and "TableId" must be
            // boxed ints, or the casts throw.
            SiteName = dictParameter["VesselName"].ToString();
            TableName = dictParameter["TableName"].ToString();
            PrimaryKey = dictParameter["UniqueIdentifier"].ToString();
            // FailedRecordsRequest is created in Initialise, which must run before Refresh for
            // these assignments to work.
            FailedRecordsRequest.SiteId = (int)dictParameter["SiteId"];
            FailedRecordsRequest.TableId = (int)dictParameter["TableId"];
            FailedRecordsRequest.Primarykey = dictParameter["UniqueIdentifier"].ToString();
            RaisePropertyChanged(() => this.FailedRecordsRequest.Primarykey);

            // The history load is started without awaiting so the refresh returns straight away.
            _ = GetFailedRecordHistoryAsync();
            base.Refresh(parameter);
        }

        /// <summary>
        /// Gets the failed records details
        /// </summary>
        /// <returns></returns>
        public async Task GetFailedRecordHistoryAsync()
        {
            if (FailedRecordsRequest != null)
            {
                // The list is replaced before loading, so previous history is cleared even if the
                // call fails or is cancelled.
                FailedRecordsHistoryList = new SpecialisedObservableCollection<FailedRecordsHistoryDetails>();
                ReleaseCurrentCancelationToken();

                AddIsBusy();
                List<FailedRecordsHistoryDetails> result = null;
                try
                {
                    // A new token is created after the previous one is released, which cancels any
                    // earlier history load.
                    result = await VMService.DataService.ReplicationCoreAPI.GetFailedRecordHistory(FailedRecordsRequest, CreateCurrentCancelationToken());
                }
                catch (OperationCanceledException)
                {
                    //Load has been cancelled
                }
                finally
                {
                    // The busy state is cleared whether the call succeeds, fails or is cancelled.
                    RemoveIsBusy();
                }

                if (result != null)
                {
                    FailedRecordsHistoryList.AddRange(result);
                }
            }
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (FailedRecordsHistoryList != null)
            {
                FailedRecordsHistoryList.Cleanup();
                FailedRecordsHistoryList = null;
            }

            if (FailedRecordsRequest != null)
            {
                FailedRecordsRequest = null;
            }

            base.Cleanup();
        }
        #endregion Public Methods
    }

}
