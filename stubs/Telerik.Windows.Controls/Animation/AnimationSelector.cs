// Stand-in for Telerik UI for WPF's AnimationSelector: the animations declared for a control.
using System.Collections.ObjectModel;

namespace Telerik.Windows.Controls.Animation
{
    [System.Windows.Markup.ContentProperty(nameof(Animations))]
    public class AnimationSelector
    {
        public Collection<ExpanderExpandCollapseAnimation> Animations { get; } = new Collection<ExpanderExpandCollapseAnimation>();
    }
}
