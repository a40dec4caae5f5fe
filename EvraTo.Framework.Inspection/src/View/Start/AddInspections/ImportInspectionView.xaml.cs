/*
 * Code-behind for a WPF user control whose constructor only builds the content declared in its
 * XAML.
 */
using System.Windows;
using System.Windows.Controls;
using EvraTo.Framework.Common;
using EvraTo.Framework.Common.Extensions;
using EvraTo.Framework.Common.Module.Helper.Data;

namespace EvraTo.Framework.Inspection.View.Start.AddInspections
{
    public partial class ImportInspectionView : UserControl
    {
        public ImportInspectionView()
        {
            InitializeComponent();
        }
    }
}
