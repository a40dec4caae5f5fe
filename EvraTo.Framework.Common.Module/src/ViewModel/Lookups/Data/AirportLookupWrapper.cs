/*
 * Wraps an airport search response as a scroll item for display. It exposes the code, name,
 * country id, country and state. Each of these reads as an empty string when no response is set. A
 * combined label joins the code and name.
 */
using EvraTo.DataServices.Shared.Contracts.Purchasing;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class AirportLookupWrapper : BaseScrollItem<SearchAirportResponse>
    {
        /// <summary>
        /// The entity defaults to null, so an item built without arguments shows an empty string
        /// for every property.
        /// </summary>
        public AirportLookupWrapper(SearchAirportResponse entity = null) : base(entity)
        {
        }

        /// <summary>
        /// The separator appears only when both code and name are non-blank. Code "ABC" with no
        /// name gives "ABC".
        /// </summary>
        public string AirportCodeAndName    => Entity != null ? Entity.AirportCode + (!string.IsNullOrWhiteSpace(Entity.AirportCode) && !string.IsNullOrWhiteSpace(Entity.AirportName) ? " - " : "") + Entity.AirportName : "";
        public string AirportCode           => Entity != null ? Entity.AirportCode : "";
        public string AirportName           => Entity != null ? Entity.AirportName : "";
        /// <summary>
        /// Like the other getters, this returns the entity's value unchanged: it does no trimming
        /// and does not replace null.
        /// </summary>
        public string CountryId             => Entity != null ? Entity.CountryId : "";
        public string Country               => Entity != null ? Entity.Country : "";
        public string State                 => Entity != null ? Entity.State : "";
    }
}
