/*
 * Hands unpausing to the shared UI instance's unPauseGame.
 */
using UnityEngine;

public class uiUnpauseAnim : MonoBehaviour {

    void uiUnPauseGame(){
        UI.uiScript.unPauseGame();
    }

}
