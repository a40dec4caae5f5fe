/*
 * Code-behind for a WPF user control that adds no logic beyond its constructor.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Resource.Model;
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HazOcs.View.EventDetails
{
    public partial class EnvironmentSubTabView : UserControl
    {   
        public EnvironmentSubTabView()
        {
            // Builds the control's content from its paired XAML; named elements exist only after
            // this call.
            InitializeComponent();
        }        
    }
}
