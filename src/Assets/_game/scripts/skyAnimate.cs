/*
 * Scrolls the foreground cloud texture vertically every unpaused frame so the sky drifts.
 */
using UnityEngine;

public class skyAnimate : MonoBehaviour {

    UI UIS;

    public Camera sheepCam;

    public Material clouds_fg_mat;
    Vector2 skyOffsetFG = new Vector2();
    Vector2 currentSkyOffsetFG = new Vector2();
    float skyAnimSpeedFG = 0.03f;


	void Start () {
		
        UIS = UI.uiScript;

	}

	void Update () {
		
        if(UIS.gamePaused){ return; }

        // animte the sky as we run
        currentSkyOffsetFG =  clouds_fg_mat.GetTextureOffset("_MainTex");
        skyOffsetFG.x = currentSkyOffsetFG.x;
        // Subtracting speed times deltaTime moves the texture 0.03 UV per second whatever the
        // frame rate, and x stays unchanged.
        skyOffsetFG.y = currentSkyOffsetFG.y - skyAnimSpeedFG * Time.deltaTime;
        clouds_fg_mat.SetTextureOffset("_MainTex", skyOffsetFG);

	}
}
