using System.Text.RegularExpressions;
using System;
using UnityEngine;

public class Version
{
    private string versionString;
    private int[] versionArr;

    /// <summary>
    /// Throws FormatException if any dot-separated part is not an integer, including an empty
    /// string.
    /// </summary>
    public Version(string version)
    {
        versionString = version;
        string[] arr = version.Split('.');
        versionArr = new int[arr.Length];
        for (int i = 0; i < arr.Length; i++)
        {
            versionArr[i] = int.Parse(arr[i]);
        }
    }

    /// <summary>
    /// Compares parts left to right. When the shared parts are equal, the longer version wins, so
    /// "1.2.0" is greater than "1.2".
    /// </summary>
    public bool GT(Version b)
    {
        for (int i = 0; i < Math.Min(versionArr.Length, b.versionArr.Length); i++)
        {
            if (versionArr[i] > b.versionArr[i])
            {
                return true;
            }
            else if (versionArr[i] < b.versionArr[i])
            {
                return false;
            }
        }
        return versionArr.Length > b.versionArr.Length;
    }

    /// <summary>
    /// Plain text equality, so "1.0" and "1.00" are not equal here.
    /// </summary>
    public bool ET(Version b)
    {
        return b.versionString == this.versionString;
    }

    public bool GE(Version b)
    {
        return this.ET(b) || this.GT(b);
    }

    public static Version CurrentOSVersion
    {
        get
        {
            // Takes the first numeric run found in the OS description string.
            string version = Regex.Match(SystemInfo.operatingSystem, "[0-9]+(\\.[0-9]+)*").ToString();
            return new Version(version);
        }
    }

    public static Version Parse(string v)
    {
        return new Version(v);
    }
}
