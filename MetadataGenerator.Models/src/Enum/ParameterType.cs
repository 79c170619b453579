namespace MetadataGenerator.Models.Enum;

/// <summary>
/// Allowed data types for Parameters
/// </summary>
public enum ParameterType
{
    /// <summary>
    /// String parameter
    /// </summary>
    String = 0,

    /// <summary>
    /// 32bit integer parameter
    /// </summary>
    Int32 = 1,

    /// <summary>
    /// 32 bit unsigned integer parameter 
    /// </summary>
    UInt32 = 2,

    /// <summary>
    /// 64 bit floating point parameter
    /// </summary>
    Double = 3,

    /// <summary>
    /// 32 bit floating point parameter (float)
    /// </summary>
    Float = 4,
        
    /// <summary>
    /// 8 bit unsigned integer parameter (byte)
    /// </summary>
    Byte = 5,

    /// <summary>
    /// 16 bit integer parameter 
    /// </summary>
    Int16 = 6,

    /// <summary>
    /// 16 bit unsigned integer parameter 
    /// </summary>
    UInt16 = 7,

    /// <summary>
    /// 64 bit integer parameter 
    /// </summary>
    Int64 = 8,

    /// <summary>
    /// 64 bit unsigned integer parameter 
    /// </summary>
    UInt64 = 9,

    /// <summary>
    /// Level sensor parameter that stores calibration for analog level sensors.
    /// </summary>
    LLS = 10,

    /// <summary>
    /// Stores DS18B20 sensor serial number
    /// </summary>
    Dallas = 11,

    /// <summary>
    /// Parameter stores hexadecimal data that are encoded as a hexadecimal string.
    /// (ex. 0xFF123C00)
    /// </summary>
    Hex = 12,
    
    /// <summary>
    /// Unknown
    /// </summary>
    Unknown = 13,

    /// <summary>
    /// Type text that is not a known type
    /// </summary>
    None = 14
}
