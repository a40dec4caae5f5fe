/*
 * Wraps a HazOccCausation entity for UI binding, with four pass-through properties that mark the
 * entity dirty only on a real change. It also carries a display Name that is not stored on the
 * entity. Name is chosen once, when the constructor calls OnInitialised, by comparing LookupCode
 * with the key values of five HazOccStatCodes cause categories.
 */
using GalaSoft.MvvmLight.Threading;
using EvraTo.Contracts.Custom.HazardousOccurrences;
using EvraTo.DataServices.Shared.Contracts;
using EvraTo.DataServices.Shared.Contracts.Common;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.Framework.Common.Services;

namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class HazOccCausationViewModel : BaseEntityWrapper<HazOccCausation>
    {
        #region Constructor

        /// <summary>
        /// A new entity has a null LookupCode, so no category matches and Name stays null.
        /// </summary>
        public HazOccCausationViewModel(INavigationContext context, bool isStartMarkingDirty = true)
            : base(new HazOccCausation(), context, true, isStartMarkingDirty)
        {
            OnInitialised();
        }

        /// <summary>
        /// An existing entity's LookupCode picks its label here. A later change to LookupCode does
        /// not rename it.
        /// </summary>
        public HazOccCausationViewModel(HazOccCausation entity, INavigationContext context, bool isStartMarkingDirty = true)
            : base(entity, context, false, isStartMarkingDirty)
        {
            OnInitialised();
        }

        #endregion

        /// <summary>
        /// Display label for the cause category, set from LookupCode in OnInitialised.
        /// </summary>
        private string _name;

        /// <summary>
        /// Same entity-backed pattern as the other properties. With no Entity, reads give null and
        /// writes are ignored.
        /// </summary>
        public string IadId
        {
            get { return Entity != null ? Entity.IadId : null; }
            set
            {
                if (Entity != null)
                {
                    // Equal values skip the dirty mark but still raise IadId's notification.
                    if (!Equals(Entity.IadId, value))
                    {
                        Entity.IadId = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IadId);
                }
            }
        }
        public string Description
        {
            get { return Entity != null ? Entity.Description : null; }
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
        public string LongDescription
        {
            get { return Entity != null ? Entity.LongDescription : null; }
            set
            {
                if (Entity != null)
                {
                    if (!Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongDescription);
                }
            }
        }
        /// <summary>
        /// The category code that decides which Name OnInitialised assigns.
        /// </summary>
        public string LookupCode
        {
            get { return Entity != null ? Entity.LookupCode : null; }
            set
            {
                if (Entity != null)
                {
                    // Writing a new code does not recompute Name. Only OnInitialised maps a code
                    // to a label.
                    if (!Equals(Entity.LookupCode, value))
                    {
                        Entity.LookupCode = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LookupCode);
                }
            }
        }

        /// <summary>
        /// Compares LookupCode with each category key using ordinal, case-sensitive string
        /// equality, and the first match sets Name. A null or unknown code matches none of them and
        /// leaves Name unchanged.
        /// </summary>
        private void OnInitialised()
        {
            // Each branch calls EnumsHelper.GetKeyValue again and stops at the first match. A code
            // that differs from a key only in letter case matches nothing.
            if (LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubstandardActsCauseCode))
            {
                Name = "Substandard Acts";
            }
            else if(LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.SubstandardConditionsCauseCode))
            {
                Name = "Substandard Conditions";
            }
            else if (LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.HumanFactorsCauseCode))
            {
                Name = "Human Factors";
            }
            else if (LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.JobFactorsCauseCode))
            {
                Name = "Job Factors";
            }
            else if (LookupCode == EnumsHelper.GetKeyValue(HazOccStatCodes.ManagementFailureCauseCode))
            {
                Name = "Management Failure";
            }
        }

        /// <summary>
        /// Name is plain view-model state. Setting it marks nothing dirty, and it overwrites any
        /// label chosen in OnInitialised.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                RaisePropertyChanged(() => Name);
            }
        }
    }
}
