// Stand-in for Telerik UI for WPF's AnimationDirection: the direction of an animation.
namespace Telerik.Windows.Controls.Animation
{
    public enum AnimationDirection
    {
        In,
        Out
    }
}
