/*
 * Wraps a VettingTemplateValidationDetails entity for binding, with one property per entity field.
 * Getters return the type's default when there is no entity. Each setter does nothing when there
 * is no entity, not even raising PropertyChanged. Otherwise it writes and marks the wrapper dirty
 * only when the value differs, and raises PropertyChanged in either case. IsShowInVmdm also calls
 * an optional callback when its value really changes.
 */
using System;

using EvraTo.Framework.Common.Model.ShipsureMaintainer.CompanyMaintainer;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;
using System.ComponentModel;

namespace EvraTo.Framework.Common.Module.ViewModel.CompanyMaintainer
{
    /// <summary>
    /// Declares no constructor, so instances are built through the parameterless constructor C#
    /// supplies, which calls the base class's parameterless one.
    /// </summary>
    public class VettingTemplateValidationDetailsViewModel : BaseEntityWrapper<VettingTemplateValidationDetails>
    {
        #region Private Fields

        /// <summary>
        /// Callback run by OnIsShowInVmdmChanged. It takes no arguments, so a handler has to read
        /// IsShowInVmdm itself to learn the new value. Being a private field, it can only be
        /// assigned from inside this class.
        /// </summary>
        private Action ShowInVmdmChanged;

        #endregion

        #region Public Properties

        /// <summary>
        /// Example of the shared setter pattern: setting true over false writes the entity, marks
        /// the wrapper dirty and raises PropertyChanged. Setting true again only raises
        /// PropertyChanged. With no entity, the call is dropped silently.
        /// </summary>
        public bool IsSelected
        {
            get { return Entity != null ? Entity.IsSelected : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSelected, value))
                    {
                        Entity.IsSelected = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsSelected);
                }
            }
        }

        /// <summary>
        /// Identifier properties such as VTL_ID, VTT_ID and VettingId are plain pass-throughs.
        /// Changing one only marks the wrapper dirty and has no other effect here.
        /// </summary>
        public string VTL_ID
        {
            get { return Entity != null ? Entity.VTL_ID : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VTL_ID, value))
                    {
                        Entity.VTL_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VTL_ID);
                }
            }
        }

        public string VTT_ID
        {
            get { return Entity != null ? Entity.VTT_ID : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VTT_ID, value))
                    {
                        Entity.VTT_ID = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VTT_ID);
                }
            }
        }

        public string VettingId
        {
            get { return Entity != null ? Entity.VettingId : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VettingId, value))
                    {
                        Entity.VettingId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VettingId);
                }
            }
        }
        public string Title
        {
            get { return Entity != null ? Entity.Title : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Title, value))
                    {
                        Entity.Title = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Title);
                }
            }
        }

        public string Description
        {
            get { return Entity != null ? Entity.Description : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Description, value))
                    {
                        Entity.Description = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            }
        }



        /// <summary>
        /// Maps one-to-one to the entity field VettingTyeName, using the same name.
        /// </summary>
        public string VettingTyeName
        {
            get { return Entity != null ? Entity.VettingTyeName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.VettingTyeName, value))
                    {
                        Entity.VettingTyeName = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => VettingTyeName);
                }
            }
        }

        public bool IsOneTimeCheck
        {
            get { return Entity != null ? Entity.IsOneTimeCheck : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsOneTimeCheck, value))
                    {
                        Entity.IsOneTimeCheck = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsOneTimeCheck);
                }
            }
        }

        /// <summary>
        /// Equals on int? compares values: 12 over 12, or null over null, is not a change, while
        /// null over 0 is.
        /// </summary>
        public int? Validity_Months
        {
            get { return Entity != null ? Entity.Validity_Months : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Validity_Months, value))
                    {
                        Entity.Validity_Months = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Validity_Months);
                }
            }
        }

        /// <summary>
        /// No range check: any value, including a negative one or null, is written as given.
        /// </summary>
        public int? Renewal_Days
        {
            get { return Entity != null ? Entity.Renewal_Days : default(int?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Renewal_Days, value))
                    {
                        Entity.Renewal_Days = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Renewal_Days);

                }
            }
        }


        /// <summary>
        /// A three-state flag where null, false and true are all distinct, so switching from null
        /// to false marks the wrapper dirty.
        /// </summary>
        public bool? IsApplicableForAmendment
        {
            get { return Entity != null ? Entity.IsApplicableForAmendment : default(bool?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsApplicableForAmendment, value))
                    {
                        Entity.IsApplicableForAmendment = value;
                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsApplicableForAmendment);
                }
            }
        }

        public string CreatedBy
        {
            get { return Entity != null ? Entity.CreatedBy : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedBy, value))
                    {
                        Entity.CreatedBy = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedBy);
                }
            }
        }

        /// <summary>
        /// Compared with Equals, which for DateTime compares ticks only. Two values with the same
        /// ticks but different Kind therefore count as equal and do not mark the wrapper dirty.
        /// </summary>
        public DateTime? CreatedOn
        {
            get { return Entity != null ? Entity.CreatedOn : default(DateTime?); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.CreatedOn, value))
                    {
                        Entity.CreatedOn = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => CreatedOn);
                }
            }
        }

        /// <summary>
        /// Setting this only flags the entity; nothing in this class removes or hides the item.
        /// </summary>
        public bool IsDeleted
        {
            get { return Entity != null ? Entity.IsDeleted : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsDeleted, value))
                    {
                        Entity.IsDeleted = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IsDeleted);
                }
            }
        }



        /// <summary>
        /// The role identifier and the role name are separate fields with no link in this class.
        /// Setting one does not update the other, so callers must keep the pair consistent.
        /// </summary>
        public string FirstLevelApprovalRoleIdentifier
        {
            get { return Entity != null ? Entity.FirstLevelApprovalRoleIdentifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstLevelApprovalRoleIdentifier, value))
                    {
                        Entity.FirstLevelApprovalRoleIdentifier = value;

                        AddConditionalIsDirty();

                    }

                    RaisePropertyChanged(() => FirstLevelApprovalRoleIdentifier);
                }
            }
        }

        public string FirstLevelApprovalRoleName
        {
            get { return Entity != null ? Entity.FirstLevelApprovalRoleName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.FirstLevelApprovalRoleName, value))
                    {
                        Entity.FirstLevelApprovalRoleName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => FirstLevelApprovalRoleName);
                }
            }
        }

        /// <summary>
        /// Same pairing as the first-level role: the identifier and the name below must be set
        /// separately.
        /// </summary>
        public string SecondLevelApprovalRoleIdentifier
        {
            get { return Entity != null ? Entity.SecondLevelApprovalRoleIdentifier : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondLevelApprovalRoleIdentifier, value))
                    {
                        Entity.SecondLevelApprovalRoleIdentifier = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SecondLevelApprovalRoleIdentifier);
                }
            }
        }

        public string SecondLevelApprovalRoleName
        {
            get { return Entity != null ? Entity.SecondLevelApprovalRoleName : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.SecondLevelApprovalRoleName, value))
                    {
                        Entity.SecondLevelApprovalRoleName = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => SecondLevelApprovalRoleName);
                }
            }
        }

        public bool Mapped
        {
            get { return Entity != null ? Entity.Mapped : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.Mapped, value))
                    {
                        Entity.Mapped = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => Mapped);
                }
            }
        }

        /// <summary>
        /// Maps to the entity field DocumentTypNames as a single string; no splitting or joining is
        /// done here.
        /// </summary>
        public string DocumentTypNames
        {
            get { return Entity != null ? Entity.DocumentTypNames : default(string); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.DocumentTypNames, value))
                    {
                        Entity.DocumentTypNames = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => DocumentTypNames);
                }
            }
        }
        public bool IsSelfSupplied
        {
            get { return Entity != null ? Entity.IsSelfSupplied : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsSelfSupplied, value))
                    {
                        Entity.IsSelfSupplied = value;

                        AddConditionalIsDirty();
                    }

                    RaisePropertyChanged(() => IsSelfSupplied);
                }
            }
        }

        /// <summary>
        /// The only property whose change calls a hook. The callback runs after the dirty mark and
        /// before PropertyChanged, so a handler sees the new entity value before bindings are
        /// notified.
        /// </summary>
        public bool IsShowInVmdm
        {
            get { return Entity != null ? Entity.IsShowInVmdm : default(bool); }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.IsShowInVmdm, value))
                    {
                        Entity.IsShowInVmdm = value;

                        AddConditionalIsDirty();

                        OnIsShowInVmdmChanged();
                    }

                    RaisePropertyChanged(() => IsShowInVmdm);
                }
            }
        }

        /// <summary>
        /// Does nothing while no callback is assigned. It is reached only from the IsShowInVmdm
        /// setter, and only when the value really changed.
        /// </summary>
        private void OnIsShowInVmdmChanged()
        {
            if (ShowInVmdmChanged != null)
            {
                ShowInVmdmChanged();
            }
        }

        #endregion
    }
}
