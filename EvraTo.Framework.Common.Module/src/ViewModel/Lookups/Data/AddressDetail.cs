/*
 * Holds one address entry for lookups, with its contact person, email, country, telephone and fax,
 * all as strings.
 */
namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class AddressDetail
    {
        public string Address { get; set; }

        public string ContactPerson { get; set; }

        public string Email { get; set; }

        public string Country { get; set; }

        public string Telephone { get; set; }

        public string Fax { get; set; }


    }
}
