/*
 * WPF code-behind whose constructor only loads the view's XAML; any behaviour comes from the
 * markup.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.WorkAndRest.ViewModel;
using EvraTo.Framework.Resource;
using System.Windows;
using CommonServiceLocator;

namespace EvraTo.Framework.WorkAndRest.View.Start.WorkAndRestAdmin
{
    /// <summary>
    /// Interaction logic for SignOnCreateNewView.xaml
    /// </summary>
    public partial class SignOnCreateNewView
    {
        public SignOnCreateNewView()
        {
            // Named elements stay null until InitializeComponent runs, so keep any added setup
            // after this line.
            InitializeComponent();
        }
    }
}
