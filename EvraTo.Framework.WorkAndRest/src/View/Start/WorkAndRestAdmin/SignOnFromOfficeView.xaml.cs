/*
 * Code-behind for a WPF view; its constructor builds the interface from the XAML and does nothing
 * else.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.WorkAndRest.ViewModel;
using EvraTo.Framework.Resource;
using System.Windows;
using CommonServiceLocator;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for SignOnFromOfficeView.xaml
    /// </summary>
    public partial class SignOnFromOfficeView
    {
        public SignOnFromOfficeView()
        {
            // InitializeComponent parses the markup and wires named controls, so code relying on
            // them goes afterward.
            InitializeComponent();
        }
    }
}
