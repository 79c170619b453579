namespace Jalterex.Firmware.Tests;

public class ContainerLoaderTests
{
    [Fact]
    public void Opens_container_from_file_and_from_bytes()
    {
        var bytes = TestImages.Container([1, 2, 3], ["111"], ["1.0", "2.0"]);
        var path = Path.GetTempFileName();
        File.WriteAllBytes(path, bytes);
        try
        {
            foreach (var container in new[] { ContainerLoader.FromFile(path), ContainerLoader.FromBytes(bytes) })
            {
                Assert.Equal((new Version(1, 2, 3), 7, 9), (container.Version, container.DeviceId, container.SpecId));
                Assert.Equal(new byte[] { 1, 2, 3 }, container.Image.Array);
                Assert.Equal(0, container.Image.Offset);
                Assert.Equal(["111"], container.Devices);
                Assert.Equal(["1.0", "2.0"], container.Firmwares);
                Assert.Equal("value", container.Properties["key"]);
                Assert.Equal(new byte[] { 5, 6 }, Assert.Single(container.Frames));
            }
        }
        finally
        {
            File.Delete(path);
        }
    }

    [Fact]
    public void Rejects_other_bytes_and_a_cut_container()
    {
        Assert.Throws<InvalidDataException>(() => ContainerLoader.FromBytes(new byte[16]));
        var bytes = TestImages.Container(new byte[100], [], []);
        Assert.Throws<EndOfStreamException>(() => ContainerLoader.FromBytes(bytes.AsSpan(0, 50)));
    }
}
