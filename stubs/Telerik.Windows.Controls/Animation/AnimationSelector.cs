// Stand-in for Telerik UI for WPF's AnimationSelector: the animations declared for a control.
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
    [System.Windows.Markup.ContentProperty(nameof(Animations))]
    public class AnimationSelector
    {
        public Collection<ExpanderExpandCollapseAnimation> Animations { get; } = new Collection<ExpanderExpandCollapseAnimation>();
    }
}
