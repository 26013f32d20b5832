namespace WMIService {
    using System.Linq;
    using System.Management;

/// <summary>
/// Asks WMI's root\cimv2 namespace of a machine what hardware it reports.
/// </summary>
public class MSCIMV2ServiceEX
{
    private ManagementScope scope;
    private ManagementBaseObject computerSystem;

    /// <summary>
    /// Opens a scope on \\host\root\cimv2; an empty host is this machine and an empty user means
    /// the current user's credentials.
    /// </summary>
    public MSCIMV2ServiceEX(string host, string domain, string user, string password)
    {
        ConnectionOptions options = new ConnectionOptions();
        if (user != "")
        {
            options.Username = user;
            options.Password = password;
            options.Authority = "ntlmdomain:" + domain;
        }
        scope = new ManagementScope(@"\\" + (host == "" ? "." : host) + @"\root\cimv2", options);
    }

    /// <summary>
    /// True for a Hyper-V guest, which reports Microsoft as maker and "Virtual Machine" as model.
    /// </summary>
    public bool isMSVM()
    {
        ManagementBaseObject system = GetComputerSystem();
        return (string)system["Manufacturer"] == "Microsoft Corporation" && (string)system["Model"] == "Virtual Machine";
    }

    /// <summary>
    /// True for a VMware guest, whose maker is reported as "VMware, Inc.".
    /// </summary>
    public bool isVMWareVM()
    {
        return ((string)GetComputerSystem()["Manufacturer"]).StartsWith("VMware");
    }

    /// <summary>
    /// The machine's Win32_ComputerSystem instance, queried once; a failed query throws.
    /// </summary>
    private ManagementBaseObject GetComputerSystem()
    {
        ObjectQuery query = new ObjectQuery("SELECT Manufacturer, Model FROM Win32_ComputerSystem");
        return computerSystem ??= new ManagementObjectSearcher(scope, query).Get().Cast<ManagementBaseObject>().First();
    }
}
}
