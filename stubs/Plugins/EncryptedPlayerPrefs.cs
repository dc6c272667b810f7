// Stand-in for the EncryptedPlayerPrefs plug-in: saves bool, int and string values in PlayerPrefs
// with the key and the value encrypted (AES with a fixed app key, Base64 text), reads them back
// with a default for a missing or unreadable entry, and asks the game's
// PlayerPrefsSaveRequestManager to save PlayerPrefs after each write.
using System;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;

public static class EncryptedPlayerPrefs
{
    // Fixed app key and IV: the same key must always encrypt to the same text to be found again.
    private static readonly byte[] Key = Encoding.UTF8.GetBytes("naichilab.Musuko.PrefsKey.256bit");
    private static readonly byte[] IV = Encoding.UTF8.GetBytes("naichilab.PrefIV");

    private static naichilab.PlayerPrefsSaveRequestManager saveRequestManager;

    public static void SaveBool(string key, bool value)
    {
        SaveString(key, value ? "1" : "0");
    }

    public static bool LoadBool(string key, bool defaultValue)
    {
        string value = LoadString(key, null);
        if (value == null)
        {
            return defaultValue;
        }
        return value == "1";
    }

    public static void SaveInt(string key, int value)
    {
        SaveString(key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
    }

    public static int LoadInt(string key, int defaultValue)
    {
        string value = LoadString(key, null);
        int result;
        if (value == null || !int.TryParse(value, System.Globalization.NumberStyles.Integer, System.Globalization.CultureInfo.InvariantCulture, out result))
        {
            return defaultValue;
        }
        return result;
    }

    public static void SaveString(string key, string value)
    {
        string encryptedValue = Encrypt(value ?? string.Empty);
        PlayerPrefs.SetString(Encrypt(key), encryptedValue);
        RequestSave(key, value);
    }

    public static string LoadString(string key, string defaultValue)
    {
        string encryptedKey = Encrypt(key);
        if (!PlayerPrefs.HasKey(encryptedKey))
        {
            return defaultValue;
        }

        string value = Decrypt(PlayerPrefs.GetString(encryptedKey, string.Empty));
        return value ?? defaultValue;
    }

    /// <summary>
    /// Tells the game's save request manager that PlayerPrefs changed; it saves on its own schedule.
    /// Without one in the loaded scenes the value stays in memory until PlayerPrefs.Save.
    /// </summary>
    private static void RequestSave(string key, string value)
    {
        if (saveRequestManager == null)
        {
            saveRequestManager = (naichilab.PlayerPrefsSaveRequestManager)UnityEngine.Object.FindObjectOfType(typeof(naichilab.PlayerPrefsSaveRequestManager));
        }

        if (saveRequestManager == null)
        {
            return;
        }

        saveRequestManager.AddQueue(key, value);
        saveRequestManager.SaveRequested = true;
    }

    private static string Encrypt(string plainText)
    {
        using (Aes aes = Aes.Create())
        {
            aes.Key = Key;
            aes.IV = IV;
            using (ICryptoTransform encryptor = aes.CreateEncryptor())
            {
                byte[] plain = Encoding.UTF8.GetBytes(plainText);
                byte[] cipher = encryptor.TransformFinalBlock(plain, 0, plain.Length);
                return Convert.ToBase64String(cipher);
            }
        }
    }

    /// <summary>
    /// Returns null for text that was not written by Encrypt.
    /// </summary>
    private static string Decrypt(string cipherText)
    {
        try
        {
            using (Aes aes = Aes.Create())
            {
                aes.Key = Key;
                aes.IV = IV;
                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    byte[] cipher = Convert.FromBase64String(cipherText);
                    byte[] plain = decryptor.TransformFinalBlock(cipher, 0, cipher.Length);
                    return Encoding.UTF8.GetString(plain);
                }
            }
        }
        catch (FormatException)
        {
            return null;
        }
        catch (CryptographicException)
        {
            return null;
        }
    }
}
