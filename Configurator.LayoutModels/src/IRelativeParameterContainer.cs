namespace Configurator.LayoutModels;

/// <summary>
/// A layout part (generic table, manual geofence) whose children name parameters relative to a row
/// or zone instead of by id.
/// </summary>
public interface IRelativeParameterContainer;

/// <summary>
/// The row or zone that a relative parameter name is resolved in.
/// </summary>
public interface IRelativeParameterContext;
