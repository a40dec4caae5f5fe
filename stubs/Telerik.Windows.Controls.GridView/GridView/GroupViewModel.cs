// Stand-in for Telerik UI for WPF's GroupViewModel: a group of rows as a group header shows it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls.GridView
{
    public class GroupViewModel
    {
        public GroupViewModel(IGroup group)
        {
            Group = group;
        }

        public IGroup Group { get; }
    }
}
