/*
 * Code-behind for the position list tab. It opens hyperlinks through the shared helper, and it
 * copies the map's visible geographic bounds into the TextGeo text box, holding those copies back
 * while a mouse button is down on the map.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Navigation;
using EvraTo.Framework.Resource.Helpers;

namespace EvraTo.Framework.PositionList.View.Start.PositionList
{
    /// <summary>
    /// Interaction logic for PositionListTabView.xaml
    /// </summary>
    public partial class PositionListTabView : UserControl
    {
        /// <summary>
        /// True between a mouse down and the next mouse up on the map; while set, bound updates are
        /// skipped.
        /// </summary>
        private bool _mouseDown = false;

        public PositionListTabView()
        {
            InitializeComponent();
        }

        private void Hyperlink_OnRequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            HyperlinkHelper.ProcessHyperlink((Hyperlink)sender);
        }

        private void MyRadMap_OnMouseDown(object sender, MouseButtonEventArgs e)
        {
            _mouseDown = true;
        }

        private void MyRadMap_OnMouseUp(object sender, MouseButtonEventArgs e)
        {
            _mouseDown = false;
            // Updates during the drag were suppressed, so the final bounds are written once here
            // after the flag clears.
            MyRadMap_UpdateLocationBounds(sender, e);
        }

        private void MyRadMap_UpdateLocationBounds(object sender, EventArgs e)
        {
            if (_mouseDown) return;

            // Written as bottom,left,top,right; a view spanning latitude 50 to 55 and longitude 5
            // to 10 yields "50,5,55,10".
            var rect = ((Telerik.Windows.Controls.RadMap)sender).GeographicalBounds;
            // Leaves the text untouched when the bounds string is unchanged.
            if (TextGeo.Text == rect.Bottom + "," + rect.Left + "," + rect.Top + "," + rect.Right) return;
            TextGeo.Text = rect.Bottom + "," + rect.Left + "," + rect.Top + "," + rect.Right;
        }
    }
}
