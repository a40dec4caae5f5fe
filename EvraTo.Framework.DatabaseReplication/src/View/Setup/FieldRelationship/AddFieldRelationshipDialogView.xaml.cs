/*
 * Code-behind for a WPF user control that only loads its XAML-defined layout and adds no logic of
 * its own.
 */
using System.Windows.Controls;
namespace EvraTo.Framework.DatabaseReplication.View.Setup.FieldRelationship
{
    /// <summary>
    /// Interaction logic for AddFieldRelationshipDialogView.xaml
    /// </summary>
    public partial class AddFieldRelationshipDialogView : UserControl
    {
        #region Constructor

        public AddFieldRelationshipDialogView()
        {
            // Builds the elements declared in the XAML.
            InitializeComponent();
        }

        #endregion
    }
}
