/*
 * Implements IPrefsHandler by passing each call straight to Unity's PlayerPrefs store, adding only
 * an integer read with a default.
 */
using UnityEngine;

public class DefaultPrefsHandler : IPrefsHandler
{
	public bool HasKey( string key )
	{
        return PlayerPrefs.HasKey(key);
	}
	
	public void DeleteKey( string key )
	{
        PlayerPrefs.DeleteKey(key);
	}

	public void SetString( string key, string val )
	{
        PlayerPrefs.SetString(key,val);
	}
	
	public string GetString( string key )
	{
        return PlayerPrefs.GetString(key);
	}
	
	public void SetInt( string key, int val )
	{
        PlayerPrefs.SetInt(key,val);
	}
	
	public int GetInt( string key )
	{
        return PlayerPrefs.GetInt(key);
	}
	
	/// <summary>
	/// Checks HasKey first, so a stored 0 comes back as 0 and a missing key yields defVal;
	/// GetInt(key) alone returns 0 in both cases.
	/// </summary>
	public int GetInt( string key, int defVal )
	{
        if( HasKey(key) )
            return PlayerPrefs.GetInt(key);

        return defVal;
	}
	
	public void SetFloat( string key, float val )
	{
		UnityEngine.PlayerPrefs.SetFloat(key,val);
	}
	
	public float GetFloat( string key )
	{
		return UnityEngine.PlayerPrefs.GetFloat(key);
	}
}
