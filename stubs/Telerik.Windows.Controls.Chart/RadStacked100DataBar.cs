// Stand-in for Telerik UI for WPF's RadStacked100DataBar: a stacked 100% data bar; a plain stand-in that draws nothing.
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
    public class RadStacked100DataBar : Control
    {
    }
}
