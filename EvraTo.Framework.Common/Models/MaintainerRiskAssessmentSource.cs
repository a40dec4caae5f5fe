/*
 * Lists where a maintainer risk assessment comes from; PublishedJSABookDetail is its only member,
 * with value 0.
 */
namespace EvraTo.Framework.Common.Models
{
    public enum MaintainerRiskAssessmentSource
    {
        PublishedJSABookDetail,
    }
}
