using UnityEngine;

public class takeScreenshot : MonoBehaviour
{
    private int i = 0;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // GetKey fires on every frame while F is held; each capture gets a new number and is saved
        // at four times the screen resolution.
        if (Input.GetKey(KeyCode.F))
        {
            i++;
            ScreenCapture.CaptureScreenshot("ScreenshotNew" + i + ".png", 4);
            print("Screen = " + i);
        }
    }
}
