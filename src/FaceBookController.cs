/*
 * Starts the Facebook SDK on Awake unless it is already initialized.
 */
using Facebook.Unity;
using UnityEngine;

public class FaceBookController : MonoBehaviour
{
    void Awake()
    {
        if (!FB.IsInitialized)
            FB.Init();
    }
}
