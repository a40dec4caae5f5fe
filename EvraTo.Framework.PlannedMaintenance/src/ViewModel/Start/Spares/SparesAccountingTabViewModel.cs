namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Spares
{
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.Module.Patterns.Tabs;
    using EvraTo.DataServices.Shared.Contracts;
    using EvraTo.Framework.Common.ViewModel;
    using Telerik.Windows.Documents.Spreadsheet.Theming.NamedStyles;
    using EvraTo.DataServices.Shared;

    /// <summary>
    /// The Spare Accounting tab
    /// </summary>
    public class SparesAccountingTabViewModel : TabItemViewModel
    {

        /// <summary>
        /// Initializes a new instance of the <see cref="SparesAccountingTabViewModel"/> class.
        /// </summary>        
        public SparesAccountingTabViewModel(INavigationContext navigtionContext) : base(navigtionContext, "ACCOUNTING", true, false)
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="SparesAccountingTabViewModel"/> class.
        /// </summary>
        public SparesAccountingTabViewModel() : base(NavigationContext.DesignContext(), "ACCOUNTING", false)
        {           
            
        }                  
    }
}
