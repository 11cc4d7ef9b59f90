using UnityEngine;
using System.IO;
using System.Text.RegularExpressions;
using EduUtils.Common;
using System;

/// <summary>
/// Each key is stored as its own file under persistentDataPath. The file is named after the key and
/// holds the value Base64-encoded.
/// </summary>
public static class AndroidSecondaryStorage
{
    /// <summary>
    /// Gets the base storage path
    /// </summary>
    /// <returns>The storage path</returns>
    private static string GetStoragePath()
    {
        return Application.persistentDataPath;
    }
    
    /// <summary>
    /// Sets the key.
    /// </summary>
    /// <param name="name">The key name.</param>
    /// <param name="value">The key value.</param>
    public static void SetKey(string name, string value)
    {
         // The name is trimmed, then spaces become underscores, so "my key" and "my_key" share one
         // file.
         string strippedName = name.Trim().Replace(' ', '_');
     
         // Only letters, digits, underscore and hyphen pass, so no path separator reaches
         // Path.Combine. An empty or all-space name throws.
         if (!IsAlphanumeric(strippedName))
         {
             throw new FormatException("The key name '" + strippedName + "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
         }
     
         string outFilePath = Path.Combine(GetStoragePath(), strippedName);
     
         string strValue = StringUtils.Base64Encode(value);
     
         try
         {
             string dirPath = Path.GetDirectoryName(outFilePath);
             if (!Directory.Exists(dirPath))
             {
                 Directory.CreateDirectory(dirPath);
             }
             // This overwrites any earlier value. Only IOException is caught and logged; other
             // exceptions, such as UnauthorizedAccessException, propagate to the caller.
             File.WriteAllText(outFilePath, strValue);
         }
         catch (IOException ex)
         {
             Debug.LogError("Failed to write file " + outFilePath + ": " + ex.Message);
         }
    }

    /// <summary>
    /// Gets the key.
    /// </summary>
    /// <param name="name">The key name.</param>
    /// <param name="defaultValue">The default value.</param>
    /// <returns>The key value.</returns>
    public static string GetKey(string name, string defaultValue)
    {
        string strippedName = name.Trim().Replace(' ', '_');
        
        if (!IsAlphanumeric(strippedName))
        {
            throw new FormatException("The key name '" + strippedName + "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
        }
        
        string outFilePath = Path.Combine(GetStoragePath(), strippedName);
        // A missing file, a read failure or content that is not Base64 all fall through to
        // defaultValue.
        if (File.Exists(outFilePath))
        {
            try
            {
                string f = File.ReadAllText(outFilePath);
                return StringUtils.Base64Decode(f);
            }
            catch (IOException ex)
            {
                Debug.LogError("Failed to read file " + outFilePath + ": " + ex.Message);
            }
            catch (FormatException ex)
            {
                Debug.LogError("Failed to decode Base64 content from " + outFilePath + ": " + ex.Message);
            }
        }
    
        return defaultValue;
    }
    
    /// <summary>
    /// Determines if a string contains only alphanumeric characters
    /// </summary>
    /// <param name="input">The input string to check</param>
    /// <returns>True if the string only contains alphanumeric parameters</returns>
    public static bool IsAlphanumeric(string input)
    {
        string pattern = @"^[a-zA-Z0-9_-]+$"; // Allows underscores and hyphens
        return Regex.IsMatch(input, pattern);
    }
    
    /// <summary>
    /// Checks whether a particular key exists in the storage system
    /// </summary>
    /// <param name="name">The key name</param>
    /// <returns>True if the key exists</returns>
    public static bool Exists(string name)
    {
        // Uses the same normalization as SetKey and GetKey, so all three resolve a name to the
        // same file.
        string strippedName = name.Trim().Replace(' ', '_');
        
        if (!IsAlphanumeric(strippedName))
        {
            throw new FormatException("The key name '" + name + "' contains non-alphanumeric characters. It must only contain A-Z, a-z, 0-9.");
        }
        
        string outFilePath = Path.Combine(GetStoragePath(), strippedName);
        
        return File.Exists(outFilePath);
    }
}
