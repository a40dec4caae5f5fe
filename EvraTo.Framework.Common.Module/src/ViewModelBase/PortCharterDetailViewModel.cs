/*
 * Wraps a PortCharterDetail entity for data binding, exposing each of its charter fields (ids,
 * contact details, company, vessel, type, number and voyage) as a pass-through property. Every
 * property follows one pattern: reads fall back to null when no entity is attached, and writes go
 * straight into the entity, call AddConditionalIsDirty only when the value really changes, and
 * then raise a change notification. The view model keeps no state of its own; all data lives in
 * the wrapped entity. A private helper joins several of these properties into one slash-separated
 * string.
 */
using System;

using System.Linq.Expressions;

using EvraTo.Contracts.Custom.PortPlanning;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// Entity, AddConditionalIsDirty and RaisePropertyChanged come from BaseEntityWrapper; the
    /// properties below only read and write through Entity, so the wrapped entity is the single
    /// source of truth.
    /// </summary>
    public class PortCharterDetailViewModel : BaseEntityWrapper<PortCharterDetail> 
    {    

        public string CharterId
        {
            // With no entity attached the property reads as null, so a read never dereferences a
            // null Entity.
            get { return (Entity != null) ? Entity.CharterId : null; }
            set
            {
                // When Entity is null the assignment is silently dropped: nothing is stored,
                // AddConditionalIsDirty is not called and no notification is raised.
                if (Entity != null)
                {
                    // object.Equals treats two nulls as equal and compares strings by value, so
                    // assigning the current text again does not call AddConditionalIsDirty.
                    if (!object.Equals(Entity.CharterId, value))
                    {
                        Entity.CharterId = value;
                        AddConditionalIsDirty();
                    }

                    // The notification is raised even when the value was unchanged, so listeners
                    // hear about a same-value assignment without the entity being touched.
                    RaisePropertyChanged<string>(() => CharterId);
                }
            }
        }

        public string CharterAddress
        {
            get { return (Entity != null) ? Entity.CharterAddress : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterAddress, value))
                    {
                        Entity.CharterAddress = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterAddress);
                }
            }
        }

        public string CharterTelephoneNo
        {
            get { return (Entity != null) ? Entity.CharterTelephoneNo : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterTelephoneNo, value))
                    {
                        Entity.CharterTelephoneNo = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterTelephoneNo);
                }
            }
        }

        public string CharterEmail
        {
            get { return (Entity != null) ? Entity.CharterEmail : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterEmail, value))
                    {
                        Entity.CharterEmail = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterEmail);
                }
            }
        }

        public string CharterWebsite
        {
            get { return (Entity != null) ? Entity.CharterWebsite : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterWebsite, value))
                    {
                        Entity.CharterWebsite = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterWebsite);
                }
            }
        }

        public string CharterCompanyCode
        {
            get { return (Entity != null) ? Entity.CharterCompanyCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterCompanyCode, value))
                    {
                        Entity.CharterCompanyCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterCompanyCode);
                }
            }
        }

        public string CharterCompanyName
        {
            get { return (Entity != null) ? Entity.CharterCompanyName : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterCompanyName, value))
                    {
                        Entity.CharterCompanyName = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterCompanyName);
                }
            }
        }

        public string CharterVesselId
        {
            get { return (Entity != null) ? Entity.CharterVesselId : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVesselId, value))
                    {
                        Entity.CharterVesselId = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterVesselId);
                }
            }
        }

        public string CharterVessel
        {
            get { return (Entity != null) ? Entity.CharterVessel : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVessel, value))
                    {
                        Entity.CharterVessel = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterVessel);
                }
            }
        }

        public string CharterType
        {
            get { return (Entity != null) ? Entity.CharterType : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterType, value))
                    {
                        Entity.CharterType = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterType);
                }
            }
        }

        public string CharterNumber
        {
            get { return (Entity != null) ? Entity.CharterNumber : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterNumber, value))
                    {
                        Entity.CharterNumber = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterNumber);
                }
            }
        }

        /// <summary>
        /// Null here means no voyage number, and it is also what the getter returns when no entity
        /// is attached, so a caller cannot tell those two cases apart from this property alone.
        /// </summary>
        public int? CharterVoyage
        {
            get { return (Entity != null) ? Entity.CharterVoyage : null; }
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed here; object.Equals compares boxed int? values by
                    // value, so 5 and 5 count as equal and null equals null.
                    if (!object.Equals(Entity.CharterVoyage, value))
                    {
                        Entity.CharterVoyage = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<int?>(() => CharterVoyage);
                }
            }
        }

        public string CharterVoyageCode
        {
            get { return (Entity != null) ? Entity.CharterVoyageCode : null; }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CharterVoyageCode, value))
                    {
                        Entity.CharterVoyageCode = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged<string>(() => CharterVoyageCode);
                }
            }
        }

        /// <summary>
        /// Builds a label in fixed order (company code, then vessel, type, number and voyage),
        /// adding each later part with a leading slash only if it is not null or whitespace, or for
        /// the voyage only if it has a value. Example: company "ABC", vessel "V1", blank type,
        /// number "12" and voyage 3 give "ABC/V1/12/3".
        /// </summary>
        private string GetOfficeVoyage()
        {
            string output = string.Empty;
            // The company code is taken as-is with no blank check: if it is null and a later part
            // is present, the result starts with a slash because concatenating null adds nothing
            // (null then "V1" gives "/V1"); if every part is missing the method returns null.
            output = CharterCompanyCode;
            if (!string.IsNullOrWhiteSpace(CharterVessel))
            {
                output = output + "/" + CharterVessel;
            }
            if (!string.IsNullOrWhiteSpace(CharterType))
            {
                output = output + "/" + CharterType;
            }
            if (!string.IsNullOrWhiteSpace(CharterNumber))
            {
                output = output + "/" + CharterNumber;
            }
            // The voyage is numeric, so it is checked with HasValue instead of a whitespace test
            // and turned into its decimal text, e.g. 3 becomes "3".
            if (CharterVoyage.HasValue)
            {
                output = output + "/" + Convert.ToString(CharterVoyage.Value);
            }

            return output;
        }

        /// <summary>
        /// Forwards the entity and navigation context to BaseEntityWrapper with no extra setup; all
        /// charter data is then reached through the Entity it exposes.
        /// </summary>
        public PortCharterDetailViewModel(PortCharterDetail entity, EvraTo.Framework.Common.Services.INavigationContext context)
            : base(entity, context)
        {
        }
    }
}
