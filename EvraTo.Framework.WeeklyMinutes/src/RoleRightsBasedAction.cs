/*
 * Holds a fixed role-rights key for the notes import action.
 */
namespace EvraTo.Framework.WeeklyMinutes
{
    public class RoleRightsBasedAction
    {
        public const string ImportNotes = "01E234D2-BBE4-486C-A974-E2E26CA17E29";
    }
}
