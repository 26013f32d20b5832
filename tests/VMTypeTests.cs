namespace VMServerSupport.Tests {
    using System;
    using System.IO;
    using Xunit;

/// <summary>
/// Runs VMServerClient.getVMType() on SMBIOS folders that the test writes and DMI_DIR names.
/// </summary>
public class VMTypeTests
{
    /// <summary>
    /// The Surface case shows a Microsoft maker alone isn't enough; Hyper-V also needs the "Virtual
    /// Machine" model.
    /// </summary>
    [Theory]
    [InlineData("Microsoft Corporation", "Virtual Machine", VMType.HyperVType)]
    [InlineData("VMware, Inc.", "VMware Virtual Platform", VMType.VMwareType)]
    [InlineData("Microsoft Corporation", "Surface Laptop", VMType.PhysicalType)]
    [InlineData("Dell Inc.", "PowerEdge R740", VMType.PhysicalType)]
    public void getVMTypeTellsTheMachine(string manufacturer, string model, VMType expected)
    {
        string dir = Directory.CreateTempSubdirectory().FullName;
        File.WriteAllText(Path.Combine(dir, "sys_vendor"), manufacturer + "\n");
        File.WriteAllText(Path.Combine(dir, "product_name"), model + "\n");
        Environment.SetEnvironmentVariable("DMI_DIR", dir);
        Assert.Equal(expected, VMServerClient.getVMType());
        Directory.Delete(dir, true);
    }

    [Fact]
    public void getVMTypeIsUnknownWhenDetectionFails()
    {
        // A fresh GUID names a folder that doesn't exist, so reading sys_vendor throws, and that
        // failure must come out as Unknown.
        Environment.SetEnvironmentVariable("DMI_DIR", Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString()));
        Assert.Equal(VMType.Unknown, VMServerClient.getVMType());
    }
}
}
