/*
 * Fills a scroll list with ten entries labelled "Ball 1" to "Ball 10". Each entry is created from
 * listItemPrefab and carries its number, 1 to 10, as the item's Data.
 */
using UnityEngine;

public class ListController : MonoBehaviour {

	public UIScrollList list;	
	public GameObject listItemPrefab;
	
	// Use this for initialization
	void Start () 
	{
		AddBalls();
	}

	private void AddBalls()
	{
		AddBalls(listItemPrefab, "Ball 1", 1);
		AddBalls(listItemPrefab, "Ball 2", 2);
		AddBalls(listItemPrefab, "Ball 3", 3);
		AddBalls(listItemPrefab, "Ball 4", 4);
		AddBalls(listItemPrefab, "Ball 5", 5);
		AddBalls(listItemPrefab, "Ball 6", 6);
		AddBalls(listItemPrefab, "Ball 7", 7);
		AddBalls(listItemPrefab, "Ball 8", 8);
		AddBalls(listItemPrefab, "Ball 9", 9);
		AddBalls(listItemPrefab, "Ball 10", 10);		
	}
	
	private void AddBalls(GameObject alleyListItem, string ballText, int ballData) {
		// The created item is cast to UIListItem so the integer can be stored in its Data.
		UIListItem listItem = (UIListItem)list.CreateItem(alleyListItem, ballText);
		listItem.Data = ballData;
	}	
}
