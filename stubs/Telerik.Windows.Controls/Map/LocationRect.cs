// Stand-in for Telerik UI for WPF's LocationRect: a geographical rectangle.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Map
{
    public struct LocationRect
    {
        public LocationRect(Location northWest, Location southEast)
        {
            Northwest = northWest;
            Southeast = southEast;
        }

        public Location Northwest { get; set; }

        public Location Southeast { get; set; }
    }
}
