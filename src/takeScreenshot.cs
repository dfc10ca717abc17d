using UnityEngine;

public class takeScreenshot : MonoBehaviour
{
    private int shotNumber = 0;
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
            shotNumber++;
            ScreenCapture.CaptureScreenshot("ScreenshotNew" + shotNumber + ".png", 4);
            print("Screen = " + shotNumber);
        }
    }
}
