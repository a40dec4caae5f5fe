#region Using Directives

using System.Windows.Controls;

#endregion

namespace EvraTo.Framework.DatabaseReplication.View.Setup.FieldRelationship
{
    /// <summary>
    /// Field relationship list view.
    /// </summary>
    public partial class FieldRelationshipListView : UserControl
    {
        /// <summary>
        /// Field relationship list view constructor.
        /// </summary>
        public FieldRelationshipListView()
        {
            // Loads the paired XAML and assigns the named fields, such as
            // GridViewFieldRelationshipList. These stay null until this call, so any setup code
            // must come after it.
            this.InitializeComponent();
        }
    }
}
