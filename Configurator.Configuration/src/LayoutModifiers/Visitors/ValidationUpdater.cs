/*
 * Refreshes validation settings through ValidateRegexUpdater, using the given device family and
 * spec id (1 by default). This covers validatable elements that have Validate or
 * ValidationDependsOn set, plus the list config of such components, and the data types of any
 * typed file transfer.
 */
using Configurator.Base.Device;
using Configurator.LayoutModels;

namespace Configurator.Configuration.LayoutModifiers.Visitors;

internal class ValidationUpdater : ILayoutElementVisitor
{
    private readonly IValidationProvider _validationProvider;
    private readonly DeviceFamily _deviceFamily;
    private readonly int _specId;

    public ValidationUpdater(IValidationProvider validationProvider, DeviceFamily deviceFamily, int specId = 1)
    {
        _validationProvider = validationProvider;
        _deviceFamily = deviceFamily;
        _specId = specId;
    }

    public void Visit(ILayoutElement element)
    {
        // Because && binds tighter than ||, this branch is taken when the element is not
        // validatable or when both Validate and ValidationDependsOn are null.
        if (element is not IValidatable component || component.Validate == null && component.ValidationDependsOn == null)
        {
            // The data types of a typed file transfer are still updated when the element itself
            // needs no validation update.
            UpdateTypeFileTransfer(element);
            return;
        }

        ValidateRegexUpdater.Update(component, _validationProvider, _deviceFamily, _specId);
        
        if (element is Component { ListConfig: not null } c)
        {
            ValidateRegexUpdater.Update(c.ListConfig, _validationProvider, _deviceFamily, _specId);
        }

        UpdateTypeFileTransfer(element);
    }

    private void UpdateTypeFileTransfer(ILayoutElement element)
    {
        if (element is not TypedFileTransfer { DataTypes: not null } typedFileTransfer)
        {
            return;
        }

        foreach (var dataType in typedFileTransfer.DataTypes!)
        {
            ValidateRegexUpdater.Update(dataType, _validationProvider, _deviceFamily, _specId);
        }
    }

    public void Finish()
    {
        //do nothing
    }
}
