/*
 * A placeholder editable collection of DummyEntityViewModel rows that loads no data. Refreshes
 * finish at once, edited rows get no handling, and Create returns a new blank row bound to the
 * navigation context.
 */
using System.Threading;
using System.Threading.Tasks;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{ 
    public class ConditionJobEditableViewModel : BaseEditableCollection<DummyEntityViewModel>
    {
        #region Constructor
        public ConditionJobEditableViewModel(INavigationContext context) : base(context)
        {
            // The navigation constructor runs a refresh straight away; the designer constructor
            // does not.
            Refresh();
        }
        public ConditionJobEditableViewModel() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        #region Override Methods

        protected override void UpdateItem(DummyEntityViewModel item)
        {
        }

        public override object Create()
        {
            return new DummyEntityViewModel(NavigationContext);
        }

        public override Task RefreshItems(CancellationToken token)
        {
            // Completes immediately and loads nothing.
            return Task.FromResult<DummyEntityViewModel>(null);
        }

        public override async void Refresh()
        {
            base.Refresh();
            
        }
 
        #endregion

    }
}
