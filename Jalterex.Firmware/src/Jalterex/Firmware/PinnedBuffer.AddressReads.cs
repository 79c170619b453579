using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace Jalterex.Firmware;

internal partial class PinnedBuffer
{
  /// <summary>
  /// Reads count structures laid one after another, size bytes apart, starting at address. The
  /// memory must stay pinned while this runs; the result is a finished array.
  /// </summary>
  public static IEnumerable<T> ReadStructs<T>(nint address, int size, int count) where T : struct
  {
    T[] items = new T[count];
    for (int index = 0; index < count; ++index)
      items[index] = Marshal.PtrToStructure<T>(address + index * size);
    return items;
  }
}
