using UnityEngine;

public class MobileBuildSettings : MonoBehaviour
{
    // Use this for initialization
    void Start( )
    {
#if UNITY_ANDROID
        iPhoneKeyboard.autorotateToPortrait = false;
        iPhoneKeyboard.autorotateToPortraitUpsideDown = false;
        iPhoneKeyboard.autorotateToLandscapeLeft = false;
        iPhoneKeyboard.autorotateToLandscapeRight = false;
#endif
    }

    // Update is called once per frame
    void Update( )
    {

    }
}
