/*
 * Loads the auxiliary descriptions attached to one transaction, identified by its GltId, and shows
 * them read-only together with flags telling which auxiliaries apply. Nothing is fetched on
 * construction. GetDescriptions loads the details once, using the entity-level service call for
 * corporate companies and the ordinary one otherwise. Flags either come from a constructor or,
 * when none were given, are derived from the loaded details. IsAnyAuxiliaryAvailable reads those
 * flags and is re-announced after each load so that bindings refresh. The parameterless
 * constructor gives the designer fixed flags and sample descriptions.
 */
using System.Threading.Tasks;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Module.ViewModelBase;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations.Accounts;

namespace EvraTo.Framework.Common.Module.ViewModel.AuxiliaryControls
{
    /// <summary>
    ///  Auxiliaries readonly viewmodel for read only control
    /// </summary>
    public partial class AuxiliariesReadOnlyViewModel : BaseViewModel
    {
        #region Members

        /// <summary>
        /// Chooses which service call GetDescriptions makes: Corporate uses the entity lookup, and
        /// every other value uses the ordinary lookup.
        /// </summary>
        private readonly AccountingCompanyType _accCompanyType;
        /// <summary>
        /// GltId of the transaction
        /// </summary>
        private readonly string _gltId;

        /// <summary>
        /// Flag to avoid multiple calls to server
        /// </summary>
        private bool _isLoaded;

        /// <summary>
        /// Heading name to be used in UI
        /// </summary>
        private readonly string _auxiliaryHeading;

        /// <summary>
        /// Flags of auxiliaries applicable for the transaction
        /// </summary>
        private ApplicableAccountAuxiliariesViewModel _flags;

        /// <summary>
        /// Descriptions of auxiliaries applicable for the transaction
        /// </summary>
        private AuxiliaryDetailViewModel _auxiliaryDetailsResult;

        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public AuxiliariesReadOnlyViewModel(string gltId, INavigationContext context,
            string heading, AccountingCompanyType accCompanyType) : base(context)
        {
            // Only the inputs are stored; the server is not contacted until GetDescriptions runs.
            _gltId = gltId;
            _auxiliaryHeading = heading;
            _accCompanyType = accCompanyType;
        }

        /// <summary>
        /// Constructor for a transaction whose applicable auxiliaries are already known: the given
        /// flags are kept and are not derived again from the loaded details.
        /// </summary>
        public AuxiliariesReadOnlyViewModel(ApplicableAccountAuxiliariesViewModel flags, string gltId, INavigationContext context,
            string heading, AccountingCompanyType accCompanyType) : this(gltId, context, heading, accCompanyType)
        {
            // A non-null value here stops GetDescriptions from replacing the flags with ones
            // derived from the details.
            _flags = flags;
        }

        /// <summary>
        /// Design mode constructor
        /// </summary>
        public AuxiliariesReadOnlyViewModel() : this(
            new ApplicableAccountAuxiliariesViewModel
            {
                AuxClaims = true,
                AuxSeasonal = true,
                AuxNationality = true,
                AuxRank = true,
                AuxVessel = true,
                AuxGeneral1 = true,
                AuxGeneral3 = true
            }, null, Services.Default.NavigationContext.DesignContext(), "Test Credit", AccountingCompanyType.Ship)
        {
            // The sample details are only created in design mode; otherwise AuxiliaryDetailsResult
            // stays null until a load.
            if (IsInDesignMode)
            {
                AuxiliaryDetailsResult = new AuxiliaryDetailViewModel(NavigationContext)
                {
                    ClaimsDescription = "Cargo gas compressor damage",
                    SeasonalDescription = "5.1 WAGES AND SOCIAL CHARGES FOR CREW",
                    NationalityDescription = "Australia",
                    CrewRankDescription = "Apprentice (Restaurant)",
                    VesselName = "PHOENIX BETA",
                    General1Description = "BANK CHARGES",
                    General3Description = "Radio Traffic Owners"
                };               
            }
        }

        #endregion

        #region GetDescriptions
        /// <summary>
        /// To get descriptions of applicable auxiliaries
        /// </summary>
        public async Task GetDescriptions()
        {
            // Once a load has completed, later calls return at once without contacting the server.
            if (!_isLoaded)
            {
                // AddIsBusy is paired with RemoveIsBusy in the finally block, so the busy state is
                // released even when the service call throws.
                AddIsBusy();
                try
                {

                // The current token is released and a new one is created for this load, and that
                // new token goes to the service call.
                ReleaseCurrentCancelationToken();
                var cancelToken = CreateCurrentCancelationToken();

                // Corporate companies read details through GetEntityAuxiliaryDetailByGltId, and
                // all other company types use GetAuxiliaryDetailByGltId; both branches then build
                // the same view models.
                if (_accCompanyType == AccountingCompanyType.Corporate)
                {
                    var auxiliaryDetailsEntity =
                    await VMService.DataService.AccountsServiceCoreAPI.GetEntityAuxiliaryDetailByGltId(_gltId, cancelToken);
                    // A null result leaves AuxiliaryDetailsResult and Flags untouched, yet the
                    // load still counts as done.
                    if (auxiliaryDetailsEntity != null)
                    {
                        AuxiliaryDetailsResult = new AuxiliaryDetailViewModel(auxiliaryDetailsEntity, NavigationContext);
                        // Flags are derived from the details only when none were supplied to a
                        // constructor or set earlier.
                        if (_flags == null)
                        {
                            Flags = new ApplicableAccountAuxiliariesViewModel(AuxiliaryDetailsResult,
                                NavigationContext, _accCompanyType);

                        }
                    }
                }
                else
                {
                    var auxiliaryDetailsEntity =
                        await VMService.DataService.AccountsServiceCoreAPI.GetAuxiliaryDetailByGltId(_gltId, cancelToken);
                    if (auxiliaryDetailsEntity != null)
                    {
                        AuxiliaryDetailsResult = new AuxiliaryDetailViewModel(auxiliaryDetailsEntity, NavigationContext);
                        if (_flags == null)
                        {
                            Flags = new ApplicableAccountAuxiliariesViewModel(AuxiliaryDetailsResult,
                                NavigationContext, _accCompanyType);

                        }
                    }
                }

                // Raised by hand because the Flags setter does not announce this derived property.
                RaisePropertyChanged(() => IsAnyAuxiliaryAvailable);
                }
                finally
                {
                    RemoveIsBusy();
                }
                // Set after the finally block, so an exception skips it and a later call tries the
                // load again.
                _isLoaded = true;
            }
        }
        #endregion

        #region Properties
        /// <summary>
        /// Property to track whether there is any auxiliaries available
        /// </summary>
        public bool IsAnyAuxiliaryAvailable
        {
            get
            {
                // Example: with only Hfmc3 true, the result is true; with Flags null, or with none
                // of the listed flags true, it is false.
                if (Flags != null && (Flags.Aux7 == true ||
                                  Flags.Aux8 == true ||
                                  Flags.Aux9 == true ||
                                  Flags.AuxClaims == true ||
                                  Flags.AuxGeneral1 == true ||
                                  Flags.AuxGeneral3 == true ||
                                  Flags.AuxNationality == true ||
                                  Flags.AuxRank == true ||
                                  Flags.AuxSeasonal == true ||
                                  Flags.AuxVessel == true ||
                                  Flags.Expense == true ||
                                  Flags.Project == true ||
                                  Flags.Vessel == true ||
                                  Flags.Group == true ||
                                  Flags.Department == true ||
                                  Flags.Employee == true ||
                                  Flags.Hfmc1 == true ||
                                  Flags.Hfmc3 == true))
                    return true;

                return false;
            }
        }

        #endregion

        #region Cleanup
        /// <summary>
        /// Explicitly cleans up the resources being used.
        /// </summary>
        public override void Cleanup()
        {
            // Child view models are cleaned up before the references are dropped; the fields are
            // cleared directly, so no change notifications are raised.
            if (_flags != null)
            {
                _flags.Cleanup();
                _flags = null;
            }

            if (_auxiliaryDetailsResult != null)
            {
                _auxiliaryDetailsResult.Cleanup();
                _auxiliaryDetailsResult = null;
            }

            base.Cleanup();
        }
        #endregion

        /// <summary>
        /// The setter only raises its own PropertyChanged; GetDescriptions raises
        /// IsAnyAuxiliaryAvailable itself after loading.
        /// </summary>
        public ApplicableAccountAuxiliariesViewModel Flags
        {
            get { return _flags; }
            set
            {
                _flags = value;
                RaisePropertyChanged(() => Flags);
            }
        }

        /// <summary>
        /// Filled by GetDescriptions, or by the design-mode constructor.
        /// </summary>
        public AuxiliaryDetailViewModel AuxiliaryDetailsResult
        {
            get { return _auxiliaryDetailsResult; }
            set
            {
                _auxiliaryDetailsResult = value;
                RaisePropertyChanged(() => AuxiliaryDetailsResult);
            }
        }
    }
}
