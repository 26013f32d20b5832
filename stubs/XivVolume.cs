// Stand-in for the storage array's CLI client library, which can't be had here: it holds only the
// volume type that VMServerClient passes on.
namespace Com.IBM.XIV.Leia.Client.XCLI {

/// <summary>
/// A volume of the storage array; the code here only passes it on.
/// </summary>
public class XivVolume
{
}
}
