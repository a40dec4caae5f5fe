/*
 * WPF user control that loads its markup and counts page changes in the CurrentPageChanged text.
 */
using System;
using System.Windows.Controls;

namespace EvraTo.Framework.Vessel.View.Start.SubViews.Eforms
{
    public partial class EformAddEditView : UserControl
    {
        public EformAddEditView()
        {
            InitializeComponent();
        }

        private void PdfDocument_OnCurrentPageChanged(object sender, EventArgs e)
        {
            // Blank text resets the count to 0; otherwise the text is parsed and incremented, so
            // "3" becomes "4".
            var pageNumber = string.IsNullOrWhiteSpace(CurrentPageChanged.Text) ? 0 : int.Parse(CurrentPageChanged.Text) + 1;
            CurrentPageChanged.Text = pageNumber.ToString();
        }
    }
}
