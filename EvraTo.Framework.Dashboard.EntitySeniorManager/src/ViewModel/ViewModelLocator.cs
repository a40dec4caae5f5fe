using GalaSoft.MvvmLight;
using GalaSoft.MvvmLight.CommandWpf;
using GalaSoft.MvvmLight.Messaging;
using CommonServiceLocator;
using Unity;
using System.ComponentModel;
using EvraTo.Framework.Common.Model.Dashboards;

namespace EvraTo.Framework.Dashboard.EntitySeniorManager.ViewModel
{
    /// <summary>
    /// This class contains static references to all the view models in the
    /// application and provides an entry point for the bindings.
    /// <para>
    /// Use the <strong>mvvmlocatorproperty</strong> snippet to add ViewModels
    /// to this locator.
    /// </para>
    /// <para>
    /// In Silverlight and WPF, place the ViewModelLocator in the App.xaml resources:
    /// </para>
    /// <code>
    /// &lt;Application.Resources&gt;
    ///     &lt;vm:ViewModelLocator xmlns:vm="clr-namespace:EvraTo.Framework.Dashboard.EntitySeniorManager.ViewModel"
    ///                                  x:Key="Locator" /&gt;
    /// &lt;/Application.Resources&gt;
    /// </code>
    /// <para>
    /// Then use:
    /// </para>
    /// <code>
    /// DataContext="{Binding Source={StaticResource Locator}, Path=ViewModelName}"
    /// </code>
    /// <para>
    /// You can also use Blend to do all this with the tool's support.
    /// </para>
    /// <para>
    /// See http://www.galasoft.ch/mvvm
    /// </para>
    /// </summary>
    public class ViewModelLocator
    {
        /// <summary>
        /// The container.
        /// </summary>
        private static IUnityContainer _container;

        /// <summary>
        /// Gets the container.
        /// </summary>
        /// <value>
        /// The container.
        /// </value>
        private static IUnityContainer Container
        {
            get
            {
                // The container is looked up from the service locator on first use and cached;
                // ServiceLocator must be configured before any binding reads a view model, or this
                // throws.
                return _container ??
                       (_container = ServiceLocator.Current.GetInstance<IUnityContainer>());
            }
        }

        /// <summary>
        /// Gets the entity senior management start view model.
        /// </summary>
        /// <value>
        /// The entity senior management start view model.
        /// </value>
        public static EntitySeniorMgmtStartViewModel EntitySeniorMgmtStart
        {
            get
            {
                // Each read resolves again, so whether bindings share one start view model depends
                // on how it is registered in the container.
                return Container.Resolve<EntitySeniorMgmtStartViewModel>();
            }
        }
    }
}
