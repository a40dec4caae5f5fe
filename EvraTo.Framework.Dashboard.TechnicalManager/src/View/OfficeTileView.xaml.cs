/*
 * A WPF UserControl whose constructor does nothing but load the content declared in its XAML.
 */
using CommonServiceLocator;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Dashboard.TechnicalManager.ViewModel;
using EvraTo.Framework.Resource;
using EvraTo.Framework.Resource.Controls;

namespace EvraTo.Framework.Dashboard.TechnicalManager.View
{
    public partial class OfficeTileView : UserControl
    {
        public OfficeTileView()
        {
            // Parses the compiled markup and assigns the x:Name fields, so any code that uses them
            // must run after this call.
            InitializeComponent();
        }
    }
}
