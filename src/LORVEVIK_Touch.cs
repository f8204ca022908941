/*
 * Routes the first touch on mobile, or the left mouse button in Windows players and Windows or
 * macOS editors, to scene objects carrying a LORVEVIK_TouchMono component. On press,
 * LORVEVIK_TouchUpdate raycasts from the main camera. If the hit object's mode mask shares a bit
 * with the global game state, it calls that object's onTouchDown and keeps the object as the
 * pressed target. Later move, stationary and release events go only to that target, whatever lies
 * under the pointer by then. Release drops the target.
 */
using UnityEngine;

public delegate void DelegateFunction();

public class LORVEVIK_TouchMono : MonoBehaviour
{
    /// <summary>
    /// Bit mask set by RegisterState: 1 for run, 2 for pause, 3 for both, and 0 for none. 0 is also
    /// the default, so the component gets no touches until RegisterState is called with another
    /// mode.
    /// </summary>
    private int ggstate;
    /// <summary>
    /// Set through RegisterKey. KEY_U makes release raycast again, and KEY_M does the same for move
    /// and stationary, so HitID names the object under the pointer during that callback.
    /// </summary>
    private bool KEY_D = false, KEY_M = false, KEY_U = false;

    public bool IsHitDown
    {
        get
        {
            return KEY_D;
        }
    }

    public bool IsHitMove
    {
        get
        {
            return KEY_M;
        }
    }

    public bool IsHitUp
    {
        get
        {
            return KEY_U;
        }
    }

    public int getState
    {
        get
        {
            return ggstate;
        }
    }

    public void RegisterKey(LORVEVIK_TouchState m)
    {
        if (m == LORVEVIK_TouchState.KeyDown)
        {
            KEY_D = true;
        }
        else if (m == LORVEVIK_TouchState.KeyMove)
        {
            KEY_M = true;
        }
        else if (m == LORVEVIK_TouchState.KeyUp)
        {
            KEY_U = true;
        }
    }
    public void UnRegisterKey(LORVEVIK_TouchState m)
    {
        if (m == LORVEVIK_TouchState.KeyDown)
        {
            KEY_D = false;
        }
        else if (m == LORVEVIK_TouchState.KeyMove)
        {
            KEY_M = false;
        }
        else if (m == LORVEVIK_TouchState.KeyUp)
        {
            KEY_U = false;
        }
    }

    public void RegisterState(LORVEVIK_TouchMode state)
    {
        if (state == LORVEVIK_TouchMode.GameRun)
        {
            ggstate = 1;
        }
        else if (state == LORVEVIK_TouchMode.GamePause)
        {
            ggstate = 2;
        }
        else if (state == LORVEVIK_TouchMode.GameAll)
        {
            ggstate = 3;
        }
        else if (state == LORVEVIK_TouchMode.GameNone)
        {
            ggstate = 0;
        }
    }

    /// <summary>
    /// Called only from the touch path, for each frame touch 0 is held still; the mouse path never
    /// raises it.
    /// </summary>
    public virtual void onTouchStationary()
    {

    }
    public virtual void onTouchDown()
    {

    }
    public virtual void onTouchMove()
    {

    }
    public virtual void onTouchUp()
    {

    }
}



public enum LORVEVIK_TouchMode
{
    GameNone,
    GameRun,
    GamePause,
    GameAll,
}

public enum LORVEVIK_TouchState
{
    KeyDown,
    KeyMove,
    KeyUp
}

public enum LORVEVIK_GameState
{
    GameNothing,
    GameRunning,
    GamePauseing,
    GameAllthing
}


public class LORVEVIK_TouchUpdate : MonoBehaviour
{
    /// <summary>
    /// Instance ID of the object under the pointer, meaningful only inside a move, stationary or
    /// release callback whose target registered the matching key; it is -1 at all other times.
    /// </summary>
    static int ccInstanceID = -1;
    /// <summary>
    /// Global game-state bits that RayControlDown ANDs with each object's mask.
    /// </summary>
    private static int ggstate = 1;


    public static int HitID
    {
        get
        {
            return ccInstanceID;
        }
    }
    RaycastHit hit;
    GameObject pressedObject;
    LORVEVIK_TouchMono sptr;
    static Vector3 clickpoint;
    public static Vector3 keyPoint
    {
        get
        {
            return clickpoint;
        }
    }

    /// <summary>
    /// Host created by InitStance; the null check keeps it to one while it exists.
    /// </summary>
    private static GameObject myself;
    // Use this for initialization
    void Start()
    {
        pressedObject = null;
        sptr = null;
        // Overrides any setGameState call made before this component started.
        setGameState(LORVEVIK_GameState.GameRunning);
    }

    // Update is called once per frame
    void Update()
    {
        HandleKeyOrTouch();
    }

    void HandleKeyOrTouch()
    {
        // The platform is matched by its enum name; a platform not listed here dispatches nothing.
        if ((Application.platform.ToString().Equals("IPhonePlayer")) || (Application.platform.ToString().Equals("Android")))
        {
            if (Input.touchCount > 0)
            {
                // Only touch 0 is read. Canceled is handled like Ended, so an interrupted touch
                // still releases its target.
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    RayControlDown(Input.GetTouch(0).position);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Moved)
                {
                    RayControlMove(Input.GetTouch(0).position);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Stationary)
                {
                    RayControlStationary(Input.GetTouch(0).position);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Ended)
                {
                    RayControlUp(Input.GetTouch(0).position);
                }
                else if (Input.GetTouch(0).phase == TouchPhase.Canceled)
                {
                    RayControlUp(Input.GetTouch(0).position);
                }
            }
        }
        else if ((Application.platform.ToString().Equals("WindowsPlayer")) || (Application.platform.ToString().Equals("WindowsEditor")) || (Application.platform.ToString().Equals("OSXEditor")))
        {
            // These checks are exclusive. The press frame dispatches only down, each later held
            // frame dispatches move even without motion, and the release frame dispatches up.
            if (Input.GetMouseButtonDown(0))
            {
                RayControlDown(Input.mousePosition);
            }
            else if (Input.GetMouseButton(0))
            {
                RayControlMove(Input.mousePosition);
            }
            else if (Input.GetMouseButtonUp(0))
            {
                RayControlUp(Input.mousePosition);
            }
        }
    }
    void RayControlDown(Vector3 vec)
    {
        Ray ray = Camera.main.ScreenPointToRay(vec);
        // Max distance is 900. On a miss, hit has a null transform and the press is ignored.
        Physics.Raycast(ray, out hit, 900);
        if (hit.transform != null)
        {
            GameObject ef = hit.transform.gameObject;
            clickpoint = Camera.main.ScreenToWorldPoint(vec);
            LORVEVIK_TouchMono lorvevik = (LORVEVIK_TouchMono)ef.GetComponent(typeof(LORVEVIK_TouchMono));
			// Example: an object registered with GamePause has mask 2. Under the running state
			// (1), 2 & 1 = 0, so it is skipped. Under GameAllthing (3), 2 & 3 = 2, so it gets
			// onTouchDown.
			if (lorvevik && ( (lorvevik.getState & ggstate) > 0) )
            {
                lorvevik.onTouchDown();
                pressedObject = ef;
                sptr = lorvevik;
            }
        }
    }
    void RayControlUp(Vector3 vec)
    {
        if (sptr)
        {
            if (sptr.IsHitUp)
            {
                Ray ray = Camera.main.ScreenPointToRay(vec);
                Physics.Raycast(ray, out hit, 900);
                if (hit.transform != null)
                {
                    ccInstanceID = hit.transform.gameObject.GetInstanceID();
                }
            }
            clickpoint = Camera.main.ScreenToWorldPoint(vec);
            sptr.onTouchUp();
            // Resetting right after the callback keeps handlers from reading an ID left over from
            // an earlier event.
            ccInstanceID = -1;

        }
        sptr = null;
        pressedObject = null;
    }

    void RayControlMove(Vector3 vec)
    {
        if (sptr)
        {
            if (sptr.IsHitMove)
            {
                Ray ray = Camera.main.ScreenPointToRay(vec);
                Physics.Raycast(ray, out hit, 900);
                if (hit.transform != null)
                {
                    ccInstanceID = hit.transform.gameObject.GetInstanceID();
                }
            }
            clickpoint = Camera.main.ScreenToWorldPoint(vec);
            sptr.onTouchMove();
            ccInstanceID = -1;
        }
    }

    void RayControlStationary(Vector3 vec)
    {
        if (sptr)
        {
            if (sptr.IsHitMove)
            {
                Ray ray = Camera.main.ScreenPointToRay(vec);
                Physics.Raycast(ray, out hit, 900);
                if (hit.transform != null)
                {
                    ccInstanceID = hit.transform.gameObject.GetInstanceID();
                }
            }
            clickpoint = Camera.main.ScreenToWorldPoint(vec);
            sptr.onTouchStationary();
            ccInstanceID = -1;
        }
    }

    /// <summary>
    /// Uses the same bit values as LORVEVIK_TouchMono.RegisterState so the masks in RayControlDown
    /// line up.
    /// </summary>
    public static void setGameState(LORVEVIK_GameState g)
    {
        if (g == LORVEVIK_GameState.GameRunning)
        {
            ggstate = 1;
        }
        else if (g == LORVEVIK_GameState.GamePauseing)
        {
            ggstate = 2;
        }
        else if (g == LORVEVIK_GameState.GameNothing)
        {
            ggstate = 0;
        }
        else if (g == LORVEVIK_GameState.GameAllthing)
        {
            ggstate = 3;
        }
    }

    public static void InitStance()
    {
        if (myself == null)
        {
            myself = new GameObject("keyUpdate");
            myself.AddComponent("LORVEVIK_TouchUpdate");
        }
    }
}
