/*
 * Code-behind for the add-new-part-details view; the constructor only builds the XAML-defined
 * content, and the view has no logic of its own.
 */
using System.Windows;
using System.Windows.Controls;

namespace EvraTo.Framework.HotelDefectManager.View.Start.AddEditComponent.SubTabView
{
    /// <summary>
    /// Interaction logic for HdmAddNewPartDetailsView.xaml
    /// </summary>
    public partial class HdmAddNewPartDetailsView
    {
        #region Constructor

        public HdmAddNewPartDetailsView()
        {
            InitializeComponent();
        }

        #endregion
    }
}
