/*
 * Keeps device and app details in static string fields, which the instance callback methods fill
 * from a message string. The static getters here return an empty string, and SaveIDVendor returns
 * false, so a field holds data only after its callback has run. Each callback just stores its
 * argument, so code that reads these fields should allow for null when no callback has arrived.
 */
using System;
using UnityEngine;


public class DevicePlugin : MonoBehaviour
{
    /// <summary>
    /// Stays null until the matching callback stores a value.
    /// </summary>
    public static string DeviceModel;
    public static string DeviceModelDetail;
    public static string UUID;
    public static string IDVendor;
    public static string CountryCode;
    public static string LanguageCode;
    public static string SysVersion;
    public static string AppVersion;
    public static string AppBundleId;

    public static string GetDeviceModel()
    {
        return String.Empty;
    }

    public void OnGetDeviceModelCallback(string msg)
    {
        DeviceModel = msg;
    }

    public static string GetDeviceModelDetail()
    {
        return String.Empty;
    }

    public void OnGetDeviceModelDetailCallback(string msg)
    {
        DeviceModelDetail = msg;
    }

    public static string GetUUID()
    {
        return String.Empty;
    }

    public void OnGetUUIDCallback(string msg)
    {
        UUID = msg;
    }

    public static string GetIDVendor()
    {
        return String.Empty;
    }

    public void OnGetIDVendorCallback(string msg)
    {
        IDVendor = msg;
    }

    public static bool SaveIDVendor(string id)
    {
        return false;
    }

    public static string GetCountryCode()
    {
        return String.Empty;
    }

    public void OnGetCountryCodeCallback(string msg)
    {
        CountryCode = msg;
    }

    public static string GetLanguageCode()
    {
        return String.Empty;
    }

    public void OnGetLanguageCodeCallback(string msg)
    {
        LanguageCode = msg;
    }

    public static string GetSysVersion()
    {
        return String.Empty;
    }

    public void OnGetSysVersionCallback(string msg)
    {
        SysVersion = msg;
    }

    public static string GetAppVersion()
    {
        return String.Empty;
    }

    public void OnGetAppVersionCallback(string msg)
    {
        AppVersion = msg;
    }

    public static string GetAppBundleId()
    {
        return String.Empty;
    }

    /// <summary>
    /// Unlike the other callbacks, this one has no Callback suffix, so any caller that addresses it
    /// by name must use the name as written.
    /// </summary>
    public void OnGetAppBundleId(string msg)
    {
        AppBundleId = msg;
    }
}
