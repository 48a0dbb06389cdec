/*
 * Exposes four appSettings values from the application configuration as static fields, read once
 * when the class is first used.
 */
using System;
using System.Configuration;

public class GlobalSettings
{

    public GlobalSettings()
	{
	}
    /// <summary>
    /// A missing key leaves the field null.
    /// </summary>
    public static readonly string UploadFolder = ConfigurationManager.AppSettings["UploadFolder"];
    public static readonly string UploadUsername = ConfigurationManager.AppSettings["UploadUsername"];
    public static readonly string UploadPassword = ConfigurationManager.AppSettings["UploadPassword"];
    public static readonly string Environment = ConfigurationManager.AppSettings["Environment"];
}
