/*
 * Wraps one SearchComponentRes row from a component search so a list or grid can bind to its
 * fields: identifiers, names and codes, maker and provider details, criticality and activity
 * flags, and a TotalRecords count. Each property reads from the wrapped entity and falls back to
 * null, or to 0 for TotalRecords, when none is attached. Writes follow one pattern: with no entity
 * they are dropped, a changed value is stored and AddConditionalIsDirty is called, and
 * PropertyChanged is raised whether or not the value changed.
 */
using GalaSoft.MvvmLight.Ioc;
using EvraTo.Framework.Common.Model.Purchasing;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public class SearchComponentResViewModel : EvraTo.Framework.Common.ViewModel.BaseEntityWrapper<SearchComponentRes>
    {
        /// <summary>
        /// The comparison uses object.Equals on strings, so it is exact and case-sensitive.
        /// Changing 'abc' to 'ABC' counts as a change, and so does writing an empty string over a
        /// stored null.
        /// </summary>
        public string ComponentId
        {
            get => Entity == null ? null : Entity.ComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentId, value))
                    {
                        Entity.ComponentId = value;
                        AddConditionalIsDirty();
                    }
                    
                    // Notification fires even for an unchanged value, so re-assigning refreshes
                    // bindings without a dirty mark.
                    RaisePropertyChanged(() => ComponentId);
                }
            }
        }

        public string ComponentName
        {
            get => Entity == null ? null : Entity.ComponentName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentName, value))
                    {
                        Entity.ComponentName = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ComponentName);
                }
            }
        }

        /// <summary>
        /// ComponentCode is a separate field from ComponentId and ComponentName, and each setter
        /// updates and notifies only its own property.
        /// </summary>
        public string ComponentCode
        {
            get => Entity == null ? null : Entity.ComponentCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentCode, value))
                    {
                        Entity.ComponentCode = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ComponentCode);
                }
            }
        }

        /// <summary>
        /// Held as a string, so any ordering or numeric meaning is left to the caller. The setter
        /// only tests equality.
        /// </summary>
        public string Position
        {
            get => Entity == null ? null : Entity.Position;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Position, value))
                    {
                        Entity.Position = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Position);
                }
            }
        }

        public string ComponentClassCode
        {
            get => Entity == null ? null : Entity.ComponentClassCode;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentClassCode, value))
                    {
                        Entity.ComponentClassCode = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ComponentClassCode);
                }
            }
        }

        public string ComponentType
        {
            get => Entity == null ? null : Entity.ComponentType;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ComponentType, value))
                    {
                        Entity.ComponentType = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ComponentType);
                }
            }
        }

        /// <summary>
        /// Maker and MakerId are separate entity fields, and setting one does not update the other.
        /// </summary>
        public string Maker
        {
            get => Entity == null ? null : Entity.Maker;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Maker, value))
                    {
                        Entity.Maker = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => Maker);
                }
            }
        }

        /// <summary>
        /// Null-conditional read: a missing entity and an unset flag both show as null, so a bound
        /// three-state control cannot tell them apart.
        /// </summary>
        public bool? IsCritical
        {
            get => Entity?.IsCritical;
            set
            {
                if (Entity != null)
                {
                    // Both sides are boxed nullable bools, so null equals null and null differs
                    // from false. Writing false over a stored null marks dirty.
                    if (!Equals(Entity.IsCritical, value))
                    {
                        Entity.IsCritical = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => IsCritical);
                }
            }
        }

        /// <summary>
        /// Reads and writes like IsCritical, keeping null distinct from false.
        /// </summary>
        public bool? IsActive
        {
            get => Entity?.IsActive;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsActive, value))
                    {
                        Entity.IsActive = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => IsActive);
                }
            }
        }

        /// <summary>
        /// Returns 0 with no entity, so a count bound here shows zero instead of being empty when
        /// nothing is attached.
        /// </summary>
        public int TotalRecords
        {
            get => Entity == null ? 0 : Entity.TotalRecords;
            set
            {
                if (Entity != null)
                {
                    // Both ints are boxed for Equals, which still compares by value. For example,
                    // 5 against 5 is no change, while 5 against 6 stores 6 and marks dirty.
                    if (!Equals(Entity.TotalRecords, value))
                    {
                        Entity.TotalRecords = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => TotalRecords);
                }
            }
        }

        /// <summary>
        /// Stored exactly as given, with no trimming or formatting before the equality test.
        /// </summary>
        public string SerialNumber
        {
            get => Entity == null ? null : Entity.SerialNumber;
            set
            {
                if (Entity != null)
                {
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
        /// AlternativeNumber and AlternateName share names with the request's criteria fields but
        /// belong to this row's entity. Setting them here does not change the search criteria.
        /// </summary>
        public string AlternativeNumber
        {
            get => Entity == null ? null : Entity.AlternativeNumber;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternativeNumber, value))
                    {
                        Entity.AlternativeNumber = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => AlternativeNumber);
                }
            }
        }

        public string AlternateName
        {
            get => Entity == null ? null : Entity.AlternateName;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.AlternateName, value))
                    {
                        Entity.AlternateName = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => AlternateName);
                }
            }
        }

        public string MakerId
        {
            get => Entity == null ? null : Entity.MakerId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.MakerId, value))
                    {
                        Entity.MakerId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => MakerId);
                }
            }
        }

        /// <summary>
        /// Written only when a different string arrives. Null and empty are treated as different
        /// values, as with the other text fields.
        /// </summary>
        public string LinkedHDMComponentId
        {
            get => Entity == null ? null : Entity.LinkedHDMComponentId;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LinkedHDMComponentId, value))
                    {
                        Entity.LinkedHDMComponentId = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => LinkedHDMComponentId);
                }
            }
        }

        /// <summary>
        /// SpareProvider and ServiceProvider are independent strings, and a change to one raises
        /// notification only for itself.
        /// </summary>
        public string SpareProvider
        {
            get => Entity == null ? null : Entity.SpareProvider;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SpareProvider, value))
                    {
                        Entity.SpareProvider = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => SpareProvider);
                }
            }
        }

        /// <summary>
        /// Written with no entity attached, the value is lost: nothing is stored and no
        /// PropertyChanged is raised, so the view keeps showing null.
        /// </summary>
        public string ServiceProvider
        {
            get => Entity == null ? null : Entity.ServiceProvider;
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.ServiceProvider, value))
                    {
                        Entity.ServiceProvider = value;
                        AddConditionalIsDirty();
                    }
                    
                    RaisePropertyChanged(() => ServiceProvider);
                }
            }
        }
    }
}
