/*
 * Pairs a tag's display name with the brush used to draw it; ToString returns the name, so
 * text-only displays show TagName.
 */
using System.Windows.Media;

namespace EvraTo.Framework.PortPlanning.ViewModel.Data
{
    public class TagModel
    {
        public TagModel(string tagName, Brush tagColor)
        {
            TagName = tagName;
            TagColor = tagColor;
        }

        public string TagName { get; set; }
        public Brush TagColor { get; set; }

        public override string ToString()
        {
            return TagName;
        }
    }
}
