namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Start.Component.ImportComponent
{
    using System.Collections.Generic;
    using System.Threading;
    using System.Threading.Tasks;
    using EvraTo.Framework.Common.Module.ViewModel.Data;
    using EvraTo.Framework.Common.Module.ViewModelBase;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.Services.Default;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// Editable list of imported components. Items are added by callers, not loaded, so a refresh
    /// fetches nothing.
    /// </summary>
    public class ImportComponentEditableCollection : BaseEditableCollection<ImportComponentDetailViewModel>
    {
        #region Constructor

        public ImportComponentEditableCollection(INavigationContext navigationContext) : base(navigationContext)
        {
        }

        public ImportComponentEditableCollection() : base(EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext())
        {
            if (IsInDesignMode)
            {
            }
        }

        #endregion

        /// <summary>
        /// This function is used to refresh collection items.
        /// </summary>
        /// <returns></returns>
        public override Task RefreshItems(CancellationToken token)
        {
            // Returns a completed task at once, leaving the current items untouched.
            return Task.FromResult<ImportComponentDetailViewModel>(null);
        }

        /// <summary>
        /// This function is called to create new model
        /// </summary>
        public override object Create()
        {
            return base.Create();
        }

        protected override void UpdateItem(ImportComponentDetailViewModel item)
        {
            base.UpdateItem(item);
        }

        /// <summary>
        /// Clears the item's dirty state before the base restores the old values, so a cancelled
        /// edit does not leave it marked as changed.
        /// </summary>
        protected override void Cancel(ImportComponentDetailViewModel item, IDictionary<string, object> oldValues)
        {
            if (item != null)
            {
                item.ClearIsDirty();
            }
            base.Cancel(item, oldValues);
        }

        /// <summary>
        /// Validates an item
        /// </summary>
        /// <param name="item">Item to be validated.</param>
        /// <param name="oldValues">Old values for the properties on the model.</param>
        /// <returns>True if the property is valid.</returns>
        protected override bool ValidateItem(ImportComponentDetailViewModel item, IDictionary<string, object> oldValues)
        {
            // Every item passes; no per-item rules are applied in this list.
            return true;
        }
    }

}
