/*
 * Declares the string settings a component carries to make its visibility or enabled state depend
 * on other components.
 */
namespace MetadataGenerator.Models.Base;

public interface IDependable
{
    string VisibilityDependOn { get; set; }
    string VisibilityDependOnId { get; set; }
    string VisibilityDependOnValues { get; set; }
    string VisibilityDependOnMask { get; set; }
    string InvisibilityDependOnValues { get; set; }
    string DisableOnValues { get; set; }
    string VisibilityDependOnIdDelta { get; set; }
    string DependsOnList { get; set; }
}
