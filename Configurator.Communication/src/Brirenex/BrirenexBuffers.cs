/*
 * Derived size limits: packets up to 16384 bytes, data up to 1024, reads of 4096 at once, a
 * 32768-byte handler buffer.
 */
namespace Configurator.Communication.Brirenex
{
    public static class BrirenexBuffers
    {
        public static readonly int MaxAllowedBrirenexPacketSize = 1024 * 16;
        public static readonly int MaxAllowedBrirenexDataSize = 1024;
        public static readonly int MaxBytesToReadOnce = MaxAllowedBrirenexDataSize * 4;
        public static readonly int HandlerBufferSize = MaxAllowedBrirenexPacketSize * 2;
    }
}
