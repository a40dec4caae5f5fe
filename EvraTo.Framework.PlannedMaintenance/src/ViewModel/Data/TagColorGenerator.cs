/*
 * Maps a tag color value to a new WPF SolidColorBrush on every call, so callers never share a
 * brush instance.
 */
using System.Windows.Media;

namespace EvraTo.Framework.PlannedMaintenance.ViewModel.Data
{
    public static class TagColorGenerator
    {
        public static SolidColorBrush GenerateColor(Enumerations.TagColors color)
        {
            switch (color)
            {
                case Enumerations.TagColors.Grey:
                    return new SolidColorBrush(Color.FromRgb(220, 220, 220));

                case Enumerations.TagColors.Orange:
                    return new SolidColorBrush(Color.FromRgb(255, 140, 0));
                    
                case Enumerations.TagColors.Green:
                    return new SolidColorBrush(Color.FromRgb(50, 205, 50));
                    
                // Any value not listed gets the same brush as Grey.
                default:
                    return new SolidColorBrush(Color.FromRgb(220, 220, 220));
            }
        }
    }
}
