/*
 * Base for mapping an IO element's base parameter id to the ids of its related settings. The
 * shared defaults are priority at the id itself, high level +2, event only +4 and averaging
 * constant +5, so id 1000 gives 1000, 1002, 1004 and 1005. Subclasses supply the family-specific
 * offsets and may override these defaults.
 */
namespace Configurator.Configuration.Helpers;

public abstract class IoParameterIdsResolver : IIoParameterIdsResolver
{
    public virtual int GetPriorityParameterId(int ioId) {
        return ioId;
    }

    public virtual int GetHighLevelParameterId(int ioId) {
        return ioId + 2;
    }

    public virtual int GetEventOnlyParameterId(int ioId) {
        return ioId + 4;
    }

    public virtual int GetAveragingConstantParameterId(int ioId) {
        return ioId + 5;
    }

    public abstract int GetOperandParameterId(int ioId);
    public abstract int GetLowLevelParameterId(int ioId);
    public abstract int GetCanTypeParameterId(int ioId);
    public abstract int GetDataMaskParameterId(int ioId);
    public abstract int GetCanIdParameterId(int ioId);
    public abstract int GetCanSrcParameterId(int ioId);
    public abstract int GeTimeIntervalParameterId(int ioId);
}
