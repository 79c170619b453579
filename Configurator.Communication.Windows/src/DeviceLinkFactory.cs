/*
 * Opens serial port links while allowing only one open or pending link per port name. Create holds
 * the name in a shared set before opening, and the name is released either when opening fails or
 * when the returned link raises Disposing.
 */
using System;
using System.Collections.Concurrent;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Communication.Base;
using Configurator.Base;
using Configurator.Base.Communication;
using Microsoft.Extensions.Logging;
using System.IO.Ports;

namespace Configurator.Communication.Windows;
public class DeviceLinkFactory : IDeviceLinkFactory
{
	private static readonly TimeSpan PortOpenTimeout = TimeSpan.FromSeconds(5);
	private static readonly TimeSpan PortLockTimeout = TimeSpan.FromSeconds(10);
	private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();
	/// <summary>
	/// Used as a set of held port names. Keys compare case-insensitively, so COM3 and com3 share
	/// one entry.
	/// </summary>
	private readonly ConcurrentDictionary<string, object?> _usedPorts = new(StringComparer.OrdinalIgnoreCase);

	public async Task<IDeviceLink> Create(string port, ConnectionType connectionType, CancellationToken ct)
	{
		await LockPortName(port, ct);

		try
		{
			SerialPortLink link = connectionType switch
			{
				ConnectionType.COMPort => await CreateSerialPortLink(port, ct),
				ConnectionType.Bluetooth => throw new NotSupportedException("Bluetooth not supported yet"),
				_ => throw new ArgumentOutOfRangeException(nameof(connectionType), connectionType, null)
			};

			link.Disposing += CleanupUsedPorts;

			return link;
		}
		catch (Exception)
		{
			// A link that fails to open is disposed before any Disposing handler is attached, so
			// the name must be released here instead.
			_usedPorts.TryRemove(port, out _);
			throw;
		}
	}

	private async Task LockPortName(string port, CancellationToken ct)
	{
		using var cts = CancellationTokenSource.CreateLinkedTokenSource(ct);
		cts.CancelAfter(PortLockTimeout);

		// Polls every 50 ms until the name is free. After 10 s or caller cancellation, an
		// OperationCanceledException ends the wait without the name being held.
		while (!_usedPorts.TryAdd(port, null))
		{
			cts.Token.ThrowIfCancellationRequested();
			await Task.Delay(50, cts.Token);
		}
	}

	private void CleanupUsedPorts(object? sender, EventArgs e)
	{
		if (sender is not SerialPortLink p) return;
		_usedPorts.TryRemove(p.LinkName, out _);
	}

	public bool IsLinkPossible(string port, ConnectionType connectionType)
	{
		return connectionType switch
		{
			ConnectionType.COMPort => SerialPort.GetPortNames()
				.Contains(port, StringComparer.OrdinalIgnoreCase),
			ConnectionType.Bluetooth => false,
			_ => throw new ArgumentOutOfRangeException(nameof(connectionType), connectionType, null)
		};
	}

	private static async Task<SerialPortLink> CreateSerialPortLink(string port, CancellationToken ct)
	{
		using var cancellation = CancellationTokenSource.CreateLinkedTokenSource(ct);
		// Each attempt uses a new link, and one that failed to open is disposed in finally.
		// Retries run every 500 ms until 5 s have passed, and then InvalidOperationException is
		// thrown; caller cancellation instead surfaces from the delay.
		cancellation.CancelAfter(PortOpenTimeout);

		//Sometimes ports are being opened longer than expected, making the app look stuck
		while (!cancellation.IsCancellationRequested)
		{
			var p = new SerialPortLink(port);
			try
			{
				p.Open();
				return p;
			}
			catch (Exception ex)
			{
				Log.LogWarning(ex, "{PortName} open was unsuccessful", port);
			}
			finally
			{
				if (!p.IsOpen) p.Dispose();
			}

			await Task.Delay(500, ct);
		}

		throw new InvalidOperationException($"{port} open was unsuccessful");
	}
}
