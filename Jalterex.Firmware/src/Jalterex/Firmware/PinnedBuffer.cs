/*
 * Wraps a byte array and pins it so its address stays fixed, letting structs and strings be read
 * from memory by offset. The constructor pins the array and caches the address, and the
 * address-based reads use that address until Dispose frees the pin.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading.Tasks;

namespace Jalterex.Firmware;

internal partial class PinnedBuffer : IDisposable
{
  private readonly byte[] buffer;
  private readonly GCHandle handle;
  private readonly nint address;

  public byte[] GetBytes()
  {
    return this.buffer;
  }

  public PinnedBuffer(byte[] bytes)
  {
    this.buffer = bytes;
    this.handle = GCHandle.Alloc((object) bytes, GCHandleType.Pinned);
    this.address = this.handle.AddrOfPinnedObject();
  }

  public static PinnedBuffer Open(string path)
  {
    return new PinnedBuffer(File.ReadAllBytes(path));
  }

  public static async Task<PinnedBuffer> OpenAsync(string path)
  {
    return new PinnedBuffer(await File.ReadAllBytesAsync(path).ConfigureAwait(false));
  }

  public void Dispose()
  {
    this.Dispose2(true);
    GC.SuppressFinalize((object) this);
  }

  protected virtual void Dispose2(bool disposing)
  {
    // Frees the pin whatever disposing is, so afterwards the array may move and the cached address
    // no longer points at it.
    this.handle.Free();
  }

  public T ReadStruct<T>(int offset) where T : struct
  {
    // No range check here, so offset plus the size of T must stay inside the buffer.
    return (T) Marshal.PtrToStructure(this.address + offset, typeof (T));
  }

  public nint GetAddress(int offset)
  {
    return this.address + offset;
  }

  public IEnumerable<T> ReadStructs<T>(int offset, int size, int count) where T : struct
  {
    return PinnedBuffer.ReadStructs<T>(this.GetAddress(offset), size, count);
  }

  public string ReadUnicode(int offset, int count)
  {
    // count is in characters of two bytes each, so count 5 reads 10 bytes.
    return this.ReadString(offset, count, 2, Encoding.Unicode);
  }

  public string ReadAscii(int offset, int count)
  {
    return this.ReadString(offset, count, 1, Encoding.ASCII);
  }

  public byte[] ReadBytes(int offset, int length)
  {
    byte[] numArray = new byte[length];
    // Returns a copy, unlike GetBytes, which hands out the pinned array itself.
    Array.Copy((Array) this.buffer, offset, (Array) numArray, 0, length);
    return numArray;
  }

  public static string DecodeAscii(params byte[] bytes)
  {
    return Encoding.ASCII.GetString(bytes);
  }

  public static unsafe void CopyMemory(
    byte* source,
    int sourceOffset,
    byte* destination,
    int destinationOffset,
    int length)
  {
    for (int index = 0; index < length; ++index)
      destination[destinationOffset + index] = source[sourceOffset + index];
  }

  private string ReadString(
    int offset,
    int count,
    int charSize,
    Encoding encoding)
  {
    int byteCount = count * charSize;
    // A zero or negative count gives an empty string without calling GetString.
    if (byteCount <= 0)
      return string.Empty;
    return encoding.GetString(this.buffer, offset, byteCount);
  }
}
