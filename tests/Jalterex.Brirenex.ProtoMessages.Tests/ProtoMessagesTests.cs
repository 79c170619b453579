using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Jalterex.Brirenex.ProtoMessages.Tests;

public class ProtoMessagesTests
{
    [Fact]
    public void EmbeddedDescriptorsResolveAgainstTheGeneratedImports()
    {
        var deviceSoftware = DeviceSoftwareReflection.Descriptor;
        Assert.Equal("status_transfer.proto", StatusTransferReflection.Descriptor.Name);
        Assert.Equal("events_config.proto", EventsConfigReflection.Descriptor.Name);
        // Dependencies follow the import order of the device software file, so index 3 moves if
        // its imports are reordered.
        Assert.Same(StatusTransferReflection.Descriptor, deviceSoftware.Dependencies[3]);
        Assert.Same(EventsConfigReflection.Descriptor, Event.Descriptor.File.Dependencies.Single(d => d.Name == "events_config.proto"));
        Assert.Equal(typeof(STReadParametersResponse), RootResponse.Descriptor.FindFieldByName("st_read_params").MessageType.ClrType);
        // Each generated message's static Descriptor must map back to its own CLR type.
        foreach (var type in typeof(RootRequest).Assembly.GetTypes().Where(t => typeof(IMessage).IsAssignableFrom(t)))
            Assert.Equal(type, ((MessageDescriptor)type.GetProperty("Descriptor")!.GetValue(null)!).ClrType);
        // The JSON formatter writes field names in lowerCamelCase, so st_read_params appears as
        // stReadParams.
        Assert.Contains("\"stReadParams\"", JsonFormatter.Default.Format(new RootResponse { StReadParams = new() }));
    }
}
