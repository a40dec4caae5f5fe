/*
 * Represents a text label placed on the map at a geographic Location, with a name, font size and
 * color. Labels built from a MapLabelResponse take their position and text from it.
 */
using Telerik.Windows.Controls.Map;
using EvraTo.Contracts.Custom.EnvironmentalManagement.Map;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Maps
{
    public class MapLabelViewModel : BaseViewModel
    {
        #region Properties

        private Location _location;
        private string _name;

        public Location Location
        {
            get { return _location; }
            set { this.Set(() => Location, ref _location, value); }
        }
        public string Name
        {
            get { return _name; }
            set { this.Set(() => Name, ref _name, value); }
        }
        private double _fontSize;
        public double FontSize
        {
            get { return _fontSize; }
            set { this.Set(() => FontSize, ref _fontSize, value); }
        }
        private string _color;
        public string Color
        {
            get { return _color; }
            set { this.Set(() => Color, ref _color, value); }
        }
        #endregion
        /// <summary>
        /// The chained parameterless constructor runs first and sets FontSize to 11. A null entity
        /// then leaves Location and Name unset. Color is never set here.
        /// </summary>
        public MapLabelViewModel(MapLabelResponse entity) : this()
        {
            if (entity != null)
            {
                // The Location is built from the response's latitude and longitude in that order.
                this.Location = new Location(entity.Latitude, entity.Longitude);
                this.Name = entity.Description;
            }
        }
        public MapLabelViewModel()
        {
            this.FontSize = 11;
        }
    }
}
