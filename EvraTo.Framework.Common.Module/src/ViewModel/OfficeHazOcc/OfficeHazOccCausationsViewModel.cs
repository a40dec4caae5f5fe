/*
 * Wraps one OfficeHazOccCausation entity and exposes its four fields through setters that follow
 * the same order of check, hook, compare, write, dirty call and notify. It adds a Name property
 * that is held only on the view model. OnInitialised fills Name from LookupCode, and the
 * constructor calls it right after OnCreated; it maps each of five recognised lookup codes to a
 * fixed label. The partial Changing and Changed hooks declared at the end are compiled away unless
 * another part of the class implements them.
 */
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.Framework.Common.Model.Marine.OfficeHazOcc;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.ViewModel;
using System;
using System.Linq.Expressions;

namespace EvraTo.Framework.Common.Module.ViewModel.OfficeHazOcc
{
    public partial class OfficeHazOccCausationsViewModel : BaseEntityWrapper<OfficeHazOccCausation>
    {
        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccCausation.IadId"/>
        /// </summary>
        public string IadId
        {
            get
            {
                return this.Entity != null ? this.Entity.IadId : default;
            }
            set
            {
                // A missing entity makes this setter do nothing, and no notification is raised.
                if (this.Entity != null)
                {
                    this.OnIadIdChanging(ref value);
                    if (!object.Equals(this.Entity.IadId, value))
                    {
                        this.Entity.IadId = value;
                        this.AddConditionalIsDirty();
                        this.OnIadIdChanged();
                    }
                    this.RaisePropertyChanged(() => this.IadId);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccCausation.Description"/>
        /// </summary>
        public string Description
        {
            get
            {
                return this.Entity != null ? this.Entity.Description : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.Description, value))
                    {
                        this.Entity.Description = value;
                        this.AddConditionalIsDirty();
                        this.OnDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.Description);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccCausation.LongDescription"/>
        /// </summary>
        public string LongDescription
        {
            get
            {
                return this.Entity != null ? this.Entity.LongDescription : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLongDescriptionChanging(ref value);
                    if (!object.Equals(this.Entity.LongDescription, value))
                    {
                        this.Entity.LongDescription = value;
                        this.AddConditionalIsDirty();
                        this.OnLongDescriptionChanged();
                    }
                    this.RaisePropertyChanged(() => this.LongDescription);
                }
            }
        }

        /// <summary>
        /// A wrapper for <see cref="OfficeHazOccCausation.LookupCode"/>
        /// </summary>
        public string LookupCode
        {
            get
            {
                return this.Entity != null ? this.Entity.LookupCode : default;
            }
            set
            {
                if (this.Entity != null)
                {
                    this.OnLookupCodeChanging(ref value);
                    // This setter does not recompute Name itself. Name changes only when
                    // OnInitialised runs again or when Name is assigned directly.
                    if (!object.Equals(this.Entity.LookupCode, value))
                    {
                        this.Entity.LookupCode = value;
                        this.AddConditionalIsDirty();
                        this.OnLookupCodeChanged();
                    }
                    this.RaisePropertyChanged(() => this.LookupCode);
                }
            }
        }

        /// <summary>
        /// Backing field for Name. It lives on the view model, not on the OfficeHazOccCausation
        /// entity.
        /// </summary>
        private string _name;
        public string Name
        {
            get { return _name; }
            // Name goes through the base Set helper with a ref to its field, not through the
            // entity, so AddConditionalIsDirty is not called here as it is in the entity-backed
            // setters.
            set { Set(() => Name, ref _name, value); }
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OfficeHazOccCausationsViewModel" /> class.
        /// </summary>
        public OfficeHazOccCausationsViewModel(INavigationContext context, bool isStartMarkingDirty) : 
                base(new OfficeHazOccCausation(), context, true, isStartMarkingDirty, true)
        {
            // At this point the entity is the one just created, so OnInitialised sees whatever
            // LookupCode a new OfficeHazOccCausation starts with.
            this.OnCreated();
            this.OnInitialised();
        }

        /// <summary>
        /// Performs additional custom initialization.
        /// </summary>
        public void OnInitialised() 
        {
            // Each branch compares LookupCode with the key that EnumsHelper.GetKeyValue returns
            // for one OfficeHazOccLookupCodes member, using string ==, which is ordinal and
            // case-sensitive; the first match wins.
            if (LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBACT))
            {
                Name = "Substandard Acts";
            }
            else if (LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.OSBCON))
            {
                Name = "Substandard Conditions";
            }
            else if (LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.ORCHUM))
            {
                Name = "Human Factors";
            }
            else if (LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.ORCJOB))
            {
                Name = "Job Factors";
            }
            else if (LookupCode == EnumsHelper.GetKeyValue(OfficeHazOccLookupCodes.ORCMAN))
            {
                // A LookupCode that matches none of the five keys leaves Name at its previous
                // value, which is null if Name was never set.
                Name = "Management Failure";
            }
        }
        /// <summary>
        /// The Changing hooks take the value by ref, so an implementation can change it before the
        /// setter's equality check and write.
        /// </summary>
        partial void OnIadIdChanging(ref string value);
        partial void OnIadIdChanged();
        partial void OnDescriptionChanging(ref string value);
        partial void OnDescriptionChanged();
        partial void OnLongDescriptionChanging(ref string value);
        partial void OnLongDescriptionChanged();
        partial void OnLookupCodeChanging(ref string value);
        partial void OnLookupCodeChanged();
    }
}
