/*
 * Wraps one paid crew invoice response, exposing the crew id, the three name parts and the invoice
 * currency id as bindable properties over Entity. Each stored property reads through to Entity and
 * returns null when none is attached. Each setter writes only when Entity exists, calls
 * AddConditionalIsDirty on an actual change and always calls RaisePropertyChanged. CrewFullName is
 * built from the name parts on every read and is never stored.
 */
using System;
using EvraTo.Contracts.Custom.Accounts;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class PaidCrewInvoiceResponseViewModel : BaseEntityWrapper<PaidCrewInvoiceResponse>
    {
        public string Crw_Id
        {
            get { return Entity != null ? this.Entity.Crw_Id : null; }
            // A value assigned while Entity is null is discarded, so Crw_Id keeps reading null
            // until an entity is attached.
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.Crw_Id, value))
                        {
                            Entity.Crw_Id = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.Crw_Id);
                    }
                }
            }
        }

        public string CrewFisrtName
        {
            get { return Entity != null ? this.Entity.CrewFisrtName : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        // Compares with object.Equals, so replacing null with an empty string
                        // counts as a change and marks the wrapper dirty.
                        if (!object.Equals(this.Entity.CrewFisrtName, value))
                        {
                            Entity.CrewFisrtName = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.CrewFisrtName);
                    }
                }
            }
        }

        public string CrewMiddleName
        {
            get { return Entity != null ? this.Entity.CrewMiddleName : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.CrewMiddleName, value))
                        {
                            Entity.CrewMiddleName = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.CrewMiddleName);
                    }
                }
            }
        }

        public string CrewLastName
        {
            get { return Entity != null ? this.Entity.CrewLastName : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.CrewLastName, value))
                        {
                            Entity.CrewLastName = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.CrewLastName);
                    }
                }
            }
        }

        public string InvoiceCurId
        {
            get { return Entity != null ? this.Entity.InvoiceCurId : null; }
            set
            {
                if (Entity != null)
                {
                    {
                        if (!object.Equals(this.Entity.InvoiceCurId, value))
                        {
                            Entity.InvoiceCurId = value;
                            AddConditionalIsDirty();
                        }
                        RaisePropertyChanged(() => this.InvoiceCurId);
                    }
                }
            }
        }

        /// <summary>
        /// Read-only. The name setters call RaisePropertyChanged only for their own names, not for
        /// CrewFullName.
        /// </summary>
        public string CrewFullName
        {
            get
            {
                // Last and first names are skipped when null, empty or whitespace, and each adds
                // its separator only when present. The middle name is appended unchecked, and a
                // null there adds nothing. For example, Lee, Ann and B give "Lee, Ann B"; Lee, Ann
                // and null give "Lee, Ann " ending in a space; all three null give an empty
                // string.
                string _crewName = (!string.IsNullOrWhiteSpace(CrewLastName) ? CrewLastName + ", " : string.Empty) +
                    (!string.IsNullOrWhiteSpace(CrewFisrtName) ? CrewFisrtName + " " : string.Empty) + CrewMiddleName;
                return _crewName;
            }
        }
    }
}
