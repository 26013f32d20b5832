#:project ../src/VMServerSupport.csproj
// Prints what kind of machine this is; log4net's output goes to the console.
using log4net.Config;
using VMServerSupport;

BasicConfigurator.Configure();
Console.WriteLine(VMServerClient.getVMType());
