/*
 * Exposes the Configuration main view model to views through a static locator that fetches the
 * Unity container from the common service locator once and resolves MainViewModel from it on every
 * read; MainViewModel holds a tab collection that Cleanup releases.
 */
using CommonServiceLocator;
using Unity;
using EvraTo.Framework.Common.Model.Icons;
using EvraTo.Framework.Common.Module.Patterns.Tabs;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Configuration.ViewModel
{
    public static class ConfigViewModelLocator
    {
        private static IUnityContainer _container;
        /// <summary>
        /// Cached after the first lookup, so ServiceLocator.Current must be configured before
        /// MainViewModel is first read.
        /// </summary>
        private static IUnityContainer Container => _container ?? (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
        public static MainViewModel MainViewModel => Container.Resolve<MainViewModel>();

        static ConfigViewModelLocator()
        {
            ServiceRegistry.RegisterDesignTimeServices();
        }
    }

    public class MainViewModel : BaseNavigationViewModel
    {
        private TabCollectionViewModel _items;
        public TabCollectionViewModel Items
        {
            get { return _items; }
            set { Set(() => Items, ref _items, value); }
        }

        public MainViewModel() : base("Configuration", "Configuration", new ResourceIcon("ConfigurationGeometry"))
        {
        }

        protected override void Initialise()
        {
            base.Initialise();
        }

        public override void Cleanup()
        {
            // Clean up any resources being used.
            if (Items != null)
            {
                Items.Cleanup();
                // Clearing the reference means a repeated Cleanup skips the already cleaned
                // collection.
                Items = null;
            }
            base.Cleanup();
        }
    }
}
