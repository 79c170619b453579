namespace Communication.Debug;

public interface IMessageTableLocator
{
    /// <summary>
    /// Looks up the tables that are available now.
    /// </summary>
    Task InitAsync(CancellationToken ct);

    /// <summary>
    /// Never null: the empty table when no table matches.
    /// </summary>
    Task<IMessageTable> FindMessageTableAsync(string buildVersion, string buildTime, int cpuId, CancellationToken ct);
}
