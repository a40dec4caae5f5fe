/*
 * WPF user control whose constructor only builds its XAML-declared content and sets no data
 * context or handlers in code.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Unity;
using EvraTo.Framework.Common;
using ViewModelBase = GalaSoft.MvvmLight.ViewModelBase;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for ComponentSpareSideDetailsView.xaml
    /// </summary>
    public partial class ComponentSpareSideDetailsView : UserControl
    {
        public ComponentSpareSideDetailsView()
        {
            // Loads and connects the markup, creating the declared child controls; anything
            // touching them belongs after this call.
            InitializeComponent();
        }
    }
}
