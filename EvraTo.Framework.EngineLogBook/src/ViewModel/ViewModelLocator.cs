using GalaSoft.MvvmLight.Ioc;

using CommonServiceLocator;

namespace EvraTo.Framework.EngineLogBook.ViewModel
{
    /// <summary>
    /// This class contains static references to all of the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ViewModelLocator"/> class.
        /// </summary>
        public ViewModelLocator()
        {
            // Replaces the global locator provider with SimpleIoc, which affects every later
            // ServiceLocator.Current lookup in the process.
            ServiceLocator.SetLocatorProvider(() => SimpleIoc.Default);

            // Must follow setting the provider so that Main resolves from the same container.
            SimpleIoc.Default.Register<MainViewModel>();
        }

        public MainViewModel Main
        {
            get { return ServiceLocator.Current.GetInstance<MainViewModel>(); }
        }

        /// <summary>
        /// Cleans up all the resources.
        /// </summary>
        public static void Cleanup()
        {
        }
    }
}
