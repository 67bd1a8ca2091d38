/*
 * Holds test actions run by hand: a text pop animation on the referenced sprite text, saving a
 * random score, clearing all stored prefs, and a coroutine test that logs and then broadcasts the
 * end-game event.
 */
using System.Collections;
using UnityEngine;

public class LabController : MonoBehaviour
{
    public TextAnimator.PopAnimation        popAnim;
    public TextAnimator.PopTransition       popTranIn, popTranOut;

    public GameObject spriteTextRef;

    /// <summary>
    /// Lazily yields each successive power, e.g. Power(2, 3) yields 2, 4, 8; the int product wraps
    /// silently if it overflows.
    /// </summary>
    private IEnumerable Power(int number, int exponent)
    {
        int counter = 0;
        int result = 1;

        while (counter++ < exponent)
        {
            result *= number;
            yield return result;
        }
    }

    private IEnumerator HandleEndOfGame( )
    {
        Debug.Log ("ShowDialog 1");
        Debug.LogWarning ("yielding HandleEndOfGame");
        yield return 1;
        Debug.Log ("ShowDialog 2");
        Debug.LogWarning ("yielding HandleEndOfGame");
        yield return 2;
    }
    
    void Test( )
    {
        Debug.LogWarning( "Test Clicked" );
        // StartCoroutine runs HandleEndOfGame up to its first yield before returning, so
        // "ShowDialog 1" logs before the error line below and the rest resumes on a later frame.
        StartCoroutine( HandleEndOfGame( ) );
        Debug.LogError( "IN MIDDLE OF Handle" );
        Messenger.Broadcast( GameEvents.Game_EndGame );
    }
    
	// Use this for initialization
	void Start () 
    {
	}
	
	// Update is called once per frame
	void Update () 
    {		
	}

    void DeleteAllPlayerPrefs( )
    {
        Debug.Log( "Deleting all PlayerPrefs" );
        PlayerPrefs.DeleteAll( );
    }

    void ShowPop( )
    {
        var animator = new TextAnimator( spriteTextRef );
        
        animator.Set( "Strike!", popTranIn,  popAnim, popTranOut );
        animator.Play( );
    }

    void SaveScore( )
    {
        int randScore = Common.Rand.Next( 10, 300 );
        Log.Format( "Saving score : {0}", randScore );
        PrefsManager.SaveScore( randScore );
    }
}
