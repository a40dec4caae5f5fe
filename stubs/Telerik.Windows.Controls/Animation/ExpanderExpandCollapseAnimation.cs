// Stand-in for Telerik UI for WPF's ExpanderExpandCollapseAnimation: an expander's expand or collapse animation.

namespace Telerik.Windows.Controls.Animation
{
    public class ExpanderExpandCollapseAnimation
    {
        public string AnimationName { get; set; }

        public AnimationDirection Direction { get; set; }

        public string TargetElementName { get; set; }
    }
}
