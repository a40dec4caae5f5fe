/*
 * Exposes the fields of a crew document summary entity for binding by passing them through to the
 * wrapped entity. Each getter returns null without an entity, and each setter then does nothing.
 * Otherwise a setter writes the value and calls AddConditionalIsDirty only when it differs, yet
 * always raises the change notification.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    using System;
    using EvraTo.Contracts.Custom.Crew;
    using EvraTo.Framework.Common.Model.Crew;
    using EvraTo.Framework.Common.Services;
    using EvraTo.Framework.Common.ViewModel;

    /// <summary>
    /// As with the sub-type wrapper, no constructor is declared, so only the default parameterless
    /// one exists.
    /// </summary>
    public class CrewSummaryDocDetailsViewModel : BaseEntityWrapper<CrewSummaryDocDetails>
    {
        public string DocDesc
        {
            get
            {
                return this.Entity != null ? Entity.DocDesc : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.DocDesc, value))
                    {
                        Entity.DocDesc = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocDesc);
                }
            }
        }

        public string DocCountry
        {
            get
            {
                return this.Entity != null ? Entity.DocCountry : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.DocCountry, value))
                    {
                        Entity.DocCountry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocCountry);
                }
            }
        }

        /// <summary>
        /// Two nulls count as equal and a null against a date as different, so clearing the expiry
        /// date is a change.
        /// </summary>
        public DateTime? DocExpiry
        {
            get
            {
                return this.Entity != null ? Entity.DocExpiry : default(DateTime?);
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.DocExpiry, value))
                    {
                        Entity.DocExpiry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => DocExpiry);
                }
            }
        }

        /// <summary>
        /// object.Equals defers to the document type's own Equals, so whether a different instance
        /// with the same contents counts as a change depends on that type.
        /// </summary>
        public CrewDocumentTypeDetails CrewDocumentType
        {
            get
            {
                return this.Entity != null ? Entity.CrewDocumentType : null;
            }
            set
            {
                if (this.Entity != null)
                {
                    if (!object.Equals(Entity.CrewDocumentType, value))
                    {
                        Entity.CrewDocumentType = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewDocumentType);
                }
            }
        }
    }
}
