/// <summary>
/// Constant identity and version strings for the plugin. ProductID and ProductName feed the
/// configuration names, the setup action names and the keyboard name, and ProductVersion is
/// reported as the configuration's Version.
/// </summary>
public abstract class ProductInfo
{
	public const string Company = "Calbevia Systems A/S";
	public const string Product = "Calbevia American Dynamics CC300 Keyboard plugin";
	public const string ProductID = "ADCC300Keyboard";
	public const string ProductName = "American Dynamics CC300 Keyboard";
	public const string Copyright = "Copyright © 2000-2010 Calbevia Systems A/S. All rights reserved";
	public const string Trademark = "";
	public const string Major = "2";
	public const string Minor = "5";
	public const string Build = "0";
	public const string BuildDate = "";
	public const string Revision = "0";
	public const string ProductVersion = "2.5.0.0";
	public const string CommunicationVersion = "2.5";
}
