/*
 * Enum with no named members; its underlying type is int, so its default value is 0.
 */
using System.Runtime.Serialization;

namespace EvraTo.Contracts.Custom.Crew
{
    public enum CrewDebriefingQuestionType
    {
    }
}
