/*
 * Code-behind for a WPF user control with no logic of its own: the constructor only builds the
 * view from its XAML markup, and none of the imported namespaces is used here.
 */
using Telerik.Windows.Controls;
using EvraTo.Framework.Common.Module.ViewModel;
using EvraTo.Framework.Resource.Controls;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interop;
using SD.LLBLGen.Pro.ORMSupportClasses;
using Microsoft.Practices.Prism.Regions;
using CommonServiceLocator;

namespace EvraTo.Framework.Common.Module.View.EnvironmentManagement
{
	/// <summary>
	/// Interaction logic for MapOdsGasLandedItemsView.xaml
	/// </summary>
	public partial class MapOdsGasLandedItemsView : UserControl
	{
        #region Constructor
        public MapOdsGasLandedItemsView()
        {
            // Loads the XAML-declared elements; any added constructor code that touches them must
            // come after this call.
            InitializeComponent();
        }
        
        #endregion
	}
}
