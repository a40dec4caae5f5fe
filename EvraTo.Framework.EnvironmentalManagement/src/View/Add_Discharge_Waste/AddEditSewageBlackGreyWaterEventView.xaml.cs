using System.Windows.Controls;

namespace EvraTo.Framework.EnvironmentalManagement.View.Add_Discharge_Waste
{
    /// <summary>
    /// View for adding or editing a black or grey water sewage discharge event.
    /// </summary>
    public partial class AddEditSewageBlackGreyWaterEventView : UserControl
    {
        /// <summary>
        /// Markup and bindings live in the XAML; the data context is supplied by whoever hosts this
        /// view.
        /// </summary>
        public AddEditSewageBlackGreyWaterEventView()
        {
            // Must run first: it builds the named controls from the XAML, so they are null before
            // it.
            InitializeComponent();
        }
    }
}
