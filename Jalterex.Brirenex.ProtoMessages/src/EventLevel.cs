/*
 * Defines the logging event level enum; each member carries its schema name, which protobuf
 * reflection and JSON formatting use instead of the C# name.
 */
#pragma warning disable 1591, 0612, 3021, 8981
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace Jalterex.Brirenex.ProtoMessages {

  #region Enums

  /// <summary>
  /// Logging event level
  /// </summary>
  public enum EventLevel {
    /// <summary>
    /// Critical is 0, so default(EventLevel) yields Critical rather than Debug.
    /// </summary>
    [pbr::OriginalName("CRITICAL")] Critical = 0,
    [pbr::OriginalName("ERROR")] Error = 1,
    [pbr::OriginalName("INFO")] Info = 2,
    [pbr::OriginalName("DEBUG")] Debug = 3,
  }

  #endregion

}

#endregion Designer generated code
