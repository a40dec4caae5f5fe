/*
 * Defines a WPF user control whose constructor builds the visual tree declared in its XAML markup.
 */
using Newtonsoft.Json;
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using EvraTo.Contracts;
using EvraTo.Framework.Common.Module.ViewModel.CommonCopyJobToVessel;
using EvraTo.Framework.Resource;
using Utilities = EvraTo.Framework.Resource.Utilities;

namespace EvraTo.Framework.Common.Module.View.CommonCopyJobToVessel
{
    /// <summary>
    /// Interaction logic for CommonJobDetailsStepView.xaml
    /// </summary>
    public partial class CommonJobDetailsStepView : UserControl
    {
        public CommonJobDetailsStepView()
        {
            // Loads the compiled XAML and connects its named elements, so it must run before any
            // code uses them.
            InitializeComponent();
        }
    }
}
