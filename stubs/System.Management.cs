// Stand-in for WMI (System.Management), which Linux lacks: it answers Win32_ComputerSystem from the
// SMBIOS fields that Linux shows in /sys/class/dmi/id, or in the folder that DMI_DIR names.
// Only the members that MSCIMV2ServiceEX calls are here.
namespace System.Management {
    using System.Collections.Generic;
    using System.IO;

/// <summary>
/// Credentials for the connection; the stand-in only holds them.
/// </summary>
public class ConnectionOptions
{
    public string Username { get; set; }
    public string Password { get; set; }
    public string Authority { get; set; }
}

/// <summary>
/// The WMI namespace to ask; the stand-in always answers for this machine.
/// </summary>
public class ManagementScope
{
    public ManagementScope(string path, ConnectionOptions options)
    {
    }
}

/// <summary>
/// A WQL query.
/// </summary>
public class ObjectQuery
{
    public readonly string QueryString;

    public ObjectQuery(string query)
    {
        QueryString = query;
    }
}

/// <summary>
/// One WMI instance: its properties by name.
/// </summary>
public class ManagementBaseObject
{
    private Dictionary<string, object> properties;

    public ManagementBaseObject(Dictionary<string, object> properties)
    {
        this.properties = properties;
    }

    public object this[string propertyName]
    {
        get { return properties[propertyName]; }
    }
}

/// <summary>
/// The instances a query found.
/// </summary>
public class ManagementObjectCollection : List<ManagementBaseObject>
{
}

/// <summary>
/// Runs a query; only Win32_ComputerSystem is known, read from the SMBIOS files. A missing file
/// throws, as a failed WMI connection would.
/// </summary>
public class ManagementObjectSearcher
{
    private ObjectQuery query;

    public ManagementObjectSearcher(ManagementScope scope, ObjectQuery query)
    {
        this.query = query;
    }

    public ManagementObjectCollection Get()
    {
        if (!query.QueryString.Contains("Win32_ComputerSystem"))
        {
            throw new NotSupportedException("The WMI stand-in knows only Win32_ComputerSystem");
        }
        string dir = Environment.GetEnvironmentVariable("DMI_DIR") ?? "/sys/class/dmi/id";
        Dictionary<string, object> properties = new Dictionary<string, object>();
        properties["Manufacturer"] = File.ReadAllText(Path.Combine(dir, "sys_vendor")).Trim();
        properties["Model"] = File.ReadAllText(Path.Combine(dir, "product_name")).Trim();
        ManagementObjectCollection found = new ManagementObjectCollection();
        found.Add(new ManagementBaseObject(properties));
        return found;
    }
}
}
