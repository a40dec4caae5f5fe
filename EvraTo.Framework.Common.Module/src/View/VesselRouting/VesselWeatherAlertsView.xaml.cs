/*
 * Code-behind for the weather alerts view whose constructor only calls InitializeComponent to load
 * its XAML; it holds no further state or event handling.
 */
using System.Windows;
using EvraTo.Framework.Resource;
using Unity;
using CefSharp.Wpf;
using Microsoft.Practices.Prism;

namespace EvraTo.Framework.Common.Module.View.VesselRouting
{
    /// <summary>
    /// Interaction logic for VesselWeatherAlertsView.xaml
    /// </summary>
    public partial class VesselWeatherAlertsView
    {
        #region Constructors

        public VesselWeatherAlertsView()
        {
            this.InitializeComponent();
        }

        #endregion
    }
}
