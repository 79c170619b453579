using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;

namespace Jalterex.Firmware.XimMinifier
{
    /// <summary>
    /// Minifier that removes empty partitions from packages.
    /// </summary>
    public class FirmwareMinifier : IDisposable
    {
        private readonly PinnedBuffer data;

        private const uint VERSION = 6;
        private const int WordSize = 4;
        private const int GfhHeaderLength = 8;
        private const uint XimMaxSize = 4194304;
        private const uint MaxContentOffset = 1048576;
        private const uint HeaderMagic = 5066061;

        private static unsafe uint GfhHeaderSize
        {
            get
            {
                return (uint)(sizeof(FirmwareHeader) + GfhHeaderLength);
            }
        }

        private static unsafe uint GfhHeaderSizeWithDynamicHeader
        {
            get
            {
                return (uint)(sizeof(FirmwareHeader) + GfhHeaderLength + XimMaxSize);
            }
        }

        /// <summary>
        /// Returns version of program based on source code version. To change the version go to VERSION and change.
        /// </summary>
        public static uint Version { get { return VERSION; } }

        private FirmwareMinifier(PinnedBuffer data)
        {
            this.data = data;
        }

        /// <summary>Creates instance of FirmwareMinifier originating from byte array.</summary>
        /// <param name="bytes">Content of the package.</param>
        /// <returns>Instance of FirmwareMinifier.</returns>
        public static FirmwareMinifier FromByteArray(byte[] bytes)
        {
            if (bytes == null)
            {
                throw new ArgumentNullException(nameof(bytes));
            }

            return new FirmwareMinifier(new PinnedBuffer(bytes));
        }

        /// <summary>Creates instance of FirmwareMinifier originating from file.</summary>
        /// <param name="pathToFile">Path to file.</param>
        /// <returns>Instance of FirmwareMinifier.</returns>
        public static FirmwareMinifier FromFile(string pathToFile)
        {
            if (string.IsNullOrEmpty(pathToFile))
            {
                throw new ArgumentException("Argument pathToFile shall be a valid path to file");
            }

            return new FirmwareMinifier(PinnedBuffer.Open(pathToFile));
        }

        /// <summary>
        /// Creates instance of FirmwareMinifier originating from file asynchronously.
        /// </summary>
        /// <param name="pathToFile">File path.</param>
        /// <returns>Task that will contain FirmwareMinifier instance.</returns>
        public static Task<FirmwareMinifier> FromFileAsync(string pathToFile)
        {
            // The path is validated before the task is created, so a bad path throws at the call
            // itself rather than inside the returned task.
            if (string.IsNullOrEmpty(pathToFile))
            {
                throw new ArgumentException("Argument pathToFile shall be a valid path to file");
            }

            return OpenFileAsync(pathToFile);
        }

        private static async Task<FirmwareMinifier> OpenFileAsync(string pathToFile)
        {
            // ConfigureAwait(false) stops the continuation from resuming on the caller's
            // synchronization context.
            return new FirmwareMinifier(await PinnedBuffer.OpenAsync(pathToFile).ConfigureAwait(continueOnCapturedContext: false));
        }

        /// <inheritdoc/>
        public void Dispose()
        {
            Dispose(disposing: true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Releases the underlying buffer.
        /// </summary>
        /// <param name="disposing">True when called from Dispose.</param>
        protected virtual void Dispose(bool disposing)
        {
            data.Dispose();
        }

        /// <summary>
        /// Gets minified size.
        /// </summary>
        /// <returns>Minified size.</returns>
        public int GetMinifiedSize()
        {
            // The buffer must be strictly larger than the header, so a buffer of exactly header
            // size is also rejected.
            if (data.GetBytes().Length <= GfhHeaderSize)
            {
                throw new FirmwareMinifierException(FirmwareMinifierErrorCode.SmallInputBuff);
            }

            // Load from beginning of the file
            FirmwareHeader imgWrapper = data.ReadStruct<FirmwareHeader>(0);
            FirmwareMinifierErrorCode returnCode = CheckInput(ref imgWrapper.Header);

            // Return whole length if already minified
            switch (returnCode)
            {
                case FirmwareMinifierErrorCode.Success:
                    break;
                case FirmwareMinifierErrorCode.FileAlreadyMinified:
                    // An already minified package is returned at its full length, and its
                    // partition table is not read.
                    return data.GetBytes().Length;
                default:
                    throw new FirmwareMinifierException(returnCode);
            }

            IntPtr headerInfoOffset = Marshal.OffsetOf<FirmwareHeader>(nameof(FirmwareHeader.gfh_dl_package_info));
            IntPtr partitionInfoOffset = Marshal.OffsetOf<PackageConstants.ImageEntry>("m_extra_info_0");
            // The address is the buffer start plus the offset of gfh_dl_package_info plus the
            // offset of m_extra_info_0.
            IntPtr offset = IntPtr.Add(data.GetAddress(0), headerInfoOffset.ToInt32() + partitionInfoOffset.ToInt32());

            // The header is always part of the result, so the sum starts from its size.
            UInt32 minifiedOutputSize = GfhHeaderSize;

            // The partition table is read straight from the buffer at the address computed above;
            // each entry that passes the filter below adds its Size.
            PackageConstants.TableEntry[] array = PinnedBuffer.ReadStructs<PackageConstants.TableEntry>(offset, PackageConstants.TableEntry.EntrySize, 16).ToArray();

            foreach (PackageConstants.TableEntry partitionInfo in array)
            {
                // A partition counts only when its RecordKind is nonzero and its Crc is not 1;
                // other entries add nothing.
                if ((ushort)partitionInfo.RecordKind != 0 && partitionInfo.Crc != 1u)
                {
                    minifiedOutputSize += partitionInfo.Size;
                }
            }

            // Equal to the header size means nothing was added, either because no entry qualified
            // or because every qualifying Size was zero.
            if (minifiedOutputSize <= GfhHeaderSize)
            {
                // This is not valid image if no partition adds to the header size.
                throw new FirmwareMinifierException(FirmwareMinifierErrorCode.NoAnyValidRegion);
            }

            //Check too large file
            if (minifiedOutputSize > GfhHeaderSizeWithDynamicHeader)
            {
                // The limit is sizeof(FirmwareHeader) + 8 + 4194304 bytes.
                throw new FirmwareMinifierException(FirmwareMinifierErrorCode.XimMaxSizeExceed);
            }

            // This fits in int because the check above caps the value a little over 4 MiB.
            return (int)minifiedOutputSize;
        }

        /// <summary>
        /// Builds the minified package, GetMinifiedSize() bytes long: the header (its kind set to
        /// Code34, which marks a minified package, and Stamp set to the new length), then the data of
        /// each partition that GetMinifiedSize counts, in table order. Each kept table entry gets its
        /// new Offset; the other entries are cleared.
        /// </summary>
        /// <returns>Minified package.</returns>
        /// <exception cref="FirmwareMinifierException">
        /// The package is invalid or already minified, or a partition lies outside it.
        /// </exception>
        public unsafe byte[] Minify()
        {
            int minifiedSize = GetMinifiedSize();
            if (CheckHeader() == FirmwareMinifierErrorCode.FileAlreadyMinified)
            {
                throw new FirmwareMinifierException(FirmwareMinifierErrorCode.FileAlreadyMinified);
            }

            byte[] input = data.GetBytes();
            byte[] output = new byte[minifiedSize];
            Array.Copy(input, output, GfhHeaderSize);

            fixed (byte* outputStart = output)
            {
                FirmwareHeader* header = (FirmwareHeader*)outputStart;
                header->Header.Header.Kind = HeaderHelpers.RecordKind.Code34;
                header->Header.Stamp = (uint)minifiedSize;

                // The 16 table slots lie back to back from m_extra_info_0, as GetMinifiedSize reads them.
                PackageConstants.TableEntry* table = &header->gfh_dl_package_info.m_extra_info_0;
                uint position = GfhHeaderSize;
                for (int i = 0; i < 16; i++)
                {
                    if ((ushort)table[i].RecordKind == 0 || table[i].Crc == 1u)
                    {
                        table[i] = default;
                        continue;
                    }

                    if ((ulong)table[i].Offset + table[i].Size > (ulong)input.Length
                        || (ulong)position + table[i].Size > (ulong)output.Length)
                    {
                        throw new FirmwareMinifierException(FirmwareMinifierErrorCode.OutbufSizeReached);
                    }

                    Array.Copy(input, table[i].Offset, output, position, table[i].Size);
                    table[i].Offset = position;
                    position += table[i].Size;
                }
            }

            return output;
        }

        /// <summary>
        /// Gets image error code.
        /// </summary>
        /// <returns>Error Code of image.</returns>
        internal FirmwareMinifierErrorCode CheckHeader()
        {
            FirmwareHeader imgWrapper = data.ReadStruct<FirmwareHeader>(0);
            return CheckInput(ref imgWrapper.Header);
        }

        private static unsafe FirmwareMinifierErrorCode CheckInput(ref FileInfoConstants.FileRecord bRom)
        {
            // Only the low 24 bits are compared, so the top byte of Offset may hold anything.
            if (HeaderMagic != HeaderHelpers.LowBits24(bRom.Header.Offset))
            {
                return FirmwareMinifierErrorCode.BadHeaderMagic;
            }

            // The signature is compared byte by byte starting at Tail.Data, so bytes after that
            // field are checked too.
            fixed (byte* version = &bRom.Tail.Data)
            {
                for (int i = 0; i < FileInfoConstants.GetSignature().Length; i++)
                {
                    if (version[i] != FileInfoConstants.GetSignature()[i])
                    {
                        return FirmwareMinifierErrorCode.BadHeaderMagic;
                    }
                }
            }

            // This is checked before the offset and length rules, so a minified package skips
            // them.
            if (HeaderHelpers.RecordKind.Code34 == bRom.Header.Kind)
            {
                return FirmwareMinifierErrorCode.FileAlreadyMinified;
            }

            // Reserved1 must lie in 1..1048576, Stamp in 1..header plus 4 MiB, and Reserved1 must
            // not exceed Stamp.
            if (0 == bRom.Reserved1 || MaxContentOffset < bRom.Reserved1)
            {
                return FirmwareMinifierErrorCode.BadContentOffset;
            }

            if (0 == bRom.Stamp || GfhHeaderSizeWithDynamicHeader < bRom.Stamp)
            {
                return FirmwareMinifierErrorCode.BadHeaderFileLen;
            }

            if (bRom.Reserved1 > bRom.Stamp)
            {
                return FirmwareMinifierErrorCode.OffsetCheckFailed;
            }

            return FirmwareMinifierErrorCode.Success;
        }

        /// <summary>
        /// XOR ignores word order, and an empty sequence returns the seed. For example, seed 0 with
        /// words 1 and 3 gives 2.
        /// </summary>
        internal static UInt32 XorChecksum(UInt32 seed, IEnumerable<UInt32> data)
        {
            UInt32 crc32 = seed;
            foreach (UInt32 word in data)
            {
                crc32 ^= word;
            }

            return crc32;
        }

        private static unsafe UInt32 XorChecksum(UInt32 seed, UInt32* data, int startIndex, int endIndex)
        {
            UInt32 crc32 = seed;
            for (int i = 0; i < endIndex; i++)
            {
                crc32 ^= data[startIndex + i];
            }

            return crc32;
        }

        /// <summary>
        /// Image and Wrapper.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct FirmwareHeader
        {
            public FileInfoConstants.FileRecord Header;

            public PackageConstants.ImageEntry gfh_dl_package_info;

        }
    }
}
