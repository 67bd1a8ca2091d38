using System;
using System.Text;
using System.Collections.Generic;

public static class Extensions
{
	/// <summary>
	/// joins an array into a delimited string
	/// </summary>
	public static string ToString<T>( this T[] array, string delimiter )
	{
		// A null array gives null rather than an empty string.
		if( array != null )
		{
			var sb = new StringBuilder();
			// The first element goes in without a delimiter, so the delimiter only ever appears
			// between items. For example, {1,2,3} with "-" gives "1-2-3". An empty array gives "".
			if( array.Length > 0 )
				sb.Append( array[0] );

			for( int i = 1; i < array.Length; i++ )
			{
				sb.Append( delimiter );
				sb.Append( array[i] );
			}
			return sb.ToString();
		}

		return null;
	}


	/// <summary>
	/// joins a List into a delimited string
	/// </summary>
	public static string ToString<T>( this List<T> list, string delimiter )
	{
		// A null list gives null, matching the array overload.
		if( list != null )
		{
			var sb = new StringBuilder();
			if( list.Count > 0 )
				sb.Append( list[0] );

			for( int i = 1; i < list.Count; i++ )
			{
				sb.Append( delimiter );
				sb.Append( list[i] );
			}
			return sb.ToString();
		}

		return null;
	}


	/// <summary>
	/// creates an array from a delimited string
	/// </summary>
	public static T[] ToArray<T>( this string delimString, string delimiter )
	{
		// A null or empty input string gives null rather than an empty array.
		if( !string.IsNullOrEmpty( delimString ) )
		{
			// A null or empty delimiter falls back to a comma. StringSplitOptions.None keeps empty
			// parts, so "1,,2" yields three parts and the middle one goes to ChangeType as "".
			var parts = delimString.Split( new string[] { string.IsNullOrEmpty( delimiter ) ? "," : delimiter }, StringSplitOptions.None );
			T[] array = new T[parts.Length];

			for( int i = 0; i < parts.Length; i++ )
				array[i] = (T)Convert.ChangeType( parts[i], typeof(T) );

			return array;
		}

		return null;
	}


	/// <summary>
	/// Converts element by element into a new array of the same length. The source array is left
	/// unchanged.
	/// </summary>
	public static T[] ConvertArray<F, T>( this F[] fromArray )
	{
		T[] toArray = new T[fromArray.Length];
		for( int i = 0; i < fromArray.Length; i++ )
			toArray[i] = (T)Convert.ChangeType( fromArray[i], typeof(T) );
		return toArray;
	}

	/// <summary>
	/// Works like ConvertArray, but collects the converted elements into a new List.
	/// </summary>
	public static List<T> ConvertList<F, T>( this F[] fromArray )
	{
		var toList = new List<T>();
		for( int i = 0; i < fromArray.Length; i++ )
			toList.Add( (T)Convert.ChangeType( fromArray[i], typeof(T) ) );
		return toList;
	}
}
