using System.Globalization;
using System.Text.Json;
using Communication.Debug;
using Configurator.Base.Communication;
using Configurator.Base.Configuration;
using Configurator.Base.Device;
using Configurator.Communication;
using Configurator.Communication.CommandExecutors;
using Configurator.Communication.Dialogs.Files;
using Configurator.Communication.Models;
using Configurator.Configuration;
using Configurator.Configuration.ConfigurationInfo;
using Configurator.Configuration.Csv.ListFileFormatters;
using Configurator.Configuration.CustomDeserializers;
using Configurator.Configuration.DependencyBuilder;
using Configurator.Configuration.Models;
using Configurator.Data;
using Configurator.Device;
using Configurator.Device.Enums;
using Configurator.Firmware.Models;
using Configurator.Firmware.Models.Enums;
using Configurator.LayoutModels;
using Configurator.LayoutModels.Bluetooth;
using Configurator.LayoutModels.Extensions;
using Configurator.Messaging;
using Configurator.Messaging.Models;
using Configurator.ParameterEditor.Models.Parameters;
using Configurator.ParameterEditor.Models.Response;
using Configurator.Shared.Web;
using Configurator.Shared.Web.Configuration;
using Configurator.Shared.Web.FirmwareBundleUpdate;
using Localization;
using MetadataGenerator.Helpers;
using MetadataGenerator.Models;
using Microsoft.Extensions.DependencyInjection;
using ProtoFileType = Jalterex.Brirenex.ProtoMessages.FileType;

namespace Configurator;

/// <summary>
/// The typed commands: one line of input each, one command per job, each calling the job's own
/// entry point and printing its result ("ok", "error: ...", or the result value as JSON).
/// </summary>
internal sealed class Commands(IServiceProvider services, TextWriter output, bool echo = false)
{
    /// <summary>
    /// The keys are the only commands that are accepted. An unknown word prints the list of keys.
    /// When a command's arguments fit none of its forms, its text here is printed as its usage, and
    /// "help" with no argument prints all of these texts.
    /// </summary>
    private static readonly Dictionary<string, string> Usage = new()
    {
        ["ports"] = "ports", ["connect"] = "connect <port>", ["reconnect"] = "reconnect", ["disconnect"] = "disconnect",
        ["info"] = "info [imei]", ["send"] = "send <text>", ["read"] = "read", ["write"] = "write", ["reset"] = "reset | reset <parameter id> ...",
        ["pins"] = "pins [a-b-c]",
        ["password"] = "password enter <pw> | set <pw> [primary|recovery] | change <old> <new> [primary|recovery] | remove [primary|recovery] | check|validate <pw> [primary|recovery] | unlock <code> | info",
        ["sim"] = "sim enable|disable|enter <sim> <pin> | change <sim> <pin> <new pin> | toggle <sim>", ["status"] = "status",
        ["ble-scan"] = "ble-scan",
        ["files"] = "files list | upload <local file> <device path> | download <device path> <local file> | delete <device path>|exception | info <device path> | dump <folder> | exception <file>",
        ["update"] = "update fw|dtb|modem <file> | update dfu", ["bundle"] = "bundle <zip> [apply [<chosen step> ...]]",
        ["certs"] = "certs list | validate <tag> <file> | upload <tag> <file> [<tag> <file> ...]",
        ["logfilters"] = "logfilters get [id ...] | set <id>=on|off ... [save] | save | reset", ["terminal"] = "terminal <port>",
        ["layout"] = "layout [hw version] [software version]", ["menu"] = "menu | menu guide <step>", ["frame"] = "frame <menu> <frame>", ["search"] = "search <text> | search ids <text>",
        ["help"] = "help <parameter id>|<geofence id> | help block <name>", ["set"] = "set <id> <value>", ["save"] = "save <file>", ["open"] = "open <file>",
        ["geofence"] = "geofence export|import <file> | zone <id> | zones | delete <id> ... | set <parameter id>|<geofence id> <value>", ["list"] = "list <file> IbeaconList|IbuttonList",
        ["ble"] = "ble save <slot> <mac> <device type> <scenario> [name] | ble delete <slot>", ["about"] = "about",
        ["language"] = "language <culture>", ["keys"] = "keys add <text>", ["quit"] = "quit",
    };

    /// <summary>
    /// No command is ever cancelled: every call gets CancellationToken.None.
    /// </summary>
    private readonly CancellationToken _ct = CancellationToken.None;
    /// <summary>
    /// This is the configuration that the editing, search and geofence commands work on. It becomes
    /// the generated layout's id after a successful "layout".
    /// </summary>
    private int _configurationId = ConfigurationConstants.ConfigurationId;
    private GeneratedLayout? _layout;
    private IDebugPortReader? _terminal;

    /// <summary>
    /// A service that is not registered throws here, and the loop prints that exception as an
    /// error.
    /// </summary>
    private T Get<T>() where T : notnull => services.GetRequiredService<T>();

    private CurrentDevice Device => Get<CurrentDevice>();

    public async Task RunAsync(TextReader input)
    {
        // The language chosen in an earlier run, kept in the session's user settings.
        var language = await Get<InMemoryServerDataService>().GetCurrentLanguageAsync();
        // An unsupported stored language is skipped, so the process keeps its default culture.
        if (Get<ILocalizationProvider>().IsLanguageSupported(language))
            SetLanguage(language);
        while (await input.ReadLineAsync() is { } line)
        {
            // Runs of spaces give no empty words, and each word is trimmed. For example, "set  12
            // 5" gives set, 12 and 5.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries | StringSplitOptions.TrimEntries);
            if (words.Length == 0)
                continue;
            if (echo)
                Print($"> {line.Trim()}");
            // These are checked before Usage, so "exit" ends the loop although it is not a listed
            // command. Ending this way still stops the terminal below.
            if (words[0] is "quit" or "exit")
                break;

            try
            {
                if (!Usage.ContainsKey(words[0]))
                    Print($"unknown command '{words[0]}'; commands: {string.Join(", ", Usage.Keys)}");
                else if (!await RunAsync(words[0], words[1..], line.Trim()))
                    Print($"usage: {Usage[words[0]]}");
            }
            catch (UnauthorizedAccessException e)
            {
                Print($"error: {e.Message} (password enter <password>)");
            }
            catch (Exception e)
            {
                Print($"error: {e.Message}");
            }
        }

        // Reached when the input ends as well as on quit, so a running terminal is always
        // disposed.
        await StopTerminalAsync();
    }

    /// <summary>Ends the debug terminal, if one runs.</summary>
    private async Task StopTerminalAsync()
    {
        if (_terminal is not null)
            await _terminal.DisposeAsync();
        // The field is cleared either way, so calling this again, or when no terminal runs, does
        // nothing.
        _terminal = null;
    }

    private void Print(string line)
    {
        // The lock keeps lines whole when callbacks such as update progress print alongside the
        // command flow.
        lock (output) output.WriteLine(line);
    }

    /// <summary>
    /// Serializing by runtime type includes the members of derived types, and null prints as
    /// "null".
    /// </summary>
    private void Json(object? value) => Print(value is null ? "null" : JsonSerializer.Serialize(value, value.GetType(), Publisher.JsonOptions));

    /// <summary>
    /// onSuccess replaces the "ok" line. It runs only on success, so it may read the result's
    /// Value.
    /// </summary>
    private void Print(Result result, Action? onSuccess = null)
    {
        if (result.IsFailure)
            Print($"error: {result.Error}");
        else if (onSuccess is null)
            Print("ok");
        else
            onSuccess();
    }

    /// <summary>
    /// This returns the text after the first few words and keeps the inner spacing of that text.
    /// For example, Rest("send at+x  1", 1) is "at+x  1", and with too few words it is "".
    /// </summary>
    private static string Rest(string line, int words) => string.Join(' ', line.Split(' ', words + 1, StringSplitOptions.RemoveEmptyEntries).Skip(words));

    /// <summary>Runs one command; false when its arguments don't fit it.</summary>
    private async Task<bool> RunAsync(string command, string[] a, string line)
    {
        // The first matching case wins, so the specific forms must stay above the general ones:
        // "update dfu" above "update" with two words, "search ids" above "search", and export and
        // import above "geofence" with any arguments. Any unmatched form falls to default and
        // prints its usage.
        switch (command, a.Length)
        {
            case ("ports", 0):
                Print(string.Join(Environment.NewLine, Get<DeviceRegister>().Devices.Select(d => JsonSerializer.Serialize(d, Publisher.JsonOptions)).DefaultIfEmpty("no device")));
                return true;
            case ("connect", 1):
                var connected = await Get<DeviceService>().ConnectAsync(a[0], ConnectionType.COMPort, _ct);
                Print(connected, () =>
                {
                    // Status updates start only once the connection succeeded.
                    Get<IStatusUpdateService>().StartUpdating();
                    Print($"ok {Device.HardwareVersion} firmware {Device.FirmwareVersionString} IMEI {Device.Imei}: {connected.Value.Count} parameters");
                });
                return true;
            case ("reconnect", 0):
                var reconnected = await Get<DeviceService>().ReconnectAsync(_ct);
                Print(reconnected, () =>
                {
                    Get<IStatusUpdateService>().StartUpdating();
                    Print($"ok {reconnected.Value.Count} parameters");
                });
                return true;
            case ("disconnect", 0):
                // The debug terminal ends with the session.
                await StopTerminalAsync();
                Print(await Get<DeviceService>().DisconnectAsync(_ct));
                return true;
            case ("info", 0):
                var info = await Get<ICommunication>().Generic.GetDeviceInfo(_ct);
                Print(info, () => Json(info.Value));
                return true;
            case ("info", 1):
                var validated = await Get<ICommunication>().Generic.ValidateDeviceInfoAsync(a[0], _ct);
                Print($"ok IMEI {validated.Imei}, {validated.HwVersion} firmware {validated.FirmwareVersionString}");
                return true;
            case ("send", > 0):
                Print(await Get<DeviceService>().SendTextCommandToDeviceAsync(Rest(line, 1), _ct));
                return true;
            case ("read", 0):
                var read = await Get<ICommunication>().Configuration.ReadConfigurationAsyncCommand(_ct);
                Print(read, () => Print(string.Join(' ', read.Value.Select(p => $"{p.Key}={p.Value}"))));
                return true;
            case ("write", 0):
                await WriteAsync();
                return true;
            case ("reset", 0):
                Print(await Get<DeviceService>().ResetConfigurationAsync(_ct));
                return true;
            // Reset by id needs every argument to be an integer. Otherwise no case matches and the
            // usage is printed.
            case ("reset", > 0) when a.All(id => int.TryParse(id, out _)):
                var defaults = await Get<ParametersEditingService>().ResetParametersAsync(_configurationId, a.Select(int.Parse).ToList(), _ct);
                Print(defaults, () => Json(defaults.Value));
                return true;
            case ("pins", 0 or 1):
                await PinsAsync(a);
                return true;
            case ("password", > 0):
                return await PasswordAsync(a);
            case ("sim", >= 2):
                return await SimAsync(a);
            case ("status", 0):
                var status = await Get<ICommunication>().Status.GetInternalStatusAsync(_ct);
                var sims = await Get<ICommunication>().Status.GetSimSecurityStatusAsync(_ct);
                Print(status, () => Json(status.Value));
                Print(sims, () => Json(sims.Value));
                Print($"dallas sensors: {JsonSerializer.Serialize(Get<DeviceService>().GetConnectedDallasSensors(), Publisher.JsonOptions)}");
                return true;
            case ("ble-scan", 0):
                var scanned = await Get<ICommunication>().Bluetooth.ScanBleDevices(_ct);
                Print(scanned, () => Print(string.Join(Environment.NewLine, scanned.Value.Select(d => $"{d.MacAddress} {d.DeviceType} {d.SignalStrength} dBm {d.BluetoothName}").DefaultIfEmpty("no device"))));
                return true;
            case ("files", > 0):
                return await FilesAsync(a);
            case ("update", 1) when a[0] == "dfu":
                var identities = await Get<ICommunication>().Firmware.GetDfuIdentitiesAsync(_ct);
                Print(identities, () => Print(string.Join(Environment.NewLine, identities.Value.Select(i => $"{i.ImgType} {i.FwVersion} {i.Hash}"))));
                return true;
            case ("update", 2):
                return await UpdateAsync(a[0], a[1]);
            // A single argument only lists the steps. With "apply", every further word must be a
            // step number. "bundle x apply" alone gives an empty choice, which still applies the
            // steps that always update.
            case ("bundle", > 0) when a.Length == 1 || a[1] == "apply" && a.Skip(2).All(step => int.TryParse(step, out _)):
                await BundleAsync(a[0], a.Length > 1 ? a.Skip(2).Select(int.Parse).ToArray() : null);
                return true;
            case ("certs", > 0):
                return await CertificatesAsync(a);
            case ("logfilters", > 0):
                return await LogFiltersAsync(a);
            case ("terminal", 1):
                await StopTerminalAsync();
                // Any earlier terminal is disposed first, so at most one runs.
                _terminal = Get<IDebugPortReaderFactory>().Create(a[0], null, _ct);
                Print($"ok terminal {a[0]}, log {_terminal.LogFileName}");
                return true;
            // Only the second argument has to parse as a version. Without a hardware version, the
            // connected device's or the metadata's first one is used.
            case ("layout", <= 2) when a.Length < 2 || Version.TryParse(a[1], out _):
                await LayoutAsync(a.ElementAtOrDefault(0), a.Length == 2 ? Version.Parse(a[1]) : null);
                return true;
            case ("menu", 0):
                await MenuAsync();
                return true;
            case ("menu", 2) when a[0] == "guide" && int.TryParse(a[1], out var step):
                var completed = await Get<LayoutRepositoryService>().SetGuideStepAsCompletedAsync(_configurationId, step);
                var guide = await Get<LayoutRepositoryService>().GetDeviceGuideAsync(_configurationId);
                // A failure to mark the step is printed instead of the guide.
                Print(completed.IsFailure ? completed : guide, () => Print($"device guide: {JsonSerializer.Serialize(guide.Value, Publisher.JsonOptions)}"));
                return true;
            case ("frame", 2) when int.TryParse(a[0], out var menuIndex) && int.TryParse(a[1], out var frameIndex):
                var frame = await Get<LayoutRepositoryService>().GetFrameItemFromDbAsync(menuIndex, frameIndex);
                Print(frame, () => Print(string.Join(Environment.NewLine, frame.Value.FindAllComponents()
                    .Select(c => $"{c.ParameterId} {c.Label} = {c.ParameterValue}{(c.IsDisabled ? " (hidden)" : "")}"))));
                return true;
            // "search ids" with nothing after it fails this guard and becomes a plain search for
            // the text "ids".
            case ("search", > 1) when a[0] == "ids":
                var ids = await Get<SearchService>().SearchAvlIdsAsync(_configurationId, Rest(line, 2));
                Print(ids, () => Print(string.Join(Environment.NewLine, ids.Value.Select(r => $"{r.AvlId} {r.ParameterName}").DefaultIfEmpty("nothing found"))));
                return true;
            case ("search", > 0):
                var found = await Get<SearchService>().SearchAsync(_configurationId, Rest(line, 1));
                Print(found, () => Print(string.Join(Environment.NewLine, found.Value.Select(r => JsonSerializer.Serialize(r, Publisher.JsonOptions)).DefaultIfEmpty("nothing found"))));
                return true;
            case ("help", 0):
                Print(string.Join(Environment.NewLine, Usage.Values));
                return true;
            case ("help", 1):
                // A numeric argument is always taken as a parameter id, and anything else goes to
                // the string lookup.
                var help = int.TryParse(a[0], out var parameterId)
                    ? await Get<HelpService>().GetParameterHelpAsync(parameterId)
                    : await Get<HelpService>().GetParameterHelpAsync(a[0]);
                Print(help, () => Json(help.Value));
                return true;
            case ("help", > 1) when a[0] == "block":
                var blockHelp = await Get<HelpService>().GetBlockHelpAsync(Rest(line, 2));
                Print(blockHelp, () => Json(blockHelp.Value));
                return true;
            case ("set", >= 1) when int.TryParse(a[0], out var id):
                // Rest skips "set" and the id. With no value given, the parameter is set to "".
                var set = await Get<ParametersEditingService>().UpdateParameterAsync(_configurationId, id, Rest(line, 2), false, false, _ct);
                Print(set, () => Json(set.Value));
                return true;
            case ("save", 1):
                // Every parameter is packed, not only the modified ones, and the passwords are
                // left out of the file.
                var packed = await Get<ConfigurationPacker>().PackAsync(_configurationId, onlyModified: false, skipPasswords: true);
                Print(packed, () =>
                {
                    // The file is created, or overwritten, only after packing succeeded.
                    using (var file = File.Create(a[0]))
                        DefaultSerializer.Serialize(packed.Value, file);
                    Print($"ok {packed.Value.RawParameters.Count} parameters saved to {a[0]}");
                });
                return true;
            case ("open", 1):
                // The file's hardware and software versions are checked against the layout first; a
                // mismatch is a warning, and the file opens.
                await using (var file = File.OpenRead(a[0]))
                {
                    var compatible = await Get<ParametersEditingService>().CheckConfigFileCompatibilityAsync(_configurationId, file, Path.GetFileName(a[0]));
                    if (compatible.IsFailure)
                        Print($"{(compatible.ErrorType == ErrorType.Warning ? "warning" : "error")}: {compatible.Error}");
                    // Only a warning lets the file go on to load. Returning here disposes the
                    // stream.
                    if (compatible.IsFailure && compatible.ErrorType != ErrorType.Warning)
                        return true;
                }

                // The check read the first stream, so the file is opened again to load it from the
                // start.
                await using (var file = File.OpenRead(a[0]))
                {
                    var opened = await Get<ParametersEditingService>().LoadParametersFromPath(_configurationId, file, Path.GetFileName(a[0]));
                    Print(opened, () => Json(opened.Value));
                }
                return true;
            case ("geofence", 2) when a[0] == "export":
                var exported = await Get<GeofenceService>().ExportGeofenceCsvAsync(_ct);
                Print(exported, () =>
                {
                    File.WriteAllBytes(a[1], exported.Value);
                    Print($"ok {exported.Value.Length} bytes written to {a[1]}");
                });
                return true;
            case ("geofence", 2) when a[0] == "import":
                await using (var file = File.OpenRead(a[1]))
                {
                    var imported = await Get<GeofenceService>().ImportGeofenceCsvAsync(file, _ct);
                    Print(imported, () => Json(imported.Value));
                }
                return true;
            case ("geofence", > 0):
                return await GeofenceAsync(a, line);
            // The list type is matched ignoring case.
            case ("list", 2) when Enum.TryParse<LayoutModels.Enums.FileType>(a[1], true, out var listType):
                await using (var file = File.OpenRead(a[0]))
                {
                    // The layout's list component of that type gives the format (its data types or pattern).
                    var component = _layout?.Layout?.FindAllComponents().OfType<TypedFileTransfer>().FirstOrDefault(c => c.FileType == listType);
                    // Without a layout, or without a matching component, a bare component carrying
                    // only the type gives the format.
                    var formatted = ListFormatterFactory.Create(component ?? new TypedFileTransfer { FileType = listType }).Format(file);
                    Print(formatted.IsError
                        ? $"error: {formatted.Error!.Title} {string.Join(' ', formatted.Error.Paragraphs)}"
                        : string.Join(Environment.NewLine, formatted.Result!.Prepend($"ok {formatted.Result!.Length} items")));
                    if (formatted.Warning is { } warning)
                        Print($"warning: {warning.Title} {string.Join(' ', warning.Paragraphs)}");
                }
                return true;
            case ("ble", > 0):
                return await BleAsync(a);
            case ("about", 0):
                Json(SystemInformation.Create(Get<ConfigurationsInfo>(), Get<IMetadataDocumentsCollector>().GetAvailableConfigurationDeviceFamilies(), "Configurator"));
                return true;
            case ("language", 1):
                await LanguageAsync(a[0]);
                return true;
            case ("keys", > 1) when a[0] == "add":
                var keys = Get<IUserKeysService>();
                var parsed = keys.ParseKey(Rest(line, 2));
                // A failed parse is printed as the key result, so its error is reported.
                var key = parsed.IsSuccess ? keys.AddKey(parsed.Value) : parsed;
                Print(key, () => Print($"ok key {key.Value.Id} '{key.Value.Name}' {key.Value.Status}"));
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Builds the layout of the connected device's hardware, or of the given hardware version (and
    /// software version, else the latest), from the metadata, with the values read from the device.
    /// </summary>
    private async Task LayoutAsync(string? hardwareVersion, Version? softwareVersion)
    {
        // The device's values are used only when connected and no hardware version was given.
        // Naming a version builds an offline layout even while connected.
        var online = Device.Connected && hardwareVersion is null;
        hardwareVersion ??= Device.Connected ? Device.HardwareVersion : Get<IMetadataDocumentsCollector>().GetHardwareInfo().HardwareVersionTypes[0].Version;
        // The device's values (the layout keeps the parameters it reports) come from its configuration, read first.
        if (online && await Get<ICommunication>().Configuration.ReadConfigurationAsyncCommand(_ct) is { IsFailure: true } read)
        {
            Print($"error: {read.Error}");
            return;
        }

        var metadata = Get<ILayoutProvider>().Provide(hardwareVersion, softwareVersion, online ? Device.SpecId : 1);
        if (metadata.IsFailure)
        {
            Print($"error: {metadata.Error}");
            return;
        }

        List<RawDeviceParameter>? values = online ? Device.ParameterResponses.Select(p => new RawDeviceParameter(int.Parse(p.Key), p.Value)).ToList() : null;
        var generated = await Get<LayoutGenerationService>().GenerateLayoutAsync(metadata.Value, null!, values,
            online ? new DeviceOptions(Device) : null, failIfUnsupported: true);
        Print(generated, () =>
        {
            // The state is replaced only on success, so a failed build keeps the previous layout
            // and configuration id.
            _layout = generated.Value;
            _configurationId = _layout.Id;
            Device.Layout = _layout.Layout;
            Print($"ok layout {_layout.Id}: {_layout.HwVersion} {_layout.FmType} version {_layout.Version} ({_layout.Title}), " +
                  $"{_layout.MenuItems.Count} menu items, {_layout.InitialValues.Parameters.Count} parameters");
            _layout.Warnings.ForEach(warning => Print($"warning: {warning}"));
            _layout.Alerts.ForEach(alert => Print($"alert {alert.Type}: {alert.Title} {alert.Description}"));
            foreach (var banner in _layout.ParameterSaveBanners)
                Print($"banner {banner.BannerType}: {banner.Description}");
        });
    }

    private async Task MenuAsync()
    {
        if (_layout is null)
        {
            Print("error: no layout (layout [hw version])");
            return;
        }

        var repository = Get<LayoutRepositoryService>();
        // The names of the layout's menu items, translated again at a language change.
        foreach (var item in _layout.Layout!.MenuItems)
        {
            var frames = await repository.GetTranslatedMenuFrameInfosAsync(item.Index);
            Print($"{item.Index} {item.Name}: {(frames.IsSuccess ? string.Join(", ", frames.Value.Select(f => $"{f.Index} {f.TranslatedName}")) : frames.Error)}");
        }

        var guide = await repository.GetDeviceGuideAsync(_configurationId);
        Print(guide, () => Print($"device guide: {JsonSerializer.Serialize(guide.Value, Publisher.JsonOptions)}"));
    }

    /// <summary>
    /// Sends the modified parameters, each with the type of its layout component, then sets or removes
    /// the passwords as the editing service reports; once all went through, nothing counts as modified.
    /// </summary>
    private async Task WriteAsync()
    {
        var modified = await Get<ParametersEditingService>().GetModifiedParametersAsync(_configurationId);
        if (modified.IsFailure || Device.Layout is null)
        {
            Print($"error: {(modified.IsFailure ? modified.Error : "no layout")}");
            return;
        }

        // The type comes from the first component with each parameter id. Ids that no component
        // has get the default ParameterType.
        var types = Device.Layout.FindAllComponents().GroupBy(c => c.ParameterId).ToDictionary(g => g.Key, g => g.First().ParameterType);
        var parameters = modified.Value.Parameters
            .Select(p => new ParameterObjectWithType { Id = p.ParameterId, Value = p.NewParameterValue, ParameterType = types.GetValueOrDefault(p.ParameterId) }).ToList();
        // With nothing modified, no store call is made, but the password changes below still run.
        var stored = parameters.Count == 0 ? Result.Ok() : await Get<ICommunication>().Configuration.StoreConfigurationAsync(parameters, _ct);
        Print(stored, () => Print($"ok {parameters.Count} parameters written{string.Concat(parameters.Select(p => $" {p.Id}={p.Value}"))}"));
        if (stored.IsFailure)
            return;

        // Only passwords whose state changed are handled. A failure stops the rest, and the
        // modified state is then kept.
        foreach (var (state, keyType, id) in new[]
                 {
                     (modified.Value.ConfigurationPasswordState, ConfigurationKeyType.Primary, Device.Layout.Keyword),
                     (modified.Value.RecoveryConfigurationPasswordState, ConfigurationKeyType.Recovery, Device.Layout.RecoveryKeyword),
                 }.Where(password => password.Item1 != ConfigurationPasswordState.NoChange))
        {
            var password = (await Get<Data.Common.Interfaces.IDataService>().GetParameterContextAsync(_configurationId, id))?.ParameterValue;
            // An empty or missing edited password means the key is removed from the device.
            var result = string.IsNullOrEmpty(password)
                ? await Get<ICommunication>().Security.RemoveKeyword(keyType, _ct)
                : await Get<CommandsService>().SetDevicePassword(password, keyType, _ct);
            Print(result, () => Print($"ok {keyType} password {(string.IsNullOrEmpty(password) ? "removed" : "set")}"));
            if (result.IsFailure)
                return;
        }

        // Reached only when the store and every password change succeeded. Saving the dependency
        // tree clears what counts as modified.
        var moderator = Get<IDtModerator<int>>();
        moderator.LoadParameterContexts((await Get<Data.Common.Interfaces.IDataService>().GetParameterContextsAsync(_configurationId))!, []);
        await moderator.SaveDependencyTreeChanges();
    }

    private async Task PinsAsync(string[] a)
    {
        var service = Get<DeviceService>();
        var pins = await service.GetPinConfigurationAsync(_ct);
        // With no argument, or when the read fails, the values of the configurable pins are
        // printed joined by '-'.
        if (pins.IsFailure || a.Length == 0)
        {
            Print(pins, () => Print(string.Join('-', pins.Value.Pins.Where(p => p.IsConfigurable).Select(p => p.Component.ParameterValue))));
            return;
        }

        // Zip stops at the shorter side. With three configurable pins, "pins 1-2" sets only the
        // first two, and values beyond the pin count are ignored.
        foreach (var (pin, value) in pins.Value.Pins.Where(p => p.IsConfigurable).Zip(a[0].Split('-')))
            pin.Component.ParameterValue = value;
        Print(await service.SetPinConfigurationAsync(pins.Value, _ct));
    }

    private async Task<bool> PasswordAsync(string[] a)
    {
        var security = Get<ICommunication>().Security;
        switch (a[0], a.Length)
        {
            case ("enter", 2):
                var entered = await Get<DeviceService>().EnterPasswordAsync(a[1], _ct);
                Print(entered, () =>
                {
                    Get<IStatusUpdateService>().StartUpdating();
                    Json(entered.Value);
                });
                return true;
            // Without a key type, the primary password is set.
            case ("set", 2 or 3) when a.Length == 2 || Enum.TryParse<ConfigurationKeyType>(a[2], true, out _):
                Print(await Get<CommandsService>().SetDevicePassword(a[1], a.Length == 3 ? Enum.Parse<ConfigurationKeyType>(a[2], true) : ConfigurationKeyType.Primary, _ct));
                return true;
            // KeyType returns null for an unknown word, which fails the guard and prints the
            // usage.
            case ("change", 3 or 4) when KeyType(a, 3) is { } keyType:
                var changed = await security.ChangeKeyword(a[1], a[2], keyType, _ct);
                Print(changed, () => Json(changed.Value));
                return true;
            case ("remove", 1 or 2) when KeyType(a, 1) is { } keyType:
                var removed = await security.RemoveKeyword(keyType, _ct);
                Print(removed, () => Json(removed.Value));
                return true;
            case ("check", 2 or 3) when KeyType(a, 2) is { } keyType:
                Print(await security.CheckKeyword(keyType, a[1], _ct));
                return true;
            case ("validate", 2 or 3) when KeyType(a, 2) is { } keyType:
                // Against the edited password when it was changed, else against the device's.
                var layout = _layout?.Layout;
                Print(layout is null ? Result.Fail("no layout (layout [hw version])")
                    : await Get<ParametersEditingService>().ValidatePasswordAsync(_configurationId, keyType == ConfigurationKeyType.Primary ? layout.Keyword : layout.RecoveryKeyword, a[1], _ct));
                return true;
            case ("unlock", 2):
                var unlocked = await Get<DeviceService>().EnterUnlockCodeAsync(Device.Port, a[1], _ct);
                Print(unlocked, () => Json(unlocked.Value));
                return true;
            case ("info", 1):
                var securityInfo = await Get<DeviceService>().GetSecurityInfoAsync(Device.Port, _ct);
                Print(securityInfo, () => Json(securityInfo.Value));
                return true;
            default:
                return false;
        }
    }

    /// <summary>The key type named at position <paramref name="at"/> of the arguments, primary when none is.</summary>
    private static ConfigurationKeyType? KeyType(string[] a, int at) =>
        a.Length <= at ? ConfigurationKeyType.Primary
        : a[at] is "primary" or "recovery" ? Enum.Parse<ConfigurationKeyType>(a[at], true) : null;

    private async Task<bool> SimAsync(string[] a)
    {
        // Each operation has its own argument count, and the SIM number is always the second word.
        SimPinOperationCode? code = (a[0], a.Length) switch
        {
            ("enable", 3) => SimPinOperationCode.EnablePinProtection,
            ("disable", 3) => SimPinOperationCode.DisablePinProtection,
            ("enter", 3) => SimPinOperationCode.EnterPin,
            ("change", 4) => SimPinOperationCode.ChangePin,
            ("toggle", 2) => SimPinOperationCode.ToggleActiveSim,
            _ => null,
        };
        if (code is null || !int.TryParse(a[1], out var sim))
            return false;
        // The SIM operation needs the layout, so without one this is reported as an error rather
        // than a usage.
        if (Device.Layout is null)
        {
            Print("error: no layout (layout)");
            return true;
        }

        // Missing words come through as null. For example, "toggle" passes no PIN and no new PIN.
        var result = await Get<CommandsService>().ExecuteSimPinOperationAsync(sim, code.Value, a.ElementAtOrDefault(2), a.ElementAtOrDefault(3), _ct);
        Print(result, () => Json(result.Value));
        return true;
    }

    private async Task<bool> FilesAsync(string[] a)
    {
        var commands = Get<CommandsService>();
        switch (a[0], a.Length)
        {
            case ("list", 1):
                var list = new FileListDialog(ProtoFileType.ByPath);
                Print(await Get<ICommunication>().ProcessDialog(list, _ct), () => Print(string.Join(Environment.NewLine, list.FileList.Paths.DefaultIfEmpty("no file"))));
                return true;
            case ("upload", 3):
                await using (var file = File.OpenRead(a[1]))
                    Print(await commands.UploadFileAsync(a[2], file, _ct));
                return true;
            case ("download", 3):
                var downloaded = await commands.DownloadFileAsync(a[1], _ct);
                Print(downloaded, () =>
                {
                    File.WriteAllBytes(a[2], downloaded.Value);
                    Print($"ok {downloaded.Value.Length} bytes written to {a[2]}");
                });
                return true;
            case ("delete", 2):
                // The word "exception" stands for the exception file type rather than a device
                // path.
                Print(a[1] == "exception" ? await commands.DeleteFile(ProtoFileType.Exception, _ct) : await commands.DeleteFiles([a[1]], _ct));
                return true;
            case ("info", 2):
                var info = await commands.GetFileInfo(a[1], _ct);
                Print(info, () => Json(info.Value));
                return true;
            case ("dump", 2):
                // The decoded text logs are written beside the dumps, so the folder is given in full.
                Print(await Get<ICommunication>().Files.CaptureDump(Path.GetFullPath(a[1]), null, null, _ct));
                return true;
            case ("exception", 2):
                Print(await Get<ICommunication>().Files.CaptureExceptionDump(Path.GetFullPath(a[1]), (_, _) => Task.CompletedTask, _ct));
                return true;
            default:
                return false;
        }
    }

    /// <summary>
    /// Firmware, DTB and modem updates, after the update-file checks; progress is printed at each
    /// stage and quarter.
    /// </summary>
    private async Task<bool> UpdateAsync(string kind, string path)
    {
        var firmware = Get<FirmwareUpdateService>();
        // Only DTB and modem files are checked, and fw passes as it is. An unknown kind also
        // passes here but gets no result below, which prints the usage.
        var check = kind switch
        {
            "dtb" => UpdateFileService.GetDtbFile(path),
            "modem" => Get<UpdateFileService>().GetModemFile(path),
            _ => Result.Ok(path),
        };
        if (check.IsFailure)
        {
            Print($"error: {check.Error}");
            return true;
        }

        var result = kind switch
        {
            "fw" => await firmware.UpdateFirmware(path, Progress(), _ct),
            "dtb" => await firmware.UpdateDtb(path, Progress(), _ct),
            "modem" => await firmware.UpdateModem(path, Progress(), _ct),
            _ => (FirmwareUpdateResult?)null,
        };
        if (result is not { } done)
            return false;

        Print(done.Type == FirmwareUpdateResultType.Ok ? "ok" : $"error: {done.Type} {done.ErrorDetails}");
        return true;
    }

    /// <summary>
    /// Each call starts with its own state. A line is printed when the stage changes or when the
    /// percentage enters a new quarter: 0, 10 and 24 print once, and 25 prints again.
    /// </summary>
    private Func<UpdateStatus, Task> Progress()
    {
        (UpdateStages, int)? last = null;
        return status =>
        {
            if (last != (status.Stage, status.Percentage / 25))
                Print($"progress {status.Stage} {status.Percentage}%");
            last = (status.Stage, status.Percentage / 25);
            return Task.CompletedTask;
        };
    }

    /// <summary>
    /// Lists the bundle's steps, numbered: a step that changes the version will update, one whose version
    /// is unchanged may be chosen; applying updates the first kind and the chosen ones of the second.
    /// </summary>
    private async Task BundleAsync(string path, int[]? chosen)
    {
        var firmware = Get<FirmwareUpdateService>();
        Result<FirmwareBundleUpdateInfo> info;
        await using (var file = File.OpenRead(path))
            info = await firmware.GetFirmwareBundleUpdateInfoAsync(file, _ct);
        Print(info, () => Print(string.Join(Environment.NewLine, info.Value.UpdateSteps.Select((s, i) =>
            $"{i + 1} {s.McuType} {s.FileType} {s.FileName} {s.CurrentVersion} -> {s.NewVersion} {(s.CanChooseToUpdate ? "may be chosen" : "will update")}").DefaultIfEmpty("nothing to update"))));
        if (info.IsFailure || chosen is null)
            return;

        // Steps are numbered from 1, as listed. Numbers beyond the list, or naming a step that
        // cannot be chosen, are ignored. Only the chosen steps are passed, marked ShouldUpdate.
        var preference = new FirmwareBundleUpdateInfo(info.Value.UpdateSteps.Where((s, i) => s.CanChooseToUpdate && chosen.Contains(i + 1)).Select(s => s with { ShouldUpdate = true }).ToList());
        // The stream read for the step list was disposed, so the bundle is opened again.
        await using var bundle = File.OpenRead(path);
        var result = await firmware.UpdateFirmwareBundleAsync(bundle, preference, _ct);
        Print(result.Type == FirmwareUpdateResultType.Ok ? "ok" : $"error: {result.Type} {result.ErrorDetails}");
    }

    /// <summary>
    /// The geozones of the layout's geofence, and its parameters.
    /// </summary>
    private async Task<bool> GeofenceAsync(string[] a, string line)
    {
        var geofence = Get<GeofenceService>();
        switch (a[0], a.Length)
        {
            case ("zone", 2) when int.TryParse(a[1], out var zoneId):
                var zone = await geofence.GetGeozoneByIdAsync(zoneId, _ct);
                Print(zone, () => Print($"{zone.Value.Id} {zone.Value.GeozoneName}: " +
                    string.Join(' ', zone.Value.FindAllComponents().Select(c => $"{(c.ParameterId > 0 ? c.ParameterId : c.GeofenceParameterId)}={c.ParameterValue}"))));
                return true;
            case ("zones", 1):
                var table = await geofence.GetGeozoneTableAsync();
                Print(table, () => Print(string.Join(Environment.NewLine, table.Value.Rows
                    .Select(row => $"{row.GeozoneId} {row.Name}{(row.IsDisabled ? " (disabled)" : "")}: {string.Join(' ', row.Attributes.Select(x => $"{x.Name}={x.Value}"))}")
                    .DefaultIfEmpty($"no geozone (at most {table.Value.MaxRowsCount})"))));
                return true;
            case ("delete", > 1) when a.Skip(1).All(id => int.TryParse(id, out _)):
                var zoneIds = a.Skip(1).Select(int.Parse).ToArray();
                Print(zoneIds.Length == 1 ? await geofence.DeleteGeozoneAsync(zoneIds[0]) : await geofence.DeleteGeozonesAsync(zoneIds));
                return true;
            case ("set", >= 2):
                // A geofence with parameters (like its CSV import) edits them by their parameter ids, the
                // other kind by their geofence ids.
                var set = int.TryParse(a[1], out var id)
                    ? await Get<ParametersEditingService>().UpdateParameterAsync(_configurationId, id, Rest(line, 3), false, false, _ct)
                    : await Get<GeofenceParameterEditing>().UpdateGeoParameterAsync(a[1], Rest(line, 3), _ct);
                Print(set, () => Json(set.Value));
                return true;
            default:
                return false;
        }
    }

    private async Task<bool> CertificatesAsync(string[] a)
    {
        var certificates = Get<ICertificateService>();
        switch (a[0])
        {
            case "list" when a.Length == 1:
                var groups = await certificates.GetCertificateInfoAsync(Get<Data.Common.Interfaces.IDataService>(), _ct);
                Print(groups, () => Json(groups.Value));
                return true;
            case "validate" when a.Length == 3:
                await using (var file = File.OpenRead(a[2]))
                    Print(certificates.ValidateCertificate(new NamedStream(file, Path.GetFileName(a[2]), a[1])));
                return true;
            // An odd count means "upload" followed by tag and file pairs. For example, five words
            // give two certificates. Each file is read fully into memory, so no file stays open.
            case "upload" when a.Length > 1 && a.Length % 2 == 1:
                var files = a.Skip(1).Chunk(2).Select(pair => new NamedStream(new MemoryStream(File.ReadAllBytes(pair[1])), Path.GetFileName(pair[1]), pair[0])).ToList();
                Print(await certificates.UploadCertificatesAsync(files, _ct));
                return true;
            default:
                return false;
        }
    }

    private async Task<bool> LogFiltersAsync(string[] a)
    {
        var service = Get<DeviceService>();
        Result<LogFilter[]>? filters = a[0] switch
        {
            "get" when a.Length == 1 => await service.GetAllLogFiltersAsync(_ct),
            "get" when a.Skip(1).All(id => ulong.TryParse(id, out _)) => await service.GetLogFiltersAsync(a.Skip(1).Select(ulong.Parse).ToArray(), _ct),
            "set" when a.Length > 1 && a.Skip(1).All(f => f == "save" || f.Split('=') is [var id, "on" or "off"] && ulong.TryParse(id, out _)) =>
                await service.SetLogFiltersAndGetAsync(a.Skip(1).Where(f => f != "save").Select(f => new LogFilterBase(ulong.Parse(f.Split('=')[0]), f.EndsWith("=on"))).ToArray(), a.Contains("save"), _ct),
            "reset" when a.Length == 1 => await service.ResetLogFiltersAsync(_ct),
            _ => null,
        };
        // The switch has no "save" arm, so a lone "save" would otherwise end as a usage.
        if (a is ["save"])
        {
            Print(await service.SaveLogFiltersAsync(_ct));
            return true;
        }

        if (filters is null)
            return false;
        Print(filters, () => Print(string.Join(' ', filters.Value.Select(f => $"{f.Id}:{f.Name}={(f.Enabled ? "on" : "off")}"))));
        return true;
    }

    private async Task<bool> BleAsync(string[] a)
    {
        var ble = Get<Base.Bluetooth.IBleScenariosService>();
        // A delete slot that is not an integer falls through to the save pattern and then prints
        // the usage.
        if (a is ["delete", var deleteSlot] && int.TryParse(deleteSlot, out var slot))
        {
            var deleted = await ble.DeleteBleDeviceAsync(slot);
            Print(deleted, () => Json(deleted.Value));
            return true;
        }

        // The name is the optional sixth word, and any further words are ignored.
        if (a is not ["save", var saveSlot, var mac, var type, var scenario, ..] || !int.TryParse(saveSlot, out slot) || !MacAddress.TryParse(mac, out var address)
            || !Enum.TryParse<BleDeviceType>(type, true, out var deviceType) || !Enum.TryParse<BleScenarioType>(scenario, true, out var scenarioType))
            return false;

        var saved = await ble.SaveBleDeviceAsync(new BleDevice
        {
            SlotId = slot, MacAddress = address, DeviceType = deviceType, ScenarioType = scenarioType, DeviceName = a.ElementAtOrDefault(5),
        });
        Print(saved, () => Json(saved.Value));
        return true;
    }

    /// <summary>
    /// Switches the language of the texts (the user setting of the session), if it is one of the
    /// supported ones; the current layout, whose texts were fixed when it was built, is translated again.
    /// </summary>
    private async Task LanguageAsync(string name)
    {
        var localization = Get<ILocalizationProvider>();
        if (!localization.IsLanguageSupported(name))
        {
            Print($"error: language '{name}' is not supported; supported: {string.Join(", ", localization.GetSupportedLanguages())}");
            return;
        }

        var culture = SetLanguage(name);
        await Get<InMemoryServerDataService>().SetCurrentLanguageAsync(culture.Name);
        await Get<IStatusUpdateService>().TranslateCurrentStatusAsync(_ct);
        // The stored layout is translated again only when one exists for the current
        // configuration.
        if (await Get<Data.Common.Interfaces.IDataService>().GetLayoutAsync(_configurationId) is { } layout)
            layout.TranslateWithChildren(Get<Localization.Client.IConfigurationTranslatorFactory>().GetConfigurationTranslator(layout.DeviceFamily, layout.SpecId));
        Print($"ok {culture.Name} ({culture.NativeName})");
    }

    /// <summary>
    /// The language of every thread that has none of its own: the commands' own flow keeps none, as a
    /// culture set in a command would end with it.
    /// </summary>
    private CultureInfo SetLanguage(string name)
    {
        var culture = CultureInfo.GetCultureInfo(name);
        Get<ILocalizationProvider>().CurrentCulture = culture;
        CultureInfo.DefaultThreadCurrentCulture = CultureInfo.DefaultThreadCurrentUICulture = culture;
        return culture;
    }
}
