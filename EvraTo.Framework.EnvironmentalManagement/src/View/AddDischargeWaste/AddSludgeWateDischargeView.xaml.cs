/*
 * Code-behind for a WPF user control whose only behaviour is building its interface from the
 * paired XAML markup when constructed.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using Unity;
using Telerik.Windows;
using Telerik.Windows.Controls.GridView;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Module;
using EvraTo.Framework.Resource.Controls;
using GalaSoft.MvvmLight.Messaging;
using Telerik.Windows.Documents.Core.FormatProviders;

namespace EvraTo.Framework.EnvironmentalManagement.View.AddDischargeWaste
{
    /// <summary>
    /// Interaction logic for AddSludgeWateDischargeView.xaml
    /// </summary>
    public partial class AddSludgeWateDischargeView : UserControl
    {
        public AddSludgeWateDischargeView()
        {
            // Loads the markup and wires its named elements, so the control shows nothing if this
            // call is removed or skipped.
            InitializeComponent();
        }
    }
}
