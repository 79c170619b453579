/*
 * Maps an I/O item's base ID to its child parameter IDs by fixed offsets: priority +0, low +1,
 * high +2, operand +3, event-only +4, averaging +5, CAN type +7, mask +8 and CAN ID +9.
 */
namespace MetadataGenerator.Models.Base.Io;

public static class FtIoParameterIdsResolver
{
    public static int GetOperandParameterId(int ioId) => ioId + 3;
    public static int GetLowLevelParameterId(int ioId) => ioId + 1;

    public static int GetCanTypeParameterId(int ioId) => ioId + 7;
    public static int GetDataMaskParameterId(int ioId) => ioId + 8;
    public static int GetCanIdParameterId(int ioId) => ioId + 9;

    public static int GetPriorityParameterId(int ioId) => ioId;
    public static int GetHighLevelParameterId(int ioId) => ioId + 2;
    public static int GetEventOnlyParameterId(int ioId) => ioId + 4;
    public static int GetAveragingConstantParameterId(int ioId) => ioId + 5;
}
