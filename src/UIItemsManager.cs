using UnityEngine;

/// <summary>
/// Lifecycle hooks only; none of them changes the object.
/// </summary>
public class UIItemsManager : MonoBehaviour {

	// Use this for initialization
	void Awake () {
	}
	
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update () {
	}

}
