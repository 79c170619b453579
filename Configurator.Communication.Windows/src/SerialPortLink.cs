/*
 * Wraps one serial port with fixed settings behind the device link interface. It adds idempotent
 * opening and disposal, plus a Disposing event that the owner can use to release the port name.
 */
using System;
using System.IO.Ports;
using System.Threading;
using System.Threading.Tasks;
using Communication.Base;
using Configurator.Base;
using Microsoft.Extensions.Logging;

namespace Configurator.Communication.Windows
{
	public sealed class SerialPortLink : IDeviceLink
	{
		private static readonly ILogger Log = LoggingFacade.GetCurrentClassLogger();
		private bool _isDisposed;
		private readonly SerialPort _port;

		public SerialPortLink(string portName)
		{
			// Reads and writes throw TimeoutException after 500 ms without data or buffer space.
			_port = new SerialPort
			{
				PortName = portName,
				BaudRate = 921600,
				Parity = Parity.None,
				StopBits = StopBits.One,
				DtrEnable = true,
				RtsEnable = true,
				ReadTimeout = 500,
				WriteTimeout = 500,
				//Default threshold for platform
				ReceivedBytesThreshold = 1,
				// ReceivedBytesThreshold must be set before the ReadBufferSize due to peculiarities in .Net internals.
				//Size according to documentation
				ReadBufferSize = 1024 * 1024
			};
		}

		public void Open()
		{
			if (_port.IsOpen) return;
			Log.LogInformation("Opening {Port}.", this);
			//also does Dispose() internally if open fails
			_port.Open();
			if (_port.IsOpen)
			{
				Log.LogInformation("{Port} was successfully opened.", this);
			}
		}

		public string LinkName => _port.PortName;

		public int BytesToRead => _port.BytesToRead;

		public bool IsOpen => _port.IsOpen;

		public void Write(byte[] buffer, int offset, int count)
		{
			_port.Write(buffer, offset, count);
		}

		public int Read(byte[] buffer, int offset, int count)
		{
			return _port.Read(buffer, offset, count);
		}

		public event EventHandler? Disposing;

		public async Task TryOpenLink(CancellationToken ct)
		{
			// Retries opening every 100 ms until the port is open or the token is cancelled.
			// Cancellation ends the loop without throwing, so callers must check IsOpen
			// afterwards.
			while (!ct.IsCancellationRequested)
			{
				if (_port.IsOpen)
				{
					return;
				}
				try
				{
					_port.Open();
					if (_port.IsOpen)
					{
						break;
					}

					await Task.Delay(100, ct);
				}
				catch (OperationCanceledException)
				{
					break;
				}
				catch (Exception)
				{
					try
					{
						await Task.Delay(100, ct);
					}
					catch (OperationCanceledException)
					{
						break;
					}
				}
			}
		}

		public void Dispose()
		{
			// The flag makes repeated calls do nothing. Disposing is raised before the port
			// closes, so handlers still see the link name.
			if (_isDisposed) return;
			try
			{
				Disposing?.Invoke(this, EventArgs.Empty);
				if (_port.IsOpen)
				{
					try
					{
						// Disposing the base stream separately lets its errors be logged without
						// stopping the port's own disposal.
						_port.BaseStream.Dispose();
					}
					catch (Exception e)
					{
						Log.LogWarning(e, "Got error on {Port} stream disposing", this);
					}
				}

				_port.Dispose();
				Log.LogInformation("{Port} was disposed.", this);
			}
			catch (UnauthorizedAccessException e)
			{
				// ignore, can't do anything with this
				Log.LogError(e, "Access to the {Port} is denied", this);
			}

			_isDisposed = true;
		}

		public override string ToString()
		{
			// Log templates pass the link itself, so this string is what appears as the port.
			return _port.PortName;
		}
	}
}
