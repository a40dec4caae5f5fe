/*
 * Code-behind for a user control that has no logic of its own; its constructor only builds the
 * visual tree declared in the paired XAML file.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Resource.Manager;
using System.Windows;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media.Animation;
using EvraTo.Framework.Resource;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.Component.ImportComponent
{
    /// <summary>
    /// Interaction logic for ImportComponentView.xaml
    /// </summary>
    public partial class ImportComponentView : UserControl
    {
        public ImportComponentView()
        {
            // This call creates the elements from the markup, so it must run before any code
            // touches them.
            this.InitializeComponent();
        }
    }
}
