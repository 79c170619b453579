/*
 * For each password-box component, copies one of the device's keywords into the external parameter
 * collection and records on the layout which parameter id holds that keyword. If the collection
 * has no entry for the id, a new one is created. When the device or the collection is null, the
 * visitor does nothing.
 */
using System.Collections.Generic;
using Configurator.Device;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Enums;
using Configurator.Shared.Web.Configuration;

namespace Configurator.Configuration.LayoutModifiers.Visitors;

internal class PasswordUpdater : ILayoutElementVisitor
{
    private readonly bool _canUpdate;
    private readonly Layout _layout;
    private readonly ICollection<RawParameter<int>> _externalParameters;
    private readonly CurrentDevice _onlineDevice;
    public PasswordUpdater(Layout layout, CurrentDevice onlineDevice, ICollection<RawParameter<int>> externalParameters)
    {
        // When this early return is taken, _canUpdate stays false, so Visit returns at once and
        // the null fields are never read.
        if (onlineDevice == null || externalParameters == null)
        {
            return;
        }
        
        _canUpdate = true;
        _layout = layout;
        _externalParameters = externalParameters;
        _onlineDevice = onlineDevice;
    }

    public void Visit(ILayoutElement element)
    {
        if (!_canUpdate ||
            element is not Component { ComponentType: ComponentType.PasswordBox } component)
        {
            return;
        }

        var keywordId = component.ParameterId;
        // The component's ParameterId is matched against entry ids, and the first match is used.
        var externalParameter = _externalParameters.FirstOrDefault(param => param.Id.Equals(keywordId));
        if (externalParameter == null)
        {
            externalParameter = new RawParameter<int> { Id = keywordId };
            // The new entry is added before the id is checked, so an id that is not supported
            // still leaves an empty entry in the collection.
            _externalParameters.Add(externalParameter);
        }

        // Only ids 10 and 11 are handled. Any other password-box id throws NotSupportedException
        // out of Visit.
        switch (keywordId)
        {
            case 10:
                externalParameter.Value = _onlineDevice.Keyword;
                _layout.Keyword = keywordId;
                break;

            case 11:
                externalParameter.Value = _onlineDevice.RecoveryKeyword;
                _layout.RecoveryKeyword = keywordId;
                break;
            
            default:
                throw new NotSupportedException($"PasswordBox with parameter Id: {keywordId} is not supported");
        }
    }

    public void Finish()
    {
        // do nothing
    }
}
