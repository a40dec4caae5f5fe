/*
 * Exposes the fields of an IncidentDetConditions entity, held by the BaseEntityWrapper base, as
 * bindable properties. Every property follows one pattern. The getter reads through to Entity and
 * yields null or the type's default when no entity is attached. The setter writes to Entity only
 * when the new value differs, records that through AddConditionalIsDirty, then raises a change
 * notification. Nothing is stored in this class itself, so the entity is the only state the
 * properties share, and it must be set on the base before any edit takes effect.
 */
using System.Linq.Expressions;
using EvraTo.Contracts.DtoClasses;
using EvraTo.Framework.Common.ViewModel;

namespace EvraTo.Framework.Common.Module.ViewModelBase

{
    /// <summary>
    /// Twelve pass-through properties; none validates or converts values, so the entity receives
    /// exactly what bindings assign.
    /// </summary>
    public class IncidentDetConditionsViewModel : BaseEntityWrapper<IncidentDetConditions>
    {
        public string Abbreviation { //Abbreviation
            get
            {
                // With no entity this reads null, and the null check keeps the getter from
                // dereferencing a missing entity.
                return Entity!=null?Entity.Abbreviation:null;}
            set{
                // When Entity is null the assignment is dropped: there is no dirty mark and no
                // notification, so a value assigned before the entity is attached is lost.
                if (Entity != null)
                {
                    // object.Equals compares string contents, so assigning the same text again is
                    // not a change. Null and an empty string count as different, so changing a
                    // field from null to an empty string marks it dirty.
                    if (!object.Equals(Entity.Abbreviation, value))
                    {
                        Entity.Abbreviation= value;
                        AddConditionalIsDirty();
                    }
                    // The notification sits outside the equality check, so it fires on every
                    // assignment while an entity is attached, including unchanged ones; only the
                    // dirty mark depends on a real change.
                    RaisePropertyChanged(() => Abbreviation);
                }
            
	         } 
        }
        
        public string Addit { //Addit
            get
            {
                return Entity!=null?Entity.Addit:null;}
            set{
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Addit, value))
                    {
                        Entity.Addit= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Addit);
                }
            
	         } 
        }
        
        public bool Deleted { //Deleted
            get
            {
                // Without an entity this reports false, which a binding cannot tell apart from a
                // stored false.
                return Entity!=null?Entity.Deleted:default(bool);}
            set{
                if (Entity != null)
                {
                    // Both bools are boxed for object.Equals, which still compares them by value:
                    // true against true is equal, so nothing is marked dirty.
                    if (!object.Equals(Entity.Deleted, value))
                    {
                        Entity.Deleted= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Deleted);
                }
            
	         } 
        }
        
        public string Description { //Description
            get
            {
                return Entity!=null?Entity.Description:null;}
            set{
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Description, value))
                    {
                        Entity.Description= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Description);
                }
            
	         } 
        }
        
        public string Devision { //Devision
            get
            {
                return Entity!=null?Entity.Devision:null;}
            set{
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Devision, value))
                    {
                        Entity.Devision= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Devision);
                }
            
	         } 
        }
        
        /// <summary>
        /// Identifiers here are plain strings compared by exact text, so a difference only in case
        /// or whitespace counts as a change.
        /// </summary>
        public string IncManDetConditionsIdcId { //IncManDetConditionsIdcId
            get
            {
                return Entity!=null?Entity.IncManDetConditionsIdcId:null;}
            set{
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncManDetConditionsIdcId, value))
                    {
                        Entity.IncManDetConditionsIdcId= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncManDetConditionsIdcId);
                }
            
	         } 
        }
        
        public string IncManDetConditionsImrId { //IncManDetConditionsImrId
            get
            {
                return Entity!=null?Entity.IncManDetConditionsImrId:null;}
            set{
                if (Entity != null)
                {
                    if (!object.Equals(Entity.IncManDetConditionsImrId, value))
                    {
                        Entity.IncManDetConditionsImrId= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => IncManDetConditionsImrId);
                }
            
	         } 
        }
        
        public string LongDescription { //LongDescription
            get
            {
                return Entity!=null?Entity.LongDescription:null;}
            set{
                if (Entity != null)
                {
                    if (!object.Equals(Entity.LongDescription, value))
                    {
                        Entity.LongDescription= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => LongDescription);
                }
            
	         } 
        }
        
        public int Order { //Order
            get
            {
                // Reads 0 without an entity, the same as a stored order of 0.
                return Entity!=null?Entity.Order:default(int);}
            set{
                if (Entity != null)
                {
                    // Boxed ints compare by value: setting 3 over a stored 3 is equal, so only the
                    // notification is raised.
                    if (!object.Equals(Entity.Order, value))
                    {
                        Entity.Order= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Order);
                }
            
	         } 
        }
        
        public string Parent { //Parent
            get
            {
                return Entity!=null?Entity.Parent:null;}
            set{
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Parent, value))
                    {
                        Entity.Parent= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Parent);
                }
            
	         } 
        }
        
        public string StatusAnalysisId { //StatusAnalysisId
            get
            {
                return Entity!=null?Entity.StatusAnalysisId:null;}
            set{
                if (Entity != null)
                {
                    if (!object.Equals(Entity.StatusAnalysisId, value))
                    {
                        Entity.StatusAnalysisId= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => StatusAnalysisId);
                }
            
	         } 
        }
        
        public int? Value { //Value
            get
            {
                // default(int?) is null, so having no entity and having an entity with no value
                // read the same.
                return Entity!=null?Entity.Value:default(int?);}
            set{
                if (Entity != null)
                {
                    // A null int? boxes to a null reference, so object.Equals(null, null) is true
                    // and clearing an already empty Value does not mark the entity dirty; 5
                    // against null is unequal and does.
                    if (!object.Equals(Entity.Value, value))
                    {
                        Entity.Value= value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Value);
                }
            
	         } 
        }
   }
}
