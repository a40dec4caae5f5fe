/*
 * Splits a lookup's Description at its first space into a short certificate code and the remaining
 * name, for display in a lookup list.
 */
using System;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Common;
using EvraTo.Framework.Common.Model.Crew;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Contracts.Crew;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Common;

namespace EvraTo.Framework.Common.Module.ViewModel.Lookups.Data
{
    public class CertificateLookupWrapper : BaseScrollItem<Lookup>
    {
        public CertificateLookupWrapper(Lookup entity) : base(entity)
        {
        }

        /// <summary>
        /// Returns the text before the first space, trimmed; for example "ABC Basic Training" gives
        /// "ABC". It is "" when there is no entity, the description is blank, or the description
        /// contains no space.
        /// </summary>
        public string CertificateCode
        {
            get
            {
                return Entity != null &&
                       !string.IsNullOrWhiteSpace(Entity.Description) && Entity.Description.IndexOf(' ') >= 0
                    ? Entity.Description.Substring(0, Entity.Description.IndexOf(' ')).Trim()
                    : "";
            }
        }
        /// <summary>
        /// Returns everything from the first space onward, trimmed. With no space, IndexOf gives
        /// -1, which Math.Max clamps to 0, so the whole description becomes the name while
        /// CertificateCode is "".
        /// </summary>
        public string CertificateName
        {
            get
            {
                return Entity != null && !string.IsNullOrWhiteSpace(Entity.Description)
                    ? Entity.Description.Substring(Math.Max(Entity.Description.IndexOf(' '), 0)).Trim()
                    : "";
            }
        }
    }
}
