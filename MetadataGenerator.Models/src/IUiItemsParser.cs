/*
 * Contract for looking up parsed UI items: IO and CAN items, parameters, list components, custom
 * buttons, geofencing and Bluetooth items. Single lookups are declared nullable, and
 * NotNullWhen(true) means TryGetParameter's out value is non-null whenever it returns true.
 */
using System.Diagnostics.CodeAnalysis;
using MetadataGenerator.Models.Base;
using MetadataGenerator.Models.Base.Geofence;
using MetadataGenerator.Models.Base.Io;

namespace MetadataGenerator.Models;

public interface IUiItemsParser
{
    IOItem? GetIoItemByAvlId( int avlId );

    IOItem? GetIoItemById( int ioId );

    CanItem? GetCanItemByAvlId( int avlId );

    CanItem? GetCanItemById( int ioId );
    
    Geofencing? GetGeofencing();

    Component? GetListComponent( string listId, bool isComponentComposite = false );

    Component? GetParameterByGuid( string guid );

    Component? GetParameterById( int? id );

    bool TryGetParameter( ParameterRequest parameterId, [NotNullWhen( true )] out Component? parameter );

    CustomButton? GetCustomButtonByRequestId( string requestId );

    List<BtItem> GetBtItems();

    List<BtDevice> GetBtDevices();
}
