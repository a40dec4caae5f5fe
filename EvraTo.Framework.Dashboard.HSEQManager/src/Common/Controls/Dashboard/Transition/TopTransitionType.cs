/*
 * Lists the two states for a tile's top part: Expand is 0 and Collapse is 1.
 */
namespace EvraTo.Framework.Dashboard.HSEQManager.Common.Controls.Dashboard.Transition
{
    public enum TopTransitionType
    {
        Expand = 0, //Expand
        Collapse = 1 //Collapse
    }
}
