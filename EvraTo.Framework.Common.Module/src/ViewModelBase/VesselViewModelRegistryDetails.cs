/*
 * Exposes seven registry and ownership text fields of the vessel entity as bindable properties,
 * each reading straight from Entity and writing back to it. Every setter follows one sequence.
 * While Entity is null it returns without writing or notifying. Otherwise it writes and calls
 * AddConditionalIsDirty only when object.Equals finds a difference, then raises PropertyChanged
 * either way. VesselFlag alone adds a step: it calls OnVesselFlagChanged after the new flag is
 * stored, so that handler sees the updated value.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    /// <summary>
    /// The vessel's registry and owner fields, each read from and written to the entity. Changing
    /// the flag also narrows the port of registry lookup to that country.
    /// </summary>
    public partial class VesselViewModel
    {
        public string VesselFlag
        {
            // With no entity this reads as null, the same as a stored null, so a view cannot tell
            // a missing entity from an unset flag.
            get { return Entity != null ? Entity.VesselFlag : default(string); }
            set
            {
                if (Entity != null)
                {
                    // The comparison is ordinal and case-sensitive, so writing "abc" over "ABC"
                    // counts as a change: it marks the wrapper dirty and runs OnVesselFlagChanged.
                    if (!object.Equals(Entity.VesselFlag, value))
                    {
                        Entity.VesselFlag = value;
                        AddConditionalIsDirty();
                        // Runs only on a real change, after Entity.VesselFlag already holds the
                        // new value and the dirty mark is added. A same-value write skips it but
                        // still notifies below.
                        OnVesselFlagChanged();
                    }
                    // Raised on every write while Entity exists, including unchanged values, so
                    // bound controls refresh after any set.
                    RaisePropertyChanged(() => VesselFlag);
                }
            }
        }

        public string RegisteredOwner
        {
            get { return Entity != null ? Entity.RegisteredOwner : default(string); }
            set
            {
                if (Entity != null)
                {
                    // Null and an empty string differ under object.Equals, so replacing a null
                    // owner with "" marks the wrapper dirty.
                    if (!object.Equals(Entity.RegisteredOwner, value))
                    {
                        Entity.RegisteredOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => RegisteredOwner);
                }
            }
        }

        public string BeneficiaryOwner
        {
            get { return Entity != null ? Entity.BeneficiaryOwner : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.BeneficiaryOwner, value))
                    {
                        Entity.BeneficiaryOwner = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => BeneficiaryOwner);
                }
            }
        }

        public string PortOfRegistry
        {
            get { return Entity != null ? Entity.PortOfRegistry : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PortOfRegistry, value))
                    {
                        // Stored exactly as given; this setter runs no check against the current
                        // VesselFlag.
                        Entity.PortOfRegistry = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PortOfRegistry);
                }
            }
        }

        public string ClassificationSociety
        {
            get { return Entity != null ? Entity.ClassificationSociety : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.ClassificationSociety, value))
                    {
                        Entity.ClassificationSociety = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => ClassificationSociety);
                }
            }
        }

        public string Client
        {
            get { return Entity != null ? Entity.Client : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Client, value))
                    {
                        Entity.Client = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Client);
                }
            }
        }

        public string PandIclub
        {
            get { return Entity != null ? Entity.PandIclub : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.PandIclub, value))
                    {
                        Entity.PandIclub = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => PandIclub);
                }
            }
        }
    }
}
