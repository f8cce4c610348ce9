/*
 * Each frame while the game is started, unpaused and the sheep is alive, the camera eases toward a
 * target point derived from the sheep's position and state. Awake publishes this instance
 * statically. Start reads the UI and sheep controller statics, so those must already be assigned.
 * Later checks overwrite earlier ones: aerial jumping beats lowerCam, which beats the umbrella and
 * height cases.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    public static CameraMove cameraMoveScript;
    /// <summary>
    /// SmoothDamp reads and updates this each frame, so it must persist between calls.
    /// </summary>
    private Vector3 velocity = Vector3.zero;
    private UI UIS;
    private sheepController SC;
    public GameObject sheep;
    public bool lowerCam;
    Vector3 destination;
    Vector3 sheepPOS;
    float camX;
    float camY;
    float camZ;
    public float smoothTime;

    void Awake()
    {
        cameraMoveScript = this;
    }

    // Use this for initialization
    void Start()
    {
        SC = sheepController.sheepControllerScript;
        UIS = UI.uiScript;
        lowerCam = false;
    }
    // Update is called once per frame

    void Update()
    {

        if (UIS.gameStarted == true && UIS.gamePaused == false && SC.sheepDead == false)
        {

            sheepPOS = sheep.transform.position;
            camX = 0f;
            camY = 3.25f;
            camZ = sheepPOS.z + 0.5f;
            smoothTime = 0.425f;

            if (UIS.UmbrellaPickUpIsActive == true)
            {
                camY = sheepPOS.y + 2f;
                smoothTime = 0.5f;
            }
            else if (SC.loweringUmbrella == true)
            {
                camY = sheepPOS.y + 2f;
                camZ = sheepPOS.z + -1.5f;
                smoothTime = 0.3f;
            }
            else if (sheepPOS.y > 2.5f)
            {
                // Adds the sheep's height to the base 3.25, e.g. sheep at y 4 gives camY 7.25.
                camY = camY + sheepPOS.y;
            }

            if (lowerCam == true)
            {
                // Lane 1 shifts the camera half a unit right of the sheep, lane 3 half a unit
                // left.
                if (SC.currentLane == 1)
                {
                    camX = sheepPOS.x + 0.5f;
                }
                else if (SC.currentLane == 3)
                {
                    camX = sheepPOS.x - 0.5f;
                }
                else
                {
                    camX = sheepPOS.x;
                }
                smoothTime = 0.3f;
                camY = sheepPOS.y + 1.35f;
                camZ = sheepPOS.z + 1f;
            }

            if (SC.isAerialJumping == true)
            {
                camY = sheepPOS.y + 2f;
                camZ = sheepPOS.z + -1.5f;
                smoothTime = 0.1f;
            }


            destination = new Vector3(camX, camY, camZ);

            // Faster default speed tightens following, e.g. speedDefault 5 turns 0.425 into 0.275.
            smoothTime = smoothTime - (SC.speedDefault * 0.03f);

            transform.position = Vector3.SmoothDamp(transform.position, destination, ref velocity, smoothTime);
        }
    }
}
