/*
 * Wraps a MarineCausationDetail entity for binding, forwarding each property to the entity and
 * tracking edits. Every entity-backed setter runs the same steps in order: a changing hook that
 * may rewrite the value, an equality test, then a write, a conditional dirty mark and a changed
 * hook, and finally a change notice. Name is the one value kept outside the entity, and
 * OnInitialised fills it from LookupCode when a constructor runs. With Entity null, getters return
 * null or the type default and setters do nothing.
 */
using System;
using EvraTo.Framework.Common.Model.Marine.Common;
using EvraTo.Framework.Common.Services;
using EvraTo.Framework.Common.Model;
using EvraTo.Framework.Common.Model.Vessel;
using System.Linq.Expressions;
using EvraTo.Framework.Common.ViewModel;
using EvraTo.DataServices.Shared.Enumerations;
using EvraTo.DataServices.Shared.Enumerations.Vessel;
using static EvraTo.Framework.Common.Module.ViewModel.Data.Enumerations;

namespace EvraTo.Framework.Common.Module.ViewModel.Marine.Causation
{
    #region Public Class MarineCausationDetailViewModel

    public partial class MarineCausationDetailViewModel : BaseEntityWrapper<MarineCausationDetail>
    {
        #region Private Fields

        /// <summary>
        /// Display name derived from LookupCode; it is kept outside the entity and does not mark
        /// the record dirty.
        /// </summary>
        private string _name;

        #endregion

        #region Public Properties

                /// <summary>
                /// object.Equals on two strings compares them by value and is case-sensitive, so
                /// replacing "A" with "a" counts as a change and dirties the record.
                /// </summary>
                public string MdcId
                {
                    get { return Entity != null ? Entity.MdcId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            // The hook takes the value by ref, so it can coerce the input before
                            // the comparison. If it turns the input into the stored value, nothing
                            // is written or dirtied, but the notice below still goes out.
                            OnMdcIdChanging(ref value);

                            if (!object.Equals(Entity.MdcId, value))
                            {
                                Entity.MdcId = value;
                                // This is reached only inside the inequality branch, so it runs
                                // once per real change and never when the same value is bound
                                // again.
                                AddConditionalIsDirty();
                                
                                // The changed hook runs after the entity already holds the new
                                // value, so an implementation reads the updated state.
                                OnMdcIdChanged();
                            }

                            // This is raised on every assignment while an entity is wrapped, even
                            // when nothing changed, so a view refreshes to show any value the
                            // changing hook put in place.
                            RaisePropertyChanged(() => MdcId);
                        }
                    }
                }
                    
                public string VesId
                {
                    get { return Entity != null ? Entity.VesId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnVesIdChanging(ref value);

                            if (!object.Equals(Entity.VesId, value))
                            {
                                // VesId and the other id strings follow the MdcId steps, including
                                // the case-sensitive comparison.
                                Entity.VesId = value;
                                AddConditionalIsDirty();
                                
                                OnVesIdChanged();
                            }

                            RaisePropertyChanged(() => VesId);
                        }
                    }
                }
                    
                public string VlkIdSourceType
                {
                    get { return Entity != null ? Entity.VlkIdSourceType: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnVlkIdSourceTypeChanging(ref value);

                            if (!object.Equals(Entity.VlkIdSourceType, value))
                            {
                                Entity.VlkIdSourceType = value;
                                AddConditionalIsDirty();
                                
                                OnVlkIdSourceTypeChanged();
                            }

                            RaisePropertyChanged(() => VlkIdSourceType);
                        }
                    }
                }
                    
                public string SourceId
                {
                    get { return Entity != null ? Entity.SourceId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnSourceIdChanging(ref value);

                            if (!object.Equals(Entity.SourceId, value))
                            {
                                Entity.SourceId = value;
                                AddConditionalIsDirty();
                                
                                OnSourceIdChanged();
                            }

                            RaisePropertyChanged(() => SourceId);
                        }
                    }
                }
                    
                public string IadId
                {
                    get { return Entity != null ? Entity.IadId: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnIadIdChanging(ref value);

                            if (!object.Equals(Entity.IadId, value))
                            {
                                Entity.IadId = value;
                                AddConditionalIsDirty();
                                
                                OnIadIdChanged();
                            }

                            RaisePropertyChanged(() => IadId);
                        }
                    }
                }
                    
                /// <summary>
                /// Nullable, so an unset value stays distinct from false.
                /// </summary>
                public Boolean? BitValue
                {
                    get { return Entity != null ? Entity.BitValue: default(System.Boolean?); }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnBitValueChanging(ref value);

                            // Boxed nullable values compare by value here, so going from null to
                            // false is a change and marks the record dirty, while false to false
                            // is not.
                            if (!object.Equals(Entity.BitValue, value))
                            {
                                Entity.BitValue = value;
                                AddConditionalIsDirty();
                                
                                OnBitValueChanged();
                            }

                            RaisePropertyChanged(() => BitValue);
                        }
                    }
                }
                    
                public string Comments
                {
                    get { return Entity != null ? Entity.Comments: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnCommentsChanging(ref value);

                            if (!object.Equals(Entity.Comments, value))
                            {
                                Entity.Comments = value;
                                AddConditionalIsDirty();
                                
                                OnCommentsChanged();
                            }

                            RaisePropertyChanged(() => Comments);
                        }
                    }
                }
                    
                /// <summary>
                /// With no Entity this reads false.
                /// </summary>
                public Boolean IsDeleted
                {
                    get { return Entity != null ? Entity.IsDeleted: default(System.Boolean); }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnIsDeletedChanging(ref value);

                            // Setting true only stores the flag and dirties the record; the setter
                            // itself removes nothing.
                            if (!object.Equals(Entity.IsDeleted, value))
                            {
                                Entity.IsDeleted = value;
                                AddConditionalIsDirty();
                                
                                OnIsDeletedChanged();
                            }

                            RaisePropertyChanged(() => IsDeleted);
                        }
                    }
                }
                    
                public string LongDescription
                {
                    get { return Entity != null ? Entity.LongDescription: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnLongDescriptionChanging(ref value);

                            if (!object.Equals(Entity.LongDescription, value))
                            {
                                Entity.LongDescription = value;
                                AddConditionalIsDirty();
                                
                                OnLongDescriptionChanged();
                            }

                            RaisePropertyChanged(() => LongDescription);
                        }
                    }
                }
                    
                public string LookupCode
                {
                    get { return Entity != null ? Entity.LookupCode: null; }
                    set 
                    {
                        if (Entity != null)
                        {
                            OnLookupCodeChanging(ref value);

                            if (!object.Equals(Entity.LookupCode, value))
                            {
                                Entity.LookupCode = value;
                                AddConditionalIsDirty();
                                
                                // If no other part of the class implements this hook, the call is
                                // removed at compile time, and nothing on this path refreshes Name
                                // for the new code.
                                OnLookupCodeChanged();
                            }

                            RaisePropertyChanged(() => LookupCode);
                        }
                    }
                }
                    
                public string Name
                {
                    get { return _name; }
                    // Name has no changing or changed hooks, unlike the entity-backed properties,
                    // and writes only the private field.
                    set { Set(() => Name, ref _name, value); }
                }

        #endregion

        #region Constructors

                /// <summary>
                /// Wraps a new empty record; OnCreated runs before OnInitialised, so Name reflects
                /// any LookupCode set by then.
                /// </summary>
                public MarineCausationDetailViewModel(INavigationContext context, bool isStartMarkingDirty)
                    : base(new MarineCausationDetail(), context, true, isStartMarkingDirty)
                {
                    // OnCreated runs only in this new-record constructor; the constructors that
                    // wrap an existing entity skip it.
                    OnCreated();

                    OnInitialised();
                }

                /// <summary>
                /// Wraps an existing record.
                /// </summary>
                public MarineCausationDetailViewModel(INavigationContext context, MarineCausationDetail entity)
                    : base(entity, context)
                {
                    // This is reached after a two-argument base call that passes no flags, unlike
                    // the entity-first overload below, and OnCreated is not called on this path.
                    OnInitialised();
                }

        #endregion

        #region Private Method

                /// <summary>
                /// Name is set only here, once, from LookupCode; changing LookupCode afterwards
                /// leaves Name stale.
                /// </summary>
                private void OnInitialised()
                {
                    // Codes outside the five known causes, and a null code, leave Name as null.
                    if (LookupCode == DefectCausationLookup.CLMDC_001.GetKeyValue())
                        Name = DefectCausationLookup.CLMDC_001.GetDescription();
                    else if (LookupCode == DefectCausationLookup.CLMDC_002.GetKeyValue())
                        Name = DefectCausationLookup.CLMDC_002.GetDescription();
                    else if (LookupCode == DefectCausationLookup.CLMDC_003.GetKeyValue())
                        Name = DefectCausationLookup.CLMDC_003.GetDescription();
                    else if (LookupCode == DefectCausationLookup.CLMDC_004.GetKeyValue())
                        Name = DefectCausationLookup.CLMDC_004.GetDescription();
                    else if (LookupCode == DefectCausationLookup.CLMDC_005.GetKeyValue())
                        Name = DefectCausationLookup.CLMDC_005.GetDescription();
                }

        #endregion
        /// <summary>
        /// Each entity-backed property has a changing and changed hook pair. A call to a partial
        /// method with no implementing declaration is removed by the compiler, together with the
        /// evaluation of its arguments.
        /// </summary>
        partial void OnMdcIdChanging(ref string value);
        partial void OnMdcIdChanged();
        partial void OnVesIdChanging(ref string value);
        partial void OnVesIdChanged();
        partial void OnVlkIdSourceTypeChanging(ref string value);
        partial void OnVlkIdSourceTypeChanged();
        partial void OnSourceIdChanging(ref string value);
        partial void OnSourceIdChanged();
        partial void OnIadIdChanging(ref string value);
        partial void OnIadIdChanged();
        partial void OnBitValueChanging(ref Boolean? value);
        /// <summary>
        /// Unlike its siblings, this hook is a protected virtual method with an empty body, so a
        /// derived class can override it to react once BitValue has changed on the entity.
        /// </summary>
        protected virtual void OnBitValueChanged() { }
        partial void OnCommentsChanging(ref string value);
        partial void OnCommentsChanged();
        /// <summary>
        /// The ref parameter lets the hook veto a change. For example, with false stored and true
        /// assigned, a hook that resets the value to false makes the two equal, so nothing is
        /// written or dirtied.
        /// </summary>
        partial void OnIsDeletedChanging(ref Boolean value);
        partial void OnIsDeletedChanged();
        partial void OnLongDescriptionChanging(ref string value);
        partial void OnLongDescriptionChanged();
        partial void OnLookupCodeChanging(ref string value);
        partial void OnLookupCodeChanged();

        /// <summary>
        /// This chains to the new-record constructor and passes true for isStartMarkingDirty.
        /// </summary>
        public MarineCausationDetailViewModel(INavigationContext context)
            : this(context, true)
        {
        }

        /// <summary>
        /// With the entity first and the context second, this overload chains to the three-argument
        /// constructor. The context-first overload instead goes straight to the two-argument base
        /// call.
        /// </summary>
        public MarineCausationDetailViewModel(MarineCausationDetail entity, INavigationContext context)
            : this(entity, context, true)
        {
        }

        /// <summary>
        /// This passes false as the third base argument, where the new-record constructor passes
        /// true, and adds a fifth argument of true that the context-first overload leaves out.
        /// </summary>
        public MarineCausationDetailViewModel(MarineCausationDetail entity, INavigationContext context, bool isStartMarkingDirty)
            : base(entity, context, false, isStartMarkingDirty, true)
        {
            // Name is filled from the wrapped entity's existing LookupCode, so a loaded record
            // whose code equals the key value of CLMDC_002 shows the description of CLMDC_002 at
            // once.
            OnInitialised();
        }
    }

    #endregion
}
