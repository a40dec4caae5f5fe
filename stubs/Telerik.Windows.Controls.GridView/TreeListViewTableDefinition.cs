// Stand-in for Telerik UI for WPF's TreeListViewTableDefinition: how a tree list view finds the children of an item.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls
{
    public class TreeListViewTableDefinition
    {
    }
}
