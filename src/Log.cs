/*
 * Wraps Unity's Debug logging at three levels, with Format variants that build the message through
 * string.Format first, so a format string whose placeholders exceed args throws FormatException
 * before anything is logged.
 */
using UnityEngine;

public static class Log
{
	#region NON-PRODUCTION ! NEVER USE WITH SB.LOG.PRODUCTION

	public static void Format( string format, params object[] args )
	{
		Debug.Log( string.Format( format, args ) );
	}

	public static void FormatWarning( string format, params object[] args )
	{
		Debug.LogWarning( string.Format( format, args ) );
	}

	public static void FormatError( string format, params object[] args )
	{
		Debug.LogError( string.Format( format, args ) );
	}

	#endregion


	public static void Message( string message )
	{
		Debug.Log( message );
	}

	public static void Warning( string message )
	{
		Debug.LogWarning( message );
	}

	public static void Error( string message )
	{
		Debug.LogError( message );
	}
}
