/*
 * Code-behind for a WPF UserControl whose layout and bindings are all defined in its paired XAML.
 * The class adds nothing beyond loading that markup. It sets no DataContext, so its bindings
 * resolve against the DataContext it inherits from its parent element.
 */
using System.Windows;
using System.Windows.Controls;
using Unity;
using CommonServiceLocator;

using View = EvraTo.Framework.Common.View;
using VGridView = EvraTo.Framework.Resource.Controls.VGridView;
using VGridViewNumericColumn = EvraTo.Framework.Resource.Controls.VGridViewNumericColumn;
using VGridViewTemplateColumn = EvraTo.Framework.Resource.Controls.VGridViewTemplateColumn;
using VToolbar = EvraTo.Framework.Resource.Controls.VToolbar;
using VAutoCompleteBox = EvraTo.Framework.Resource.Controls.VAutoCompleteBox;
using EvraTo.Framework.PlannedMaintenance.ViewModel;
using Common = EvraTo.Framework.Common;
using VStorage = EvraTo.Framework.Resource.Controls.Storage;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using System.Windows.Controls.Primitives;
using SD.LLBLGen.Pro.ORMSupportClasses;
using EvraTo.DataServices.ShipSure.DAL.EntityClasses;
using EvraTo.DataServices.ShipSure.DAL.HelperClasses;

namespace EvraTo.Framework.PlannedMaintenance.View.Start.WorkBasket
{
    /// <summary>
    /// Interaction logic for AcknowledgeRejectedRWDTabView.xaml
    /// </summary>
    public partial class AcknowledgeRejectedRWDTabView : UserControl
    {
        public AcknowledgeRejectedRWDTabView()
        {
            // Loads the compiled markup and assigns named elements to their fields, so any code
            // that uses those elements must run after this call.
            InitializeComponent();
        }
    }
}
