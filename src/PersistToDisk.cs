/*
 * Stores and loads strings under prefixed keys through an IPrefsHandler, which the static
 * constructor picks by platform before any method runs.
 */
using UnityEngine;

public class PersistToDisk : MonoBehaviour
{
    private const string StoragePrefix = "lbpref_";
    private static IPrefsHandler _prefs;

    static PersistToDisk( )
    {
        if( BuildSettings.Platform == Platform.iOS )
            _prefs = new DefaultPrefsHandler( );
        else
            _prefs = new DefaultPrefsHandler( );
    }

    public static void Delete(string fileID)
    {
        _prefs.DeleteKey(GetKey(fileID));
    }

    public static void Save( string toSave, string fileID )
    {
        _prefs.SetString(GetKey(fileID), toSave);
    }

    /// <summary>
    /// Returns null for a missing key, so callers can tell it apart from a stored empty string.
    /// </summary>
    public static string LoadByFileID( string fileID )
    {
        string key = GetKey(fileID);

        if( _prefs.HasKey(key) )
        {
            return _prefs.GetString(key);
        }

        return null;
    }

    /// <summary>
    /// fileID "score" becomes the key "lbpref_score".
    /// </summary>
    private static string GetKey( string fileID )
    {
        return string.Format( "{0}{1}", StoragePrefix, fileID );
    }
}
