using UnityEngine;

/// <summary>
/// One on-screen touch area set in the Inspector as fractions of the screen (GUI orientation,
/// origin top-left): press, release and drag tests plus drawing its image.
/// </summary>
[System.Serializable]
public class TouchScreenVal {

    public Rect AreaNormalized;
    public Texture2D img;

    // The finger that began on the area, -1 when none; it keeps dragging after leaving the area.
    private int dragFinger = -1;

    /// <summary>
    /// The area in screen pixels.
    /// </summary>
    Rect PixelRect()
    {
        return new Rect(AreaNormalized.x * Screen.width, AreaNormalized.y * Screen.height,
                        AreaNormalized.width * Screen.width, AreaNormalized.height * Screen.height);
    }

    /// <summary>
    /// Touch positions start at the bottom-left but GUI rects at the top-left, so y is flipped.
    /// </summary>
    bool IsOn(Touch touch)
    {
        return PixelRect().Contains(new Vector2(touch.position.x, Screen.height - touch.position.y));
    }

    /// <summary>
    /// True while any finger is down on the area.
    /// </summary>
    public bool OnTouchPress()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled && IsOn(touch))
                return true;
        }
        return false;
    }

    /// <summary>
    /// True on the frame a finger is lifted on the area.
    /// </summary>
    public bool OnTouchRelease()
    {
        foreach (Touch touch in Input.touches)
        {
            if (touch.phase == TouchPhase.Ended && IsOn(touch))
                return true;
        }
        return false;
    }

    /// <summary>
    /// This frame's drag in pixels. With began, only the finger that began on the area counts,
    /// wherever it is now; otherwise fingers now on the area count.
    /// </summary>
    public Vector2 OnDragDirection(bool began)
    {
        Vector2 drag = Vector2.zero;
        bool held = false;
        foreach (Touch touch in Input.touches)
        {
            if (began)
            {
                if (touch.phase == TouchPhase.Began && IsOn(touch))
                    dragFinger = touch.fingerId;
                if (touch.fingerId != dragFinger)
                    continue;
                if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
                {
                    dragFinger = -1;
                    continue;
                }
                held = true;
            }
            else if (!IsOn(touch))
            {
                continue;
            }

            if (touch.phase == TouchPhase.Moved)
                drag += touch.deltaPosition;
        }
        // A finger lifted while this was not being asked (a pause) is forgotten too.
        if (began && !held)
            dragFinger = -1;
        return drag;
    }

    public void Draw()
    {
        if (img != null)
            GUI.DrawTexture(PixelRect(), img);
    }
}
