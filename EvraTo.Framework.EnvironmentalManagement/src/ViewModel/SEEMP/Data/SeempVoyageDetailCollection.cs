using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Practices.ObjectBuilder2;
using EvraTo.Contracts.Custom.EnvironmentalManagement;
using EvraTo.Contracts.Custom.EnvironmentalManagement.SEEMP;
using EvraTo.Contracts.DtoClasses;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Module.ViewModelBase.VoyageReporting;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.SEEMP.Data
{
    public class SeempVoyageDetailCollection : BaseEditableCollection<SEEMPVoyageDetailViewModel>
    {
        #region Fields

        /// <summary>
        /// list for addltional Columns.
        /// </summary>
        private SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> _additionalColumns = null;

        /// <summary>
        /// set column is laoded or not.
        /// </summary>
        private bool _isColumnLoaded;

        /// <summary>
        /// SPH ID of voyages.
        /// </summary>
        private string _sphId;

        /// <summary>
        /// For Cargo and Ballast visablity.
        /// </summary>
        private bool _isCargoBallastVisible;

        /// <summary>
        /// For Voyage Distance visablity.
        /// </summary>
        private bool _isVoyDistanceVisible;

        /// <summary>
        /// For Revolution visablity.
        /// </summary>
        private bool _isRevolutionVisible;

        /// <summary>
        /// For Running Hour visablity.
        /// </summary>
        private bool _isRunningHourVisible;

        /// <summary>
        /// For Engine Consumption visablity.
        /// </summary>
        private bool _isEngineConsumptionVisible;

        /// <summary>
        /// For WindDir visablity.
        /// </summary>
        private bool _isWindDirVisible;

        /// <summary>
        /// For Wind Force visablity.
        /// </summary>
        private bool _isWindForceVisible;

        /// <summary>
        /// For MeAePwr Out visablity.
        /// </summary>
        private bool _isMeAePwrOutVisible;

        /// <summary>
        /// For Fuel Consumption visablity.
        /// </summary>
        private bool _isFuelConsumptionVisible;

        #endregion

        /// <summary>
        /// Item property changed
        /// </summary>
        public event PropertyChangedEventHandler ItemsPropertyChanged;

        #region Properties

        /// <summary>
        /// Gets or sets the Additional columns.
        /// </summary>
        /// <value>The Additional Columns.</value>
        public SpecialisedObservableCollection<BunkeringFuelAdditionalColumn> AdditionalColumns
        {
            get
            {
                return _additionalColumns;
            }

            set
            {
                Set(() => AdditionalColumns, ref _additionalColumns, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this instance is colomn loaded.
        /// </summary>
        /// <value>
        /// true if this instance is colomn loaded.
        /// </value>
        public bool IsColumnLoaded
        {
            get
            {
                return _isColumnLoaded;
            }

            set
            {
                Set(() => IsColumnLoaded, ref _isColumnLoaded, value);
            }
        }

        /// <summary>
        /// Gets value indicating whether this instance is missing data mode enable or read only mode.
        /// </summary>
        /// <value>
        /// true if this instance is missing data mode enable or read only; otherwise, false.
        /// </value>
        public bool IsMissingDataModeEnable { get; private set; }

        /// <summary>
        /// Gets or sets a value for SPH ID.
        /// </summary>
        public string SphId
        {
            get
            {
                return _sphId;
            }

            set
            {
                Set(() => SphId, ref _sphId, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [cargo] [Ballast] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Cargo and Ballast is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsCargoBallastVisible
        {
            get
            {
                return _isCargoBallastVisible;
            }

            set
            {
                Set(() => IsCargoBallastVisible, ref _isCargoBallastVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Voy Distance] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Voy Distance is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsVoyDistanceVisible
        {
            get
            {
                return _isVoyDistanceVisible;
            }

            set
            {
                Set(() => IsVoyDistanceVisible, ref _isVoyDistanceVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Revolution] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Revolution is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRevolutionVisible
        {
            get
            {
                return _isRevolutionVisible;
            }

            set
            {
                Set(() => IsRevolutionVisible, ref _isRevolutionVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Running Hour] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if  Running Hour is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsRunningHourVisible
        {
            get
            {
                return _isRunningHourVisible;
            }

            set
            {
                Set(() => IsRunningHourVisible, ref _isRunningHourVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Engine Consumption] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Engine Consumption is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsEngineConsumptionVisible
        {
            get
            {
                return _isEngineConsumptionVisible;
            }

            set
            {
                Set(() => IsEngineConsumptionVisible, ref _isEngineConsumptionVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [WindDir] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if  WindDir is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsWindDirVisible
        {
            get
            {
                return _isWindDirVisible;
            }

            set
            {
                Set(() => IsWindDirVisible, ref _isWindDirVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Wind Force] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Wind Force is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsWindForceVisible
        {
            get
            {
                return _isWindForceVisible;
            }

            set
            {
                Set(() => IsWindForceVisible, ref _isWindForceVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [MeAePwr Out] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if  MeAePwr Out is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsMeAePwrOutVisible
        {
            get
            {
                return _isMeAePwrOutVisible;
            }

            set
            {
                Set(() => IsMeAePwrOutVisible, ref _isMeAePwrOutVisible, value);
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether [Fuel Consumption] is visible.
        /// </summary>
        /// <value>
        ///   <c>true</c> if Fuel Consumption is visible; otherwise, <c>false</c>.
        /// </value>
        public bool IsFuelConsumptionVisible
        {
            get
            {
                return _isFuelConsumptionVisible;
            }

            set
            {
                Set(() => IsFuelConsumptionVisible, ref _isFuelConsumptionVisible, value);
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="SeempVoyageDetailCollection" /> class.
        /// </summary>
        /// <param name="sphId">SPH ID of Voyages.</param>
        /// <param name="isMissingDataModeEnable"> sets the value indicating whether this instance is read only or has mode missing data.</param>
        public SeempVoyageDetailCollection(string sphId, bool isMissingDataModeEnable, INavigationContext context)
            : base(context)
        {
            // This constructor only stores its settings. Rows are loaded later by RefreshItems,
            // which uses SphId and the mode set here.
            SphId = sphId;
            IsMissingDataModeEnable = isMissingDataModeEnable;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeempVoyageDetailCollection" /> class.
        /// </summary>
        /// <param name="missingFieldCategoryList">Missing Field and percentage category.</param>
        /// <param name="missingVoyageData">Corrupt Voyage Data.</param>
        public SeempVoyageDetailCollection(List<SeempVoyageMissingField> missingFieldCategoryList, List<SEEMPVoyageDetail> missingVoyageData, INavigationContext context)
            : base(context)
        {
            // The visibility flags and row markers have to be set before the columns are built,
            // because the column code reads the rows that were just added. This constructor sets
            // neither SphId nor the mode, so IsMissingDataModeEnable stays false and the fuel
            // columns are created read-only.
            SetDataForMissingDetails(missingFieldCategoryList, missingVoyageData);
            InitialiseGridStructure(missingVoyageData);
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SeempVoyageDetailCollection"/> class for design mode.
        /// </summary>
        /// <param name="isMissingDataModeEnable">if set to <c>true</c> [is missing data mode enable].</param>
        public SeempVoyageDetailCollection(bool isMissingDataModeEnable = false)
            : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            // Sample rows are added only when running in the designer, and the flag picks which
            // sample set is used. At run time this constructor leaves the collection empty.
            if (IsInDesignMode & isMissingDataModeEnable)
            {
                SetDummyDataForMissingDetails();
            }
            else if (IsInDesignMode && !isMissingDataModeEnable)
            {
                SetDummyData();
            }
        }
        #endregion

        /// <summary>
        /// Refreshes the data for natural or empty grid.
        /// </summary>
        /// <param name="token">Token to be used for canceling operation.</param>
        /// <returns>No Data as task  completion.</returns>
        public async override Task RefreshItems(CancellationToken token)
        {
            // Old items are cleaned up before the list is emptied, so rows from an earlier load do
            // not stay attached once they leave the grid.
            CleanupItems();
            this.Clear();

            SeempVoyageMissingRecord response = null;
            AddIsBusy();
            try
            {
                if (IsMissingDataModeEnable)
                {
                    var missingFieldResult = await VMService.DataService.VesselSEEMPService.GetSeempVoyageMissingDetails(SphId, token);
                    response = missingFieldResult;
                    if (response != null && response.MissingVoyageData != null && response.ColumnList != null)
                    {
                        SetDataForMissingDetails(response.ColumnList, response.MissingVoyageData);
                        InitialiseGridStructure(response?.MissingVoyageData);
                    }

                    // Missing-data mode has already added its rows and built its columns in the
                    // branch above, so it leaves here and skips the shared code after the try
                    // block. The finally block still calls RemoveIsBusy. If the response or either
                    // of its lists is null, the grid stays empty and the fuel columns keep their
                    // earlier state.
                    return;
                }
                else
                {
                    var details = await VMService.DataService.VesselSEEMPService.GetSeempVoyageDetails(SphId, token);
                    // The read-only list is wrapped in the same record type the missing-data call
                    // returns, so the code after the try block handles both modes the same way. A
                    // null result leaves response null.
                    response = details != null ? new SeempVoyageMissingRecord
                    {
                        MissingVoyageData = details
                    } : null;
                }
            }
            catch (OperationCanceledException)
            {
                //No implemenation needed.
            }
            finally
            {
                RemoveIsBusy();
            }

            if (response != null && response.MissingVoyageData != null && response.MissingVoyageData.Any())
            {
                // Index is 1-based and comes from the record's position in the response list. For
                // example, the third record shows as 3.
                AddRange(response.MissingVoyageData
                    .Select(
                        obj => new SEEMPVoyageDetailViewModel(obj, NavigationContext) { Index = response.MissingVoyageData.IndexOf(obj) + 1 })
                    .ToList());

                // Each row forwards its property changes through ItemsPropertyChanged, so a
                // listener only has to subscribe once to this collection.
                this.ToList().ForEach(obj => obj.PropertyChanged += OnPropertyChanged);
            }

            // This runs even when nothing was loaded. The fuel columns are always emptied before
            // being rebuilt from the new records, so columns from an earlier load never stay
            // behind.
            InitialiseGridStructure(response?.MissingVoyageData);
        }

        /// <summary>
        /// Initialise Additional columns.
        /// </summary>
        private void InitialiseAdditionalColumns()
        {
            // The column list is created on first use only, and later calls reuse the same
            // instance that the grid is bound to.
            if (_additionalColumns == null)
            {
                this.AdditionalColumns = new SpecialisedObservableCollection<BunkeringFuelAdditionalColumn>(this.NavigationContext);
            }

            if (_additionalColumns.Any())
            {
                // Dirty flags are cleared before the columns are removed, so dropping them is not
                // treated as a pending edit.
                this.AdditionalColumns.ForEach(a => a.ClearIsDirty());
                this.AdditionalColumns.Clear();
            }
        }

        /// <summary>
        /// Initialise Grid Columns for Edit and Read Only Mode.
        /// </summary>
        /// <param name="voyageData">Voyage details as in response for Missing data and read only mode.</param>
        private void InitialiseGridStructure(List<SEEMPVoyageDetail> voyageData)
        {
            // The columns are always emptied before new ones are added, which keeps repeated
            // refreshes from adding the same fuel column twice.
            InitialiseAdditionalColumns();
            this.AddAdditionalColumns(voyageData);
        }

        /// <summary>
        /// Sets the column data.
        /// </summary>
        private void SetAdditionalColumnsData()
        {
            // Nothing is done while there are no rows or no fuel columns, because there are no
            // values to map.
            if (this != null && this.Any() && this.AdditionalColumns != null && this.AdditionalColumns.Any())
            {
                foreach (var item in this)
                {
                    // The columns must be given to the row before SetValuesForColumns runs,
                    // because the values are filled in per column.
                    item.SetColumns(this.AdditionalColumns);
                    item.SetValuesForColumns();
                    // Filling the loaded values marks the row dirty, so the flag is cleared here.
                    // Otherwise a freshly loaded row would look edited.
                    item.ClearIsDirty();
                }
            }
        }

        /// <summary>
        /// Add Dynamic Additional Columns.
        /// </summary>
        /// <param name="voyageData">Voyage details as in response.</param>
        private void AddAdditionalColumns(List<SEEMPVoyageDetail> voyageData)
        {
            // No column is added unless at least one record carries attribute data. In that case
            // IsColumnLoaded keeps whatever value it had before.
            if (voyageData == null || !voyageData.Any(a => a.MissingVoyageAttributeData != null && a.MissingVoyageAttributeData.Any()))
            {
                return;
            }

            // Each fuel type appears once, keyed by PlkIdRobType. The first attribute seen for a
            // type supplies the column's vessel and name, and columns follow the order in which
            // types first appear. For example, records with types A, B and B, C give the columns
            // A, B, C.
            List<SEEMPVoageAttributeDetail> _fuelTypes = new List<SEEMPVoageAttributeDetail>();
            voyageData.ForEach(a =>
            {
                if (a.MissingVoyageAttributeData != null && a.MissingVoyageAttributeData.Any())
                {
                    a.MissingVoyageAttributeData.ForEach(m =>
                    {
                        if (!_fuelTypes.Any(f => f.PlkIdRobType == m.PlkIdRobType))
                        {
                            _fuelTypes.Add(m);
                        }
                    });
                }
            });

            foreach (var fuelType in _fuelTypes)
            {
                // The fuel type key serves as the column's Identifier and as its PlkId. An empty
                // or blank name gives an empty header.
                BunkeringFuelAdditionalColumn newColumn = new BunkeringFuelAdditionalColumn(NavigationContext)
                {
                    VesselId = fuelType.VesId,
                    Identifier = fuelType.PlkIdRobType,
                    PlkId = fuelType.PlkIdRobType,
                    PlkDescription = fuelType.PlkRobName,
                    PlkName = fuelType.PlkRobName,
                    Header = !string.IsNullOrWhiteSpace(fuelType.PlkRobName) ? fuelType.PlkRobName : string.Empty,
                    ContentTemplate = "VoyageDetailsFuelTemplate",
                    HeaderStyle = "VoyageDetailsHeaderStyle",
                    ContentEditTemplate = "VoyageDetailsEditFuelTemplate",
                    CellStyle = "VoyageDetailCellStyle",
                    MaxWidth = 80,
                    MinWidth = 60,
                    IsReadOnly = !IsMissingDataModeEnable
                };
                AdditionalColumns.Add(newColumn);
            }

            // Values are mapped only after every column has been added, so each row gets the full
            // set of columns at once.
            SetAdditionalColumnsData();
            // This is set only after the columns and row values are in place, so anything bound to
            // it sees a complete grid.
            IsColumnLoaded = true;
        }

        protected override bool ValidateItem(SEEMPVoyageDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Every row edit is accepted as valid at this level.
            return true;
        }

        /// <summary>
        /// Sets the dummy data.
        /// </summary>
        private void SetDummyData()
        {
            List<SEEMPVoyageDetail> details = new List<SEEMPVoyageDetail>
            {
                new SEEMPVoyageDetail()
                {
                    SvdAePwrOut = 500,
                    SvdAerunHrs = 66.00f,
                    SvdWindDir = 2.50m,
                    SvdWindForce = 3.50m,
                    SvdBall = (decimal)0.1,
                    SvdCargo = 82557,
                    Poslist = new SEEMPVoyageDetailTypes.Poslist
                    {
                        ChtChartererRef = "2363/ADAFE/TC/2016/2",
                        FromPortName = "Kimanis, Sabah",
                        ToPortName = "Eastern Boarding Ground B"
                    },
                    SvdPosDate2 = new DateTime(2017,1,12),
                    SvdDisEngine = 934.85f,
                    SvdLngFuelCons = (decimal)0.2,
                    SvdLngcargoFuelCons = (decimal)0.2,
                    SvdSludge = (float)0.3,
                    SvdDrft = (float)12.50,
                    SvdMePwrOut = 9765,
                    SvdMerunHrs = (float)66.00,
                    SvdNoRecs = 4,
                    SvdBoilFuelCons = (float)4.00,
                    SvdMeFuelCon = (float)114.40,
                    SvdPropEng = 100.00m,
                    SvdPropPitch = (float)4.67,
                    SvdSlip = (float)0.17,
                    SvdShftPwrOut = (float)0.500,
                    SvdShftRunHrs = (float)0.600,
                    SvdPosDate1 = new DateTime(2017,1,9),
                    SvdAeFuelCon = (float)7.80,
                    SvdAncHrs = (decimal)0.7,
                    SvdRevPer1000 = (float)370.50,
                    SvdVoyHrs = (float)66.00,
                    SvdTrmStrn = (float)0.800,
                    SvdTurbPwrOut = (float)0.900,
                    SvdTurbRunHrs = (float)0.100,
                    SvdDistPassage = (float)772.00,
                    IsSeapassage = true
                }
            };

            // The sample rows get the same 1-based Index as loaded rows.
            this.AddRange(details.Select(obj => new SEEMPVoyageDetailViewModel(obj, NavigationContext) { Index = details.IndexOf(obj) + 1 }).ToList());
        }

        /// <summary>
        /// Sets the dummy data.
        /// </summary>
        private void SetDummyDataForMissingDetails()
        {
            List<SEEMPVoyageDetail> details = new List<SEEMPVoyageDetail>
            {
                new SEEMPVoyageDetail()
                {
                    SvdAePwrOut = 500,
                    SvdAerunHrs = 66.00f,
                    SvdWindDir = 2.50m,
                    SvdWindForce = 3.50m,
                    SvdBall = (decimal)0.1,
                    SvdCargo = 82557,
                    Poslist = new SEEMPVoyageDetailTypes.Poslist
                    {
                        ChtChartererRef = "2363/ADAFE/TC/2016/2",
                        FromPortName = "Kimanis, Sabah",
                        ToPortName = "Eastern Boarding Ground B"
                    },
                    SvdPosDate2 = new DateTime(2017,1,12),
                    SvdDisEngine = 934.85f,
                    SvdLngFuelCons = (decimal)0.2,
                    SvdLngcargoFuelCons = (decimal)0.2,
                    SvdSludge = (float)0.3,
                    SvdDrft = (float)12.50,
                    SvdMePwrOut = 9765,
                    SvdMerunHrs = (float)66.00,
                    SvdNoRecs = 4,
                    SvdBoilFuelCons = (float)4.00,
                    SvdMeFuelCon = (float)114.40,
                    SvdPropEng = 100.00m,
                    SvdPropPitch = (float)4.67,
                    SvdSlip = (float)0.17,
                    SvdShftPwrOut = (float)0.500,
                    SvdShftRunHrs = (float)0.600,
                    SvdPosDate1 = new DateTime(2017,1,9),
                    SvdAeFuelCon = (float)7.80,
                    SvdAncHrs = (decimal)0.7,
                    SvdRevPer1000 = (float)370.50,
                    SvdVoyHrs = (float)66.00,
                    SvdTrmStrn = (float)0.800,
                    SvdTurbPwrOut = (float)0.900,
                    SvdTurbRunHrs = (float)0.100,
                    SvdDistPassage = (float)772.00,
                    IsSeapassage = true
                }
            };

            // The sample rows get the same 1-based Index as loaded rows.
            this.AddRange(details.Select(obj => new SEEMPVoyageDetailViewModel(obj, NavigationContext) { Index = details.IndexOf(obj) + 1 }).ToList());
        }

        /// <summary>
        /// Sets the data for missing details.
        /// </summary>
        /// <param name="missingFieldCategoryList">The missing field category list.</param>
        /// <param name="missingVoyageData">The missing voyage data.</param>
        private void SetDataForMissingDetails(List<SeempVoyageMissingField> missingFieldCategoryList, List<SEEMPVoyageDetail> missingVoyageData)
        {
            // Column visibility is set before the rows are created, so the grid has its columns in
            // place when the rows arrive.
            SetColumnVisibility(missingFieldCategoryList);

            // Each row marks a field as missing using the sea flag or the port flag of its
            // category, depending on whether that row is a sea passage.
            this.AddRange(missingVoyageData
                    .Select(
                    obj =>
                    new SEEMPVoyageDetailViewModel(obj, NavigationContext)
                    {
                        Index = missingVoyageData.IndexOf(obj) + 1,
                        SetCargoBallastMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.CargoAndBallast, obj.IsSeapassage),
                        SetEngineConsumptionMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.EngineConsumption, obj.IsSeapassage),
                        SetFuelConsumptionMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.FuelConsumption, obj.IsSeapassage),
                        SetMeAePwrOutMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.MeAePwrOut, obj.IsSeapassage),
                        SetRevolutionMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.Revolution, obj.IsSeapassage),
                        SetRunningHourMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.RunningHour, obj.IsSeapassage),
                        SetVoyDistanceMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.Distance, obj.IsSeapassage),
                        SetWindDirMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.WindDir, obj.IsSeapassage),
                        SetWindForceMissing = IsMissingByFieldType(missingFieldCategoryList, SeempMissingField.WindForce, obj.IsSeapassage)
                    }).ToList());

            // Rows added here forward their changes through ItemsPropertyChanged in the same way
            // as rows loaded by RefreshItems.
            this.ToList().ForEach(obj => obj.PropertyChanged += OnPropertyChanged);
        }

        /// <summary>
        /// Handles a property change on any row.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.ItemsPropertyChanged != null)
            {
                // The collection is passed as the sender, not the row that changed. A listener
                // that needs the row cannot get it from the sender.
                ItemsPropertyChanged(this, e);
            }
        }

        /// <summary>
        /// Checks whether the field is missing or not.
        /// </summary>
        /// <param name="missingFieldCategoryList">The missing field category list.</param>
        /// <param name="fieldType">Type of the field.</param>
        /// <param name="isSeapassage">if set to <c>true</c> [is seapassage].</param>
        /// <returns>Returns boolena value indicating whether the field at index is missing or not.</returns>
        private bool IsMissingByFieldType(List<SeempVoyageMissingField> missingFieldCategoryList, SeempMissingField fieldType, bool isSeapassage)
        {
            // If the list has more than one entry for the same field type, only the first entry is
            // used.
            var missingField = missingFieldCategoryList.FirstOrDefault(obj => obj.FieldType == fieldType);
            // A field type missing from the list counts as not missing, and so does a null sea or
            // port flag. Sea-passage rows read IsSeapassage, and all other rows read IsPort.
            return missingField != null ? isSeapassage ? missingField.IsSeapassage.GetValueOrDefault() : missingField.IsPort.GetValueOrDefault() : false;
        }

        private void SetColumnVisibility(List<SeempVoyageMissingField> missingFieldCategoryList)
        {
            // A column is shown whenever its category appears in the list at all, even if both its
            // sea and port flags are false or null.
            this.IsCargoBallastVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.CargoAndBallast);
            this.IsEngineConsumptionVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.EngineConsumption);
            this.IsFuelConsumptionVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.FuelConsumption);
            this.IsMeAePwrOutVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.MeAePwrOut);
            this.IsRevolutionVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.Revolution);
            this.IsRunningHourVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.RunningHour);
            this.IsVoyDistanceVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.Distance);
            this.IsWindDirVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.WindDir);
            this.IsWindForceVisible = missingFieldCategoryList.Any(obj => obj.FieldType == SeempMissingField.WindForce);
        }
        /// <summary>
        /// Releases the fuel columns and detaches every listener before the base class cleans up.
        /// </summary>
        public override void Cleanup()
        {
            if (this.AdditionalColumns != null)
            {
                // The columns are cleaned up before the reference is dropped, so any bindings they
                // hold are released.
                this.AdditionalColumns.Cleanup();
                this.AdditionalColumns = null;
            }

            if (this.ItemsPropertyChanged != null)
            {
                // Each subscriber is removed one at a time, and the event is then set to null, so
                // no outside listener stays attached to this collection.
                foreach (var handler in ItemsPropertyChanged.GetInvocationList())
                {
                    ItemsPropertyChanged -= (PropertyChangedEventHandler)handler;
                }
                ItemsPropertyChanged = null;
            }
            base.Cleanup();
        }
    }
}
