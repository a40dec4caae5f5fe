/*
 * A "COVERED PORTS" tab that hosts a covered-ports collection for the company in its parameter. In
 * design mode the constructor fills it with one sample port. Refresh stores the parameter and
 * calls CallSetURL. It builds the collection on first use, then points it at the company and
 * reloads it. OnSelected repeats CallSetURL for the stored parameter, and Cleanup tears the
 * collection down.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer.CoveredPorts
{
    using EvraTo.Contracts.DtoClasses;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services.Default;

    public partial class CompanyMaitainerCommonCoveredPortsViewModel : TabItemViewModel<CompanyMaintainerParameterWrapper>
    {
        /// <summary>
        /// Kept so that OnSelected can re-run CallSetURL for the last company shown.
        /// </summary>
        CompanyMaintainerParameterWrapper _currentParameter;
        public CompanyMaitainerCommonCoveredPortsViewModel() : base(NavigationContext.DesignContext(), "COVERED PORTS", false)
        {
            if (this.IsInDesignMode)
            {
                this.CoveredPorts = new CommonCoveredPortsCollectionViewModel(this.NavigationContext, "AAGA00070965", false);
                this.CoveredPorts.Add(new CompanyPortsViewModel(new CompanyPorts() { PortName = "JNPT", PortCountryDesc = "India",  }, this.NavigationContext));
            }
        }

        private CommonCoveredPortsCollectionViewModel _coveredPorts;
        public override void Refresh(CompanyMaintainerParameterWrapper parameter)
        {
            // A null parameter or entity is ignored, leaving the previous state in place.
            if (parameter != null && parameter.Entity != null)
            {
                this._currentParameter = parameter;
                CallSetURL(parameter);
                var companyId = parameter.Entity.CmpId;
                var isFromCompanyMaintainer = parameter.IsFromCompanyMaintainer;
                // With a blank company id the parameter is still stored and the URL set, but no
                // ports load.
                if (!string.IsNullOrWhiteSpace(companyId))
                {
                    if (this.CoveredPorts == null)
                    {
                        // IsFromCompanyMaintainer is passed as the read-only flag, so true
                        // disables mapping and unmapping. It is used only at creation; later
                        // parameters with a different flag do not change it.
                        this.CoveredPorts = new CommonCoveredPortsCollectionViewModel(this.NavigationContext, companyId, isFromCompanyMaintainer);
                    }

                    // A reused collection is pointed at the new company before it reloads.
                    this.CoveredPorts.CompanyId = companyId;
                    this.CoveredPorts.Refresh();
                }
            }
        }

        protected override void OnSelected()
        {
            if (_currentParameter != null && _currentParameter.Entity != null)
            {
                CallSetURL(_currentParameter);
            }
            base.OnSelected();
        }

        public override void Cleanup()
        {
            if (this.CoveredPorts != null)
            {
                this.CoveredPorts.Cleanup();
                // Nulling it makes the next Refresh build a fresh collection.
                this.CoveredPorts = null;
            }

            _currentParameter = null;
            base.Cleanup();
        }

        public CommonCoveredPortsCollectionViewModel CoveredPorts
        {
            get { return _coveredPorts; }
            set
            {
                _coveredPorts = value;
                RaisePropertyChanged(() => CoveredPorts);
            }
        }
    }
}
