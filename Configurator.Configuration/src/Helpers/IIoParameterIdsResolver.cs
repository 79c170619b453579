/*
 * Maps an IO id to the int ids of its related parameters. Each method takes the same ioId and
 * returns one parameter id, such as priority, operand, level limits, CAN fields or time interval.
 */
namespace Configurator.Configuration.Helpers;

public interface IIoParameterIdsResolver
{
    int GetPriorityParameterId(int ioId);
    int GetOperandParameterId(int ioId);
    int GetHighLevelParameterId(int ioId);
    int GetLowLevelParameterId(int ioId);
    int GetEventOnlyParameterId(int ioId);
    int GetAveragingConstantParameterId(int ioId);
    int GetCanTypeParameterId(int ioId);
    int GetDataMaskParameterId(int ioId);
    int GetCanIdParameterId(int ioId);
    int GetCanSrcParameterId(int ioId);
    int GeTimeIntervalParameterId(int ioId);
}
