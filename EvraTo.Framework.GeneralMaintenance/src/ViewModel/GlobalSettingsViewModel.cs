/*
 * Page-level view model for the global settings screen, titled and given an icon through the base
 * constructor, that owns a GlobalSettingCollectionViewModel. The collection is created on the
 * first Refresh with this page's navigation context and reloaded on each Refresh. Cleanup cleans
 * the collection and drops it, so a later Refresh builds a new one.
 */
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services.Default;
using EvraTo.Framework.Common.Model.Icons;
using System.ComponentModel;

namespace EvraTo.Framework.GeneralMaintenance.ViewModel
{
    public class GlobalSettingsViewModel : BaseNavigationViewModel, INotifyPropertyChanged
    {
        #region Fields

        private GlobalSettingCollectionViewModel _globalSettinglist;
        #endregion Fields

        #region Properties

        public GlobalSettingCollectionViewModel GlobalSettingList
        {
            get
            {
                return this._globalSettinglist;
            }
            set
            {
                // Set raises change notification, so bound views pick up a new or nulled
                // collection.
                base.Set(() => this.GlobalSettingList, ref this._globalSettinglist, value);
            }
        }
        #endregion Properties

        /// <summary>
        /// Initializes a new instance of the <see cref="GlobalSettingsViewModel"/> class.
        /// </summary>

        public GlobalSettingsViewModel() : base("Global Settings", "Global Settings", new ResourceIcon("MaintenanceGeometry"))
        {
            // In the designer, a design-time navigation context backs the collection, whose own
            // constructor supplies sample rows.
            if (this.IsInDesignMode)
            {
                var navigationContext = EvraTo.Framework.Common.Services.Default.NavigationContext.DesignContext();
              
                if (this.GlobalSettingList == null)
                {
                    this.GlobalSettingList = new GlobalSettingCollectionViewModel(navigationContext);
                }

            }
        }
        /// <summary>
        /// Refreshes the specified parameter.
        /// </summary>
        /// <param name="parameter">The parameter.</param>
        protected override void Refresh(object parameter)
        {
            if (this.GlobalSettingList == null)
            {
                this.GlobalSettingList = new GlobalSettingCollectionViewModel(this.NavigationContext);
            }
            this.GlobalSettingList.Refresh();
            
        }

        /// <summary>
        /// Cleanups this instance.
        /// </summary>
        public override void Cleanup()
        {
            if (this.GlobalSettingList != null)
            {
                // The collection's Cleanup detaches its item handlers before the reference is
                // dropped.
                this.GlobalSettingList.Cleanup();
                this.GlobalSettingList = null;
            }
            base.Cleanup();
        }
    }
}
