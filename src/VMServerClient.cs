using System.Reflection;
using Com.IBM.XIV.Leia.Client.XCLI;

namespace VMServerSupport {
    using System;
    using System.Collections.Generic;
    using log4net;
    using WMIService;

/// <summary>
/// An enum for the virtualization types that we may encounter
/// </summary>
public enum VMType 
{
    VMwareType,
    HyperVType,
    PhysicalType,
    Unknown
}

/// <summary>
/// A struct that is used to translate from the operating system supplied virtual machine name to
/// a VMType enum.
/// </summary>
public struct VMTypeStruct 
{
    public const string s_VMwareType = "ESX/vCenter virtual machine";
    public const string s_HyperVType = "Hyper-V virtual machine";
    public const string s_PhysicalType = "Physical machine";
}

/// <summary>
/// An exception that does not immediately suggest a fatal error.
/// </summary>
public class VMServerException : ApplicationException 
{

    /// <summary>
	/// Default constructor.
	/// </summary>
	public VMServerException() :base() {}

	/// <summary>
	/// The message constructor.
	/// </summary>
	/// <param name="message">The error message</param>
	public VMServerException(string message) :base(message) {}

	/// <summary>
	/// The constructor with both message and inner exception
	/// </summary>
	/// <param name="message">The error message</param>
	/// <param name="innerException">An inner exception that can be retrieved by inspection</param>
	public VMServerException(string message, Exception innerException) :base(message, innerException) {}
}

/// <summary>
/// An exception used to distinguish "lost SCSI" issues
/// </summary>
public class NoSCSILunFoundException : ApplicationException
{
    /// <summary>
    /// Default constructor.
    /// </summary>
    public NoSCSILunFoundException(): base() { }

    /// <summary>
    /// The message constructor.
    /// </summary>
    /// <param name="message">The error message</param>
    public NoSCSILunFoundException(string message): base(message) { }

    /// <summary>
    /// The constructor with both message and inner exception
    /// </summary>
    /// <param name="message">The error message</param>
    /// <param name="innerException">An inner exception that can be retrieved by inspection</param>
    public NoSCSILunFoundException(string message, Exception innerException) : base(message, innerException) { }
}


/// <summary>
/// Base whose hooks do nothing unless overridden: VirtualMachine, GetHBAs and GetNPIVHBAs return
/// null here, so callers must handle null.
/// </summary>
public class VMServerClient
{
    /// <summary>
    /// Not assigned in this class, so a subclass must set it before logging through it.
    /// </summary>
    protected ILog logger;

    public virtual string VirtualMachine
    {
        get { return null; }
    }

    public virtual void ClearConnection()
    {
    }

    public virtual void AddScsiLunCandidate(string wwn, XivVolume volume)
    {
    }

    public virtual void ClearScsiLunCandidates()
    {
    }

    public virtual 
        List<string> GetHBAs()
    {
        return null;
    }

    public virtual List<string> GetNPIVHBAs()
    {
        return null;
    }

    public virtual void AddPhDisksToVM()
    {
    }

    public virtual void RemovePhDisksFromVM()
    {
    }
    

    #region API for detecting the remote machine and OS

    /// <summary>
    /// Static, so it builds its own logger instead of using the instance field. It never throws,
    /// because every exception is caught.
    /// </summary>
    public static VMType getVMType()
    {
        // This is basically using the WMIService to determine which type of VM we run within,
        // by asking it - is it a Microsoft machine, is it a VMWare machine.
        // 
        // If neither, we return a physical machine.
        ILog logger = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);
        try
        {
            MSCIMV2ServiceEX wmiService = new MSCIMV2ServiceEX("", "", "", "");
            // Hyper-V is asked first, so if both checks would succeed the result is HyperVType.
            if (wmiService.isMSVM())
            {
                return VMType.HyperVType;
            }
            else if (wmiService.isVMWareVM())
            {
                return VMType.VMwareType;
            }
            // Neither check matched, so the machine is treated as physical.
            return VMType.PhysicalType;            
        }
        catch (System.Runtime.InteropServices.SEHException sehException)
        {
            // SEHException is caught before the general Exception handler, which would otherwise
            // take it. Both handlers only log the message and fall through to Unknown.
            logger.Fatal(sehException.Message);
        }
        catch (System.Exception error)
        {
            logger.Fatal(error.Message);
        }
        // Reached only when detection threw, so callers get Unknown rather than PhysicalType.
        return VMType.Unknown;
    }

    #endregion
}
}
