using Google.Protobuf;
using Google.Protobuf.Reflection;

namespace Jalterex.Brirenex.ProtoMessages.Tests;

public class ProtoMessagesTests
{
    [Fact]
    public void RootRequestAndRootResponseRoundTripThroughBytes()
    {
        var request = new RootRequest { RequestId = 7, SetParams = new SetParametersRequest { Params = { new CfgParameter { Id = 1001, StrVal = "apn" } } } };
        var parsedRequest = RootRequest.Parser.ParseFrom(request.ToByteArray());
        Assert.Equal(7u, parsedRequest.RequestId);
        Assert.Equal(RootRequest.RequestOneofCase.SetParams, parsedRequest.RequestCase);
        Assert.Equal("apn", parsedRequest.SetParams.Params[0].StrVal);

        var response = new RootResponse { RequestId = 7, Nack = new NACKResponse { Category = ErrorCategory.EcatCme, ErrorCode = -22 } };
        var parsedResponse = RootResponse.Parser.ParseFrom(response.ToByteArray());
        Assert.Equal(7u, parsedResponse.RequestId);
        Assert.Equal(RootResponse.ResponseOneofCase.Nack, parsedResponse.ResponseCase);
        Assert.Equal(ErrorCategory.EcatCme, parsedResponse.Nack.Category);
        Assert.Equal(-22, parsedResponse.Nack.ErrorCode);
    }

    [Fact]
    public void EmbeddedDescriptorsResolveAgainstTheGeneratedImports()
    {
        var deviceSoftware = DeviceSoftwareReflection.Descriptor;
        Assert.Equal("status_transfer.proto", StatusTransferReflection.Descriptor.Name);
        Assert.Equal("events_config.proto", EventsConfigReflection.Descriptor.Name);
        Assert.Same(StatusTransferReflection.Descriptor, deviceSoftware.Dependencies[3]);
        Assert.Same(EventsConfigReflection.Descriptor, Event.Descriptor.File.Dependencies.Single(d => d.Name == "events_config.proto"));
        Assert.Equal(typeof(STReadParametersResponse), RootResponse.Descriptor.FindFieldByName("st_read_params").MessageType.ClrType);
        foreach (var type in typeof(RootRequest).Assembly.GetTypes().Where(t => typeof(IMessage).IsAssignableFrom(t)))
            Assert.Equal(type, ((MessageDescriptor)type.GetProperty("Descriptor")!.GetValue(null)!).ClrType);
        Assert.Contains("\"stReadParams\"", JsonFormatter.Default.Format(new RootResponse { StReadParams = new() }));
    }

    [Fact]
    public void StatusParameterAndEventParse()
    {
        var parameter = new STParameter { IoElementsBase = new STParamIOElements { IoElements = { new STParamIOElements.Types.STParamIOValue { Id = 1494, Uint32Value = 3 } } } };
        var parsedParameter = STParameter.Parser.ParseFrom(parameter.ToByteString());
        Assert.Equal(STParameter.ParamOneofCase.IoElementsBase, parsedParameter.ParamCase);
        Assert.Equal(3u, parsedParameter.IoElementsBase.IoElements[0].Uint32Value);

        var deviceEvent = new Event { SubEvent = new SubEvent { ModemFwUpdateEvent = new ModemFwUpdateEvent { ProgressPc = 40 } }, ResultCode = new ResultCode { Category = ErrorCategory.EcatGeneric }, EventMessage = "busy" };
        var parsedEvent = Event.Parser.ParseFrom(deviceEvent.ToByteArray());
        Assert.Equal(40u, parsedEvent.SubEvent.ModemFwUpdateEvent.ProgressPc);
        Assert.Equal(ErrorCategory.EcatGeneric, parsedEvent.ResultCode.Category);
        Assert.Equal("busy", parsedEvent.EventMessage);
    }
}
