// Stand-in for Telerik UI for WPF's ExpanderExpandCollapseAnimation: an expander's expand or collapse animation.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace Telerik.Windows.Controls.Animation
{
    public class ExpanderExpandCollapseAnimation
    {
        public string AnimationName { get; set; }

        public AnimationDirection Direction { get; set; }

        public string TargetElementName { get; set; }
    }
}
