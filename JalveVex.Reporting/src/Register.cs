#region Using directives

using System;
using Microsoft.Win32;

#endregion

namespace JalveVex.Reporting
{
	#region Enum ProductVersion
	
	/// <summary>
	/// Access state application level
	/// </summary>
	public enum ProductVersion
	{
		UnDefined,
		Trial,
		Lite,
		Standard,
		Web,
		Academic,
		Professional,
		Start,
		Developer
	}
	#endregion
	#region RegisterKeyAttribute
	/// <summary>
	/// Mark a class of the entry assembly by this attribute to supply the register key (string)
	/// </summary>
	[ AttributeUsage( AttributeTargets.Class )]
	public class RegisterKeyAttribute : Attribute
	{
		private string key = string.Empty;
		public RegisterKeyAttribute( string key )
		{
			this.key = key;
		}
		public string Key
		{
			get
			{
				return key;
			}
		}
	}
	#endregion
	
	#region Registration class

	/// <summary>
	/// Registration of the application.
	/// </summary>
	public class Register
	{
		#region Private Member
		/// <summary>
		/// Cached edition. UnDefined means not yet computed, and DefineVersion never leaves it
		/// UnDefined.
		/// </summary>
		private static ProductVersion version = ProductVersion.UnDefined;
		private Register(){}
		#endregion
		#region Public member
		/// <summary>
		/// Gets application version
		/// </summary>
		public static ProductVersion Version
		{
			// The edition is worked out on the first read and reused after that.
			get
			{
				if( version == ProductVersion.UnDefined )
					DefineVersion();
				return version;
			}
		}
		#endregion
		#region private method
		/// <summary>
		/// Compute version from key
		/// </summary>
		private static void DefineVersion()
		{
			// The key comes from the machine registry first. Only if that is empty are
			// RegisterKeyAttribute types in entry-point assemblies searched. A failure in either
			// step is swallowed, and an empty key gives Trial.
			string key = string.Empty;
			// Getting key from registry
			try
			{
				RegistryKey rKey = Registry.LocalMachine.OpenSubKey( @"Software\alvaTix.Net" );
				string keyFromReg = (string)rKey.GetValue( "Report Sharp-Shooter" );
				if( keyFromReg != null ) key = keyFromReg;
			}
			catch{}
			// Find attributes in assemblies with entry point
			try
			{
				if( key == string.Empty )
				{
					System.Reflection.Assembly[] assemblies = System.AppDomain.CurrentDomain.GetAssemblies();
					foreach( System.Reflection.Assembly assembly in assemblies ) 
					{
						if( assembly.EntryPoint != null ) 
						{
							// Has entry point - It's exe or self-web-server. Search register attribute for host assembly
							System.Type[] assemblyTypes = assembly.GetTypes(); 
							foreach( System.Type type in assemblyTypes ) 
							{
								object[] attributes = type.GetCustomAttributes( typeof( RegisterKeyAttribute ), false );
								if( attributes.Length > 0 ) 
								{
									key = ( (RegisterKeyAttribute) attributes[ 0 ]).Key;
									// This break leaves only the type loop. A later entry-point
									// assembly that has the attribute replaces the key.
									break;
								}
							}
						}
					}
				}
			}
			catch
			{}
			// Define version
			if( key == string.Empty )
				version = ProductVersion.Trial;
			else
				version = GetVersionByKey( key );
		}
		/// <summary>
		/// Compute ProductVersion by key string
		/// </summary>
		/// <param name="key">Key string</param>
		/// <returns>ProductVersion</returns>
		private static ProductVersion GetVersionByKey( string key )
		{
			ProductVersion ret;
			try
			{
				System.Security.Cryptography.HashAlgorithm ha = new System.Security.Cryptography.SHA1CryptoServiceProvider();
				byte[] cryptKey = ha.ComputeHash( System.Text.Encoding.ASCII.GetBytes( key ) );
				// The first four SHA-1 bytes are joined big-endian into an int, so a set top bit
				// gives a negative value. An unmatched value or any exception gives Trial.
				int ident = ( cryptKey[0] << 24 ) + (cryptKey[1] << 16) + (cryptKey[2] << 8) + cryptKey[3];
				switch( ident )
				{
					case -694194440:
						ret = ProductVersion.Academic;
						break;
					case 6301450:
						ret = ProductVersion.Lite;
						break;
					case -190090490:
						ret = ProductVersion.Professional;
						break;
					case 709357932:
						ret = ProductVersion.Web;
						break;
					case -697628279:
						ret = ProductVersion.Standard;
						break;
					default:
						ret = ProductVersion.Trial;
						break;
				}
			}
			catch
			{
				return ProductVersion.Trial;
			}
			return ret;
		}
		#endregion
		#region internal method
		/// <summary>
		/// Trial gets a prompt to register. Every other edition is shown by its enum name.
		/// </summary>
		internal static string VersionDescription
		{
			get
			{
				if( Version == ProductVersion.Trial )
					return "Trial version. Please register.";
				else
					return Version.ToString() + " edition";
			}
		}
		#endregion
	}

	#endregion
}
