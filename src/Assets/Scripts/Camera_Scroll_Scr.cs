/*
 * Moves an orthographic camera smoothly toward a target point, PositionFollow, which drags shift
 * and two-finger pinches zoom. The target stays inside a square on the x–z plane whose edges lie
 * at ±7, shrunk by the current half-view size. CamEnable must run first: it loads speed and
 * inertia from PlayerPrefs, caches the Camera and computes the bounds. Update eases the position
 * every frame. Drag, called from elsewhere, works only while no pinch is active, and LookAtObject
 * re-aims the target at a transform.
 */
using UnityEngine;

public class Camera_Scroll_Scr : MonoBehaviour {

    public Vector3 PositionFollow;
    public float Inertia, OrthoZoomSpeed, Speed, Speedmax;

    private float leftBound;
    private float rightBound;
    private float upBound;
    private float downBound;
    /// <summary>
    /// Half-width and half-height of the visible area in world units, rebuilt by Refresh_MinMaxes
    /// whenever the zoom changes.
    /// </summary>
    private float BorderX;
    private float BorderY;
    public float Xmax;
    public float Xmin;
    public float Ymax;
    public float Ymin;
    private bool Drags;
    private Camera Cam;

    public void CamEnable() // Открывающая камеру функция
    {
        if (PlayerPrefs.HasKey("opt_cam_speed")) 
        { Speed = PlayerPrefs.GetFloat("opt_cam_speed"); }
        else { Speed = 0.7f; }
        if (PlayerPrefs.HasKey("opt_cam_inert"))
        { Inertia = PlayerPrefs.GetFloat("opt_cam_inert"); }
        else { Inertia = 10f; }

        // The saved speed becomes the ceiling, so pinching can only lower Speed, to no less than
        // 0.4.
        Speedmax = Speed;
        Cam = GetComponent<Camera>();
        Refresh_MinMaxes();
    }

    public void Refresh_MinMaxes() //Обновляет границы камеры
    {
        // orthographicSize is half the view height, so scaling it by the aspect ratio gives the
        // half-width; for example, size 3 at 1920x1080 gives 3/1080*1920 ≈ 5.33.
        BorderX = Cam.orthographicSize / Screen.height * Screen.width;
        BorderY = Cam.orthographicSize;

        leftBound = -BorderX;
        rightBound = BorderX;
        upBound = BorderY;
        downBound = -BorderY;

        // Keeps each view edge at ±7. With a half-width of 5.33, x is held between -1.67 and 1.67.
        // The Y limits are applied to z.
        Xmax = 7f - rightBound;
        Xmin = -7f + rightBound;
        Ymax = 7f - upBound;
        Ymin = -7f + upBound;
    }

    void Update()
    {
        if (Input.touchCount == 2)
        {
            Touch touchZero = Input.GetTouch(0);
            Touch touchOne = Input.GetTouch(1);

            Vector2 touchZeroPrevPos = touchZero.position - touchZero.deltaPosition;
            Vector2 touchOnePrevPos = touchOne.position - touchOne.deltaPosition;

            float prevMagnitude = (touchZeroPrevPos - touchOnePrevPos).magnitude;
            float currentMagnitude = (touchZero.position - touchOne.position).magnitude;

            // Positive when the fingers move together, which enlarges the view; a gap shrinking
            // from 200 to 180 pixels adds 20*OrthoZoomSpeed to the size.
            float difference = prevMagnitude - currentMagnitude;

            Cam.orthographicSize += difference * OrthoZoomSpeed;
            Cam.orthographicSize = Mathf.Clamp(Camera.main.orthographicSize, 1.5f, 3.3f);

            Speed += difference * OrthoZoomSpeed * 5;
            Speed = Mathf.Clamp(Speed, 0.4f, Speedmax);

            // The view size changed, so the bounds are rebuilt before the target is clamped again.
            Refresh_MinMaxes();
            PositionFollow.x = Mathf.Clamp(PositionFollow.x, Xmin, Xmax);
            PositionFollow.z = Mathf.Clamp(PositionFollow.z, Ymin, Ymax);
            transform.position = Vector3.Slerp(transform.position, PositionFollow, Inertia * 3);
            // Stops Drag from also panning with the pinch fingers.
            Drags = false;
        }
        else
        {
            // Uses unscaled time so the easing continues even when Time.timeScale is 0.
            transform.position = Vector3.SlerpUnclamped(transform.position, PositionFollow, Inertia * Time.unscaledDeltaTime);
            Drags = true;
        }
    }

    public void Drag()
    {
        if (Drags)
        {
            PositionFollow.z += Input.GetAxis("Mouse Z") * Speed;
            PositionFollow.x += Input.GetAxis("Mouse X") * Speed;
            SetBorder();
        }
    }

    public void SetBorder()
    {
        PositionFollow.x = Mathf.Clamp(PositionFollow.x, Xmin, Xmax);
        PositionFollow.z = Mathf.Clamp(PositionFollow.z, Ymin, Ymax);
    }

    public void LookAtObject(Transform obc) //перефокусировка камеры на объект
    { 
        Vector3 newpoz = obc.position;
        newpoz.x = Mathf.Clamp(newpoz.x, Xmin, Xmax);
        newpoz.z = Mathf.Clamp(newpoz.z, Ymin, Ymax);
        newpoz.y = 10f;
        PositionFollow = newpoz;
    }
}
