/*
 * Wraps a PreviewPayslipDetailsResponse so each payroll preview row can be bound and edited, with
 * every public property reading from and writing to the wrapped Entity. Setters do nothing while
 * Entity is null. Otherwise they write and call AddConditionalIsDirty only when the value differs,
 * and they raise PropertyChanged even when the value is unchanged. CrewFullName is the one value
 * kept outside the entity, and the constructor builds it once from the surname and forename after
 * the base constructor has run.
 */
using System;
using EvraTo.Framework.Common.Model.GrossPayroll;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class PreviewPayslipDetailsResponseViewModel : BaseEntityWrapper<PreviewPayslipDetailsResponse>
    {
        private int _serialNumber;
        /// <summary>
        /// Backing store for CrewFullName; it stays null until the constructor's call to
        /// OnInitialised assigns it.
        /// </summary>
        private string _crewFullName;

        public string PpcId
        {
            // A null Entity yields null instead of throwing, so bindings made before an entity is
            // present read empty values; every getter below repeats this guard.
            get => Entity == null ? null : Entity.PpcId;
            set
            {
                // With no Entity the assignment is dropped silently and no PropertyChanged is
                // raised, so a bound control keeps showing its previous value.
                if (Entity != null)
                {
                    // object.Equals handles null on either side: null to null counts as unchanged,
                    // while null to "" counts as a change and marks the record dirty.
                    if (!object.Equals(Entity.PpcId, value))
                    {
                        Entity.PpcId = value;
                        AddConditionalIsDirty();
                    }
                    // Raised even when the value was unchanged, so listeners refresh after a no-op
                    // assignment; the setters below follow the same three steps in the same order.
                    RaisePropertyChanged(() => PpcId);
                }
            }
        }

        public string CrwId
        {
            get => Entity == null ? null : Entity.CrwId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwId, value))
                    {
                        Entity.CrwId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwId);
                }
            }
        }
        public string CrwPcn
        {
            get => Entity == null ? null : Entity.CrwPcn;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwPcn, value))
                    {
                        Entity.CrwPcn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwPcn);
                }
            }
        }
        public string CrwForeName
        {
            get => Entity == null ? null : Entity.CrwForeName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwForeName, value))
                    {
                        Entity.CrwForeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwForeName);
                }
            }
        }
        public string CrwLastName
        {
            get => Entity == null ? null : Entity.CrwLastName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrwLastName, value))
                    {
                        Entity.CrwLastName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrwLastName);
                }
            }
        }
        public string RnkShortCode
        {
            get => Entity == null ? null : Entity.RnkShortCode;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkShortCode, value))
                    {
                        Entity.RnkShortCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkShortCode);
                }
            }
        }
        public string RnkDescription
        {
            get => Entity == null ? null : Entity.RnkDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.RnkDescription, value))
                    {
                        Entity.RnkDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RnkDescription);
                }
            }
        }
        public string NatId
        {
            get => Entity == null ? null : Entity.NatId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NatId, value))
                    {
                        Entity.NatId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatId);
                }
            }
        }
        public string NatDescription
        {
            get => Entity == null ? null : Entity.NatDescription;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.NatDescription, value))
                    {
                        Entity.NatDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => NatDescription);
                }
            }
        }
        public string VesId
        {
            get => Entity == null ? null : Entity.VesId;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesId, value))
                    {
                        Entity.VesId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesId);
                }
            }
        }
        public string VesName
        {
            get => Entity == null ? null : Entity.VesName;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.VesName, value))
                    {
                        Entity.VesName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VesName);
                }
            }
        }
        public string CrewPrimaryEmail
        {
            get => Entity == null ? null : Entity.CrewPrimaryEmail;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.CrewPrimaryEmail, value))
                    {
                        Entity.CrewPrimaryEmail = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CrewPrimaryEmail);
                }
            }
        }
        public bool? SendPayslipToVesselMaster
        {
            // A null stored on the entity and a missing Entity both reach the binding as null, so
            // the two cases cannot be told apart through this property.
            get => Entity == null ? null : Entity.SendPayslipToVesselMaster;
            set
            {
                if (Entity != null)
                {
                    // Nullable<bool>.Equals treats two nulls as equal and null versus false as
                    // different, so going from null to false marks the record dirty while null to
                    // null does not.
                    if (!Entity.SendPayslipToVesselMaster.Equals(value))
                    {
                        Entity.SendPayslipToVesselMaster = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SendPayslipToVesselMaster);
                }
            }
        }
        public bool? SendPayslipToSeafarer
        {
            get => Entity == null ? null : Entity.SendPayslipToSeafarer;
            set
            {
                if (Entity != null)
                {
                    if (!Entity.SendPayslipToSeafarer.Equals(value))
                    {
                        Entity.SendPayslipToSeafarer = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SendPayslipToSeafarer);
                }
            }
        }
        public bool IsError
        {
            // Returns false when Entity is null, which cannot be told apart from a real false
            // flag; IsWarning below behaves the same way.
            get => Entity == null ? false : Entity.IsError;
            set
            {
                if (Entity != null)
                {
                    // Plain bool comparison, so assigning true over true skips the dirty mark but
                    // still raises PropertyChanged.
                    if (!Entity.IsError.Equals(value))
                    {
                        Entity.IsError = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsError);
                }
            }
        }
        public bool IsWarning
        {
            get => Entity == null ? false : Entity.IsWarning;
            set
            {
                if (Entity != null)
                {
                    if (!Entity.IsWarning.Equals(value))
                    {
                        Entity.IsWarning = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsWarning);
                }
            }
        }
        public string Remark
        {
            get => Entity == null ? null : Entity.Remark;
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Remark, value))
                    {
                        Entity.Remark = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Remark);
                }
            }
        }

        /// <summary>
        /// Example: CrwLastName "Lee" and CrwForeName "Sam" give "Lee, Sam". Null parts concatenate
        /// as empty strings, so a missing forename gives "Lee, " and a null Entity gives ", ".
        /// </summary>
        private void OnInitialised()
        {
            // Evaluated only here, so later edits to CrwLastName or CrwForeName leave CrewFullName
            // stale until something assigns it again.
            CrewFullName = CrwLastName + ", " + CrwForeName;
        }

        /// <summary>
        /// Held in its own field instead of on Entity. Setting it raises PropertyChanged but never
        /// touches the entity or calls AddConditionalIsDirty, so changing it does not mark the
        /// record dirty.
        /// </summary>
        public string CrewFullName
        {
            get { return _crewFullName; }
            set
            {
                _crewFullName = value;
                RaisePropertyChanged(() => CrewFullName);
            }
        }
        public int SerialNumber
        {
            // Returns 0 when Entity is null, the same as a real serial number of 0.
            get { return Entity == null ? default(int) : Entity.SerialNumber; }
            set
            {
                if (Entity != null)
                {
                    // The static Equals boxes both ints and compares them by value, so assigning 5
                    // over 5 adds no dirty mark.
                    if (!Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            }
        }

        /// <summary>
        /// isNew is passed through to the base unchanged, and OnInitialised runs only after the
        /// base constructor returns, so the full name is built from whatever Entity the base
        /// exposes.
        /// </summary>
        public PreviewPayslipDetailsResponseViewModel(PreviewPayslipDetailsResponse entity, EvraTo.Framework.Common.Services.INavigationContext context, bool isNew)
            : base(entity, context, isNew)
        {
            OnInitialised();
        }
    }
}
