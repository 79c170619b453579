using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using System.Threading.Tasks;
using System.IO.Ports;
using Communication.Base.DiscoveringServices;
using Configurator.Base;
using Configurator.Base.Communication;
using Configurator.Base.Device;
using Microsoft.Extensions.Hosting;
using Microsoft.Extensions.Logging;
using Microsoft.Management.Infrastructure;

namespace Configurator.Communication.Windows
{
	[System.Runtime.Versioning.SupportedOSPlatform("windows")]
	public sealed class SerialPortDiscoveringServiceWindows : DiscoveringServiceBase
	{
		private const string DefaultClassGuid = "{4d36e978-e325-11ce-bfc1-08002be10318}";
		/// <summary>
		/// Backslashes are doubled because WQL LIKE treats a backslash as an escape character.
		/// </summary>
		private static readonly string[] SearchPatterns = ["USB\\\\VID_0E8D&PID_0023", "USB\\\\VID_0483&PID_5740", "USB\\\\VID_1FC9&PID_0094", "USB\\\\VID_0483&PID_5702", "USB\\\\VID_1D12&PID_0200", "USB\\\\VID_1a86&PID_7523"];
		private readonly string[] _comPortVidPidSearchPatterns;
		private readonly ILogger _logger;
		protected override int WaitBetweenDiscoveringMs => 1000;

		public SerialPortDiscoveringServiceWindows(ILoggerFactory loggerFactory, IDeviceRegister deviceRegister,
			IHostApplicationLifetime lifetime,
			IDynamicFeaturesChecker dynamicFeaturesChecker) : base(ConnectionType.COMPort, loggerFactory, deviceRegister,
			lifetime)
		{
			_logger = loggerFactory.GetLogger<SerialPortDiscoveringServiceWindows>(this);
			// Built-in and dynamically supplied VID/PID patterns, deduplicated without regard to
			// case.
			_comPortVidPidSearchPatterns =
				SearchPatterns.Concat(dynamicFeaturesChecker.GetComPortVidPidSearchPatterns()).Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
		}

		protected override Task<HashSet<DiscoveredDevice>> DiscoverDeviceListCore(CancellationToken cancellationToken)
		{
			return Task.Run(DiscoverSerialPorts, cancellationToken);
		}

		private HashSet<DiscoveredDevice> DiscoverSerialPorts()
		{
			var devices = CollectDevicePorts();
#if MMI_STAND_IN
			// The stand-in's ports belong to the device stand-in, which the OS port list never shows.
			return devices;
#else
			return MergePortNames(devices);
#endif
		}

		private HashSet<DiscoveredDevice> CollectDevicePorts()
		{
			HashSet<DiscoveredDevice> devices = [];
			try
			{
				using var session = CimSession.Create(null);
				HashSet<DiscoveredPort> discoveredPorts = [];
				foreach (string pattern in _comPortVidPidSearchPatterns)
				{
					// Escapes single quotes so a pattern cannot end the quoted WQL string early.
					string escapedPattern = pattern.Replace("'", "\\'");
					var ports = session.QueryInstances("root\\cimv2", "WQL",
							$"SELECT * FROM Win32_PnPEntity WHERE ClassGuid='{DefaultClassGuid}' AND DeviceID LIKE '{escapedPattern}%'")
						.Select(p => (DeviceId: p.CimInstanceProperties["DeviceID"].Value.ToString(),
							FriendlyName: p.CimInstanceProperties["Caption"].Value.ToString()));
					foreach (var (deviceId, friendlyName) in ports)
					{
						// The port name comes from the last parentheses in the caption, e.g. "USB
						// Serial Device (COM7)" gives "COM7". Captions without a proper pair are
						// skipped.
						int startAddressPort = friendlyName!.LastIndexOf('(');
						int endAddressPort = friendlyName.LastIndexOf(')');
						if (startAddressPort < 0 || endAddressPort < 0 || endAddressPort < startAddressPort) continue;

						string actualPortName = friendlyName.Substring(startAddressPort + 1, endAddressPort - startAddressPort - 1);
						string? uniqueId = GetUniqueIdFromDeviceId(deviceId!);
						discoveredPorts.Add(new DiscoveredPort(actualPortName, uniqueId, IsDebugPort(deviceId!)));
					}
				}

				// Each non-debug port becomes one device, and the debug port sharing its unique id
				// is attached to it. If no debug port matches, DebugPortAddress stays null. Debug
				// ports without a data port are dropped.
				foreach (var discoveredPort in discoveredPorts.Where(port => !port.IsDebug))
				{
					var debugPort = discoveredPorts.FirstOrDefault(port => port.IsDebug && port.UniqueId == discoveredPort.UniqueId);

					var discoveredDevice = new DiscoveredDevice(discoveredPort.Port)
					{
						DebugPortAddress = debugPort?.Port
					};
					devices.Add(discoveredDevice);
				}

				return devices;
			}
			catch (CimException e)
			{
				// do not log InnerException
				_logger.LogWarning(e, "An error with code {NativeErrorCode} has occurred in Cim while querying for serial ports", e.NativeErrorCode);
			}
			catch (COMException e)
			{
				// do not log InnerException
				_logger.LogWarning(e, "An error has occurred while querying for serial ports");
			}
			catch (PlatformNotSupportedException e)
			{
				//In case the plugin is removed on the fly (WMI in .Net is loaded dinamically)
				//Affects Windows only
				_logger.LogWarning(e, "Cannot query for serial ports on this platform");
				// Stops this discovery service for good, since WMI cannot be loaded on this
				// platform.
				StopAsync(CancellationToken.None).GetAwaiter().GetResult();
			}
			catch (Exception e)
			{
				_logger.LogError(e, "Failed to get OS ports");
			}

			// On any failure, returns whatever devices were collected before the error, possibly
			// none.
			return devices;
		}

		/// <summary>
		/// Keeps only devices whose address is also a port name the OS reports, ignoring case as the
		/// factory's checks do.
		/// </summary>
		private HashSet<DiscoveredDevice> MergePortNames(HashSet<DiscoveredDevice> devices)
		{
			try
			{
				return devices.Join(SerialPort.GetPortNames(), device => device.Address, port => port, (device, _) => device, StringComparer.OrdinalIgnoreCase)
					.ToHashSet();
			}
			catch (System.ComponentModel.Win32Exception e)
			{
				_logger.LogWarning(e, "An error has occurred while querying for serial ports");
			}
			catch (COMException e)
			{
				// do not log InnerException
				_logger.LogWarning(e, "An error has occurred while querying for serial ports");
			}
			catch (Exception e)
			{
				_logger.LogError(e, "Failed to get Serial ports");
			}

			// If the OS port list cannot be read, the devices are returned unfiltered.
			return devices;
		}

		private static bool IsDebugPort(string deviceId)
		{
			// Interface 02 of a composite USB device is treated as the debug port.
			return deviceId.Contains("MI_02");
		}

		/// <summary>
		/// Keeps up to the first three '&amp;'-separated parts of the last '\' segment. Data and
		/// debug interfaces of one device must produce the same value for pairing to work.
		/// </summary>
		private static string? GetUniqueIdFromDeviceId(string deviceId)
		{
			string? uniqueIdPart = deviceId.Split("\\").LastOrDefault();
			if (uniqueIdPart == null) return null;
			var splittedUniquePart = uniqueIdPart.Split("&");
			var selectedParts = splittedUniquePart.Take(3);
			return string.Join('&', selectedParts);
		}

		private record DiscoveredPort(string Port, string? UniqueId, bool IsDebug);
	}
}
