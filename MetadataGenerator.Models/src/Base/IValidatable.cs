/*
 * Declares string settings for a validation rule and what it depends on.
 */
namespace MetadataGenerator.Models.Base
{
    public interface IValidatable
    {
        string Validate { get; set; }
        string ValidationDependsOn { get; set; }
    }
}
