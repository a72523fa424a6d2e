/*
 * Turns mouse or touch input into game actions and camera motion. On desktop the mouse sets a
 * rotation angle that turns the camera and is returned by GetPhoneAngle; on Android and iPhone the
 * accelerometer supplies that angle instead. A press first goes to any ClickableObject under it.
 * Otherwise it makes the registered sphere jump or, before a sphere is registered, asks the ice
 * cube generator to spawn the cube. FixedUpdate either holds the camera at its start pose or eases
 * it toward the ice cube.
 */
using UnityEngine;

[RequireComponent(typeof(Camera))]
public class InputController : MonoBehaviour
{
    /// <summary>
    /// Raw mouse X is divided by 25 and the scroll value by 0.5, so scrolling turns the view at
    /// twice its raw rate.
    /// </summary>
    private const float MouseSensitivityDivider = 25f;
    private const float ScrollSensitivityDivider = 0.5f;
    private const float CameraOrthographicSize = 27f;
    private const float CameraZoomSpeed = 0.005f;
    /// <summary>
    /// Fraction of the remaining gap to the ice cube that the camera covers each fixed step.
    /// </summary>
    private const float CameraMoveSpeed = 0.035f;
    private const float RayLength = 1000.0f;

    private Vector2 downPos;
    private Vector3 origPos;
    private float origSize;

    private SphereController sphereController;

    private RootSceneScript rootScript;

    /// <summary>
    /// Radians, kept in [-π, π); the starting value π maps to a camera roll of 360°, the same as no
    /// roll.
    /// </summary>
    private float mouseAngle = Mathf.PI;

    private void Start()
    {
        GameObject root = GameObject.Find("rootScene");
        rootScript = (RootSceneScript)root.GetComponent<RootSceneScript>();

        origPos = Camera.main.transform.position;
        origSize = Camera.main.orthographicSize;
        Time.timeScale = 1;
    }

    /// <summary>
    /// Until this is called, presses spawn the ice cube and the camera stays at its start pose.
    /// </summary>
    public void RegisterCube(SphereController sc)
    {
        sphereController = sc;
    }

    private void Update()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor ||
            Application.platform == RuntimePlatform.WindowsPlayer ||
            Application.platform == RuntimePlatform.OSXEditor ||
            Application.platform == RuntimePlatform.OSXPlayer)
        {

            // Without a sphere, the scroll wheel turns the view and the cursor stays visible; once
            // play starts, horizontal mouse motion turns it and the cursor is hidden.
            if (sphereController == null)
            {
                Screen.showCursor = true;
                mouseAngle -= Input.GetAxis("Mouse ScrollWheel") / ScrollSensitivityDivider;
            }
            else
            {
                Screen.showCursor = false;
                mouseAngle += Input.GetAxis("Mouse X") / MouseSensitivityDivider;
            }

            // Wraps by one full turn: 3.2 becomes 3.2 − 6.283 = −3.083.
            if (mouseAngle >= Mathf.PI)
            {
                mouseAngle -= Mathf.PI * 2.0f;
            }
            if (mouseAngle < -Mathf.PI)
            {
                mouseAngle += Mathf.PI * 2.0f;
            }

            Camera.main.transform.rotation = Quaternion.Euler(0.0f, 0.0f, mouseAngle * 180.0f / Mathf.PI + 180.0f);

            if (Input.GetMouseButtonDown(0))
            {
                ScreenDimController dimController = (ScreenDimController)Camera.main.GetComponent<ScreenDimController>();
                dimController.Touch();

                downPos = Input.mousePosition;
                // A hit on a ClickableObject consumes the press, so menu buttons never also
                // trigger a jump or a spawn.
                bool handled = Click(downPos);

                if (!handled && !PauseGameController.IsGamePaused())
                {
                    if (sphereController != null)
                    {
                        sphereController.Jump();
                    }
                    else
                    {
                        GameObject iceCubeGeneratorObj = GameObject.Find("iceCubeGenerator");
                        if (iceCubeGeneratorObj != null)
                        {
                            IceCubeGenerator iceCubeGenerator = iceCubeGeneratorObj.GetComponent<IceCubeGenerator>();
                            iceCubeGenerator.GenerateIceCube(Camera.main.ScreenToWorldPoint(downPos));
                            Tracker.LogEvent("Level start", "name", rootScript.GetLevelName());

                            ScreenDimController dimController2 = (ScreenDimController)Camera.main.GetComponent<ScreenDimController>();
                            dimController2.Dim(false);
                        }
                    }
                }
            }
        }
        else
        {
            // Every touch in any phase calls Touch on the dim controller, but only touches that
            // have just begun act as presses.
            foreach (Touch touch in Input.touches)
            {
                ScreenDimController dimController = (ScreenDimController)Camera.main.GetComponent<ScreenDimController>();
                dimController.Touch();


                if (touch.phase == TouchPhase.Began)
                {
                    downPos = touch.position;
                    bool handled = Click(downPos);
                    if (!handled && !PauseGameController.IsGamePaused())
                    {
                        if (sphereController != null)
                        {
                            sphereController.Jump();
                        }
                        else
                        {
                            GameObject iceCubeGeneratorObj = GameObject.Find("iceCubeGenerator");
                            if (iceCubeGeneratorObj != null)
                            {
                                IceCubeGenerator iceCubeGenerator = iceCubeGeneratorObj.GetComponent<IceCubeGenerator>();
                                iceCubeGenerator.GenerateIceCube(Camera.main.ScreenToWorldPoint(downPos));
                                Tracker.LogEvent("Level start", "name", rootScript.GetLevelName());

                                ScreenDimController dimController2 = (ScreenDimController)Camera.main.GetComponent<ScreenDimController>();
                                dimController2.Dim(false);
                            }
                        }
                    }
                }
            }
        }

        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.WindowsEditor)
        {
            // Escape quits only from the main menu, and only while the root scene is not fading.
            if (Input.GetKeyDown(KeyCode.Escape) && !rootScript.IsFading())
            {
                string levelName = rootScript.GetLevelName();
                if (levelName == "mainMenu")
                {
                    Application.Quit();
                }
            }
        }
    }

    private void FixedUpdate()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor ||
           Application.platform == RuntimePlatform.WindowsPlayer ||
           Application.platform == RuntimePlatform.OSXEditor ||
           Application.platform == RuntimePlatform.OSXPlayer)
        {
            if (sphereController == null)
            {
                // Before play the camera is pinned to its start position; size, angle and cursor
                // lock are reset only when the size has changed.
                Camera.main.transform.position = origPos;
                if (Camera.main.orthographicSize != origSize)
                {
                    Camera.main.orthographicSize = origSize;
                    mouseAngle = Mathf.PI;
                    Screen.lockCursor = false;
                }
            }
            else
            {
                Screen.lockCursor = true;
                GameObject iceCube = GameObject.Find("iceCube");
                // Eases toward the ice cube's x and y while keeping the camera's z. Each step
                // covers 3.5% of the gap, so a 10-unit gap shrinks to 9.65. An object named
                // iceCube must exist whenever a sphere is registered.
                Camera.main.transform.position = (Camera.main.transform.position * (1.0f - CameraMoveSpeed)) + (new Vector3(iceCube.transform.position.x, iceCube.transform.position.y, Camera.main.transform.position.z) * CameraMoveSpeed);
            }
        }
    }

    private bool Click(Vector2 position)
    {
        var ray = Camera.main.ScreenPointToRay(position);
        RaycastHit hit;
        var handled = false;
        // Rays reach 1000 units, and only the first collider hit is checked for a ClickableObject.
        if (Physics.Raycast(ray, out hit, RayLength))
        {
            var hitGameObject = hit.collider.gameObject;
            if (hitGameObject != null)
            {
                var clickable = hitGameObject.GetComponent<ClickableObject>();
                if (clickable != null)
                {
                    clickable.Select();
                    handled = true;
                }
            }
        }

        return handled;
    }

    public float GetPhoneAngle()
    {
        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.IPhonePlayer)
        {
            // Atan2 of the accelerometer tilt gives radians in (-π, π], the same scale as
            // mouseAngle on desktop.
            return Mathf.Atan2(-Input.acceleration.x, Input.acceleration.y);
        }
        else
        {
            return mouseAngle;
        }
    }
}
