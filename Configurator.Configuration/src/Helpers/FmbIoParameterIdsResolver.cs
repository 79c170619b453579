/*
 * Gives FMB-family offsets from an IO's base parameter id: operand +1, low level +3, CAN type the
 * id itself, data mask +1, CAN id +2, CAN source +3, time interval +6. For id 1000, operand and
 * data mask both give 1001.
 */
namespace Configurator.Configuration.Helpers;

public class FmbIoParameterIdsResolver : IoParameterIdsResolver
{
    public override int GetOperandParameterId(int ioId) {
        return ioId + 1;
    }

    public override int GetLowLevelParameterId(int ioId) {
        return ioId + 3;
    }

    public override int GetCanTypeParameterId(int ioId) {
        return ioId;
    }

    public override int GetDataMaskParameterId(int ioId) {
        return ioId + 1;
    }

    public override int GetCanIdParameterId(int ioId) {
        return ioId + 2;
    }

    public override int GetCanSrcParameterId(int ioId) {
        return ioId + 3;
    }

    public override int GeTimeIntervalParameterId(int ioId) {
        return ioId + 6;
    }
}
