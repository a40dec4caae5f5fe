/*
 * Exposes three text fields of the wrapped part-search result for binding, reading and writing
 * straight through to Entity.
 */
namespace EvraTo.Framework.Common.Module.ViewModelBase
{
    public partial class SearchPartResponseViewModel
    {
        /// <summary>
        /// With no entity the getter returns null, and a write is dropped without any notification.
        /// </summary>
        public string Location { get { return Entity == null ? null : Entity.Location; } set
            {
                if (Entity != null)
                {
                    // Two nulls count as equal here, but null versus empty or a case difference
                    // counts as a change and marks the row dirty.
                    if (!object.Equals(Entity.Location, value))
                    {
                        Entity.Location = value;
                        AddConditionalIsDirty();
                    }
                    // This is raised outside the change check, so bindings hear every write that
                    // reaches an entity, even a repeated value.
                    RaisePropertyChanged(() => Location);
                }
            } }

        public string Condition { get { return Entity == null ? null : Entity.Condition; } set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.Condition, value))
                    {
                        Entity.Condition = value;
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => Condition);
                }
            } }

        public string SerialNumber { get { return Entity == null ? null : Entity.SerialNumber; } set
            {
                if (Entity != null)
                {
                    if (!object.Equals(Entity.SerialNumber, value))
                    {
                        Entity.SerialNumber = value;
                        // As in the other setters, only a real change marks the row dirty.
                        AddConditionalIsDirty();
                    }
                    RaisePropertyChanged(() => SerialNumber);
                }
            } }
    }
}
