/*
 * Gives FT-family offsets from an IO's base parameter id. For id 2000 the operand is 2003, low
 * level 2001, CAN type 2007, data mask 2008 and CAN id 2009, while CAN source and time interval
 * return 0 whatever the input.
 */
namespace Configurator.Configuration.Helpers;

public class FtIoParameterIdsResolver : IoParameterIdsResolver
{
    public override int GetOperandParameterId(int ioId) {
        return ioId + 3;
    }

    public override int GetLowLevelParameterId(int ioId) {
        return ioId + 1;
    }

    public override int GetCanTypeParameterId(int ioId) {
        return ioId + 7;
    }

    public override int GetDataMaskParameterId(int ioId) {
        return ioId + 8;
    }

    public override int GetCanIdParameterId(int ioId) {
        return ioId + 9;
    }

    public override int GetCanSrcParameterId(int ioId) {
        // Not used
        return 0;
    }

    public override int GeTimeIntervalParameterId(int ioId) {
        // Not used
        return 0;
    }
}
