// Stand-in for WMI, the Windows management service (System.Management), which Mono does not
// implement. It answers from this machine: Win32_Processor's ProcessorId from /etc/machine-id, and
// Win32_LogicalDisk's VolumeSerialNumber from the id of the file system that the program runs from,
// as 8 hex digits. A class or property that it does not serve throws, as WMI does.
// Only the members that CommonUtil calls are here.
namespace System.Management
{
	using System.Collections.Generic;
	using System.IO;
	using System.Text.RegularExpressions;
	using Mono.Unix.Native;

	public class ManagementClass
	{
		private string sPath;

		public ManagementClass(string path)
		{
			sPath = path;
		}

		public ManagementObjectCollection GetInstances()
		{
			if (String.Compare(sPath, "Win32_Processor", true) != 0)
				throw new NotSupportedException("Invalid class " + sPath);
			ManagementObject processor = new ManagementObject();
			processor.Properties.Add("ProcessorId", File.ReadAllText("/etc/machine-id").Trim().Substring(0, 16).ToUpper());
			ManagementObjectCollection instances = new ManagementObjectCollection();
			instances.Add(processor);
			return instances;
		}
	}

	public class ManagementObjectCollection : List<ManagementObject>
	{
	}

	public class ManagementObject
	{
		private string sPath;

		internal ManagementObject()
		{
		}

		public ManagementObject(string path)
		{
			sPath = path;
		}

		public PropertyDataCollection Properties { get; } = new PropertyDataCollection();

		public void Get()
		{
			if (!Regex.IsMatch(sPath, "^Win32_LogicalDisk\\.DeviceID=\"[a-z]:\"$", RegexOptions.IgnoreCase))
				throw new NotSupportedException("Not found " + sPath);
			Statvfs stat;
			if (Syscall.statvfs(AppDomain.CurrentDomain.BaseDirectory, out stat) != 0)
				throw new IOException("statvfs failed: " + Stdlib.GetLastError());
			Properties.Add("VolumeSerialNumber", ((uint)stat.f_fsid).ToString("X8"));
		}

		public object GetPropertyValue(string propertyName)
		{
			return Properties[propertyName].Value;
		}
	}

	public class PropertyDataCollection
	{
		private Dictionary<string, PropertyData> properties = new Dictionary<string, PropertyData>(StringComparer.OrdinalIgnoreCase);

		internal void Add(string propertyName, object value)
		{
			properties[propertyName] = new PropertyData(value);
		}

		public PropertyData this[string propertyName]
		{
			get
			{
				if (!properties.ContainsKey(propertyName))
					throw new NotSupportedException("Not found " + propertyName);
				return properties[propertyName];
			}
		}
	}

	public class PropertyData
	{
		internal PropertyData(object value)
		{
			Value = value;
		}

		public object Value { get; private set; }
	}
}
