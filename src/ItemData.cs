/*
 * Holds an item's index and name as a plain settable data pair.
 */
using System;
using System.Runtime.Serialization.Formatters; 
using System.Runtime.Serialization.Formatters.Binary;

public class ItemData
{
	public ItemData ()
	{
	}
	
	public int Index { get; set; }
	public string Name { get; set; }
}
