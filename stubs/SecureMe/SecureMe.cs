// Stand-in for SecureMe: values kept XOR-masked in memory; SecurePrefs stores masked through PlayerPrefs.
using System;
using System.Text;
using UnityEngine;

static class Mask
{
	static readonly System.Random keys = new System.Random();
	public static int NewKey() { lock (keys) return keys.Next(1, int.MaxValue); }
	public static string Apply(string s, int key)
	{
		var sb = new StringBuilder(s.Length);
		foreach (char c in s) sb.Append((char)(c ^ (key & 0x7FF)));
		return sb.ToString();
	}
}

public struct SecureInt
{
	int key, masked;
	public SecureInt(int value) { key = Mask.NewKey(); masked = value ^ key; }
	public static implicit operator SecureInt(int value) { return new SecureInt(value); }
	public static explicit operator int(SecureInt s) { return s.masked ^ s.key; }
	public static SecureInt operator ++(SecureInt s) { return new SecureInt((int)s + 1); }
}

public struct SecureFloat
{
	int key, masked;
	public SecureFloat(float value) { key = Mask.NewKey(); masked = BitConverter.SingleToInt32Bits(value) ^ key; }
	public static implicit operator SecureFloat(float value) { return new SecureFloat(value); }
	public static explicit operator float(SecureFloat s) { return BitConverter.Int32BitsToSingle(s.masked ^ s.key); }
	public static SecureFloat operator +(SecureFloat s, float d) { return new SecureFloat((float)s + d); }
}

public struct SecureString
{
	int key;
	string masked;
	public SecureString(string value) { key = Mask.NewKey(); masked = Mask.Apply(value ?? "", key); }
	public static implicit operator SecureString(string value) { return new SecureString(value); }
	public static explicit operator string(SecureString s) { return Mask.Apply(s.masked ?? "", s.key); }
	public static SecureString operator +(SecureString s, string d) { return new SecureString((string)s + d); }
}

public static class SecurePrefs
{
	const int prefsKey = 0x5A3;
	static string Encode(string s) { return Convert.ToBase64String(Encoding.UTF8.GetBytes(Mask.Apply(s, prefsKey))); }
	static string Decode(string s) { return Mask.Apply(Encoding.UTF8.GetString(Convert.FromBase64String(s)), prefsKey); }

	public static string GetString(string key)
	{
		string stored = PlayerPrefs.GetString(Encode(key));
		return stored == "" ? "" : Decode(stored);
	}
	public static void SetString(string key, string value) { PlayerPrefs.SetString(Encode(key), Encode(value)); }
}
